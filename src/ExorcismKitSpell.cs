/*
 * Finds the non-boss enemies with the highest health, hits one of them at random for 9 damage, and
 * heals every other counted enemy by 2. An enemy is counted when it is alive or named Shit. Bosses
 * are never picked, but a counted boss is healed. The kit drops onto the chosen enemy, waits,
 * applies HurtAndHeal, then rises and hides. If no candidate is found, it reports a miss and
 * returns the base animation.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ExorcismKitSpell : AttackSpell
{
    public ExorcismKitSpell()
    {
        Name = "斩杀一名敌人，但治疗其他";
        Category = SpellElement.SpellCategory.Attack;
        Target = SpellElement.TargetType.All;
        IconPosition = new Vector2(1, 4);
        manaSize = SpellElement.ManaSize.L;

        spellName = SpellName.ExorcismKit;
        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;
        baseDamage = 0;	//always do 9 damage

        hasAnimation = true;
    }

    public override int Damage()
    {
        return 9;
    }

    public override Sequence AttackAnimation()
    {
        List<Enemy> enemies_to_heal = new List<Enemy>();
        List<Enemy> damaged_enemies = new List<Enemy>();
        Enemy enemy_to_hurt = null;
        int highest_hp = 0;
        for (int i = 0; i < app.model.enemies.Count; i++)
        {
            if (app.model.enemies[i].alive || app.model.enemies[i].enemyName == EnemyName.Shit)
            {
                // This is a single pass that keeps ties. When a higher health appears, the earlier
                // tied group moves to the heal list. For healths 3, 5, 5, 2, the 3 is healed, both
                // 5s stay candidates, and the 2 is healed.
                if (!app.model.enemies[i].boss && highest_hp < app.model.enemies[i].getHealth())
                {
                    highest_hp = (int)app.model.enemies[i].getHealth();
                    enemies_to_heal.AddRange(damaged_enemies);
                    damaged_enemies.Clear();
                    damaged_enemies.Add(app.model.enemies[i]);
                } else if (!app.model.enemies[i].boss  && highest_hp == app.model.enemies[i].getHealth())
                {
                    damaged_enemies.Add(app.model.enemies[i]);
                } else
                {
                    enemies_to_heal.Add(app.model.enemies[i]);
                }
            } 
        }

        // This list is empty when no counted enemy is a non-boss.
        if(damaged_enemies.Count == 0)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            return base.AttackAnimation();
        }
        
        // Random.Range with ints excludes the upper bound, so any member of the tied group can be
        // picked. The rest of the group joins the heal list.
        int random_index = UnityEngine.Random.Range(0, damaged_enemies.Count);
        enemy_to_hurt = damaged_enemies[random_index];
        damaged_enemies.RemoveAt(random_index);
        for(int i = 0; i < damaged_enemies.Count; i++)
        {
            enemies_to_heal.Add(damaged_enemies[i]);
        }

        Sequence seq = DOTween.Sequence();
        GameObject kit = app.view.spellAttackView.exorcismKit;
        kit.SetActive(true);
        float height = enemy_to_hurt.enemyType == Enemy.EnemyType.Ground ? .25f : 1f;
        height += 3;
        kit.transform.position = new Vector3(enemy_to_hurt.transform.position.x, height, enemy_to_hurt.transform.position.z - .25f);
        // Drop 0.25 seconds, then wait 0.25, so HurtAndHeal fires 0.5 seconds in, before the kit
        // rises.
        seq.Append(kit.transform.DOMoveY(height - 3, .25f).SetEase(Ease.OutQuad))
            .AppendInterval(.25f)
            .AppendCallback(delegate ()
            {
                HurtAndHeal(enemies_to_heal, enemy_to_hurt);
            })
            .Append(kit.transform.DOMoveY(height, .25f).SetEase(Ease.InQuad))
            .AppendCallback(delegate ()
            {
                kit.SetActive(false);
            });

        return seq;
    }

    private void HurtAndHeal(List<Enemy> enemies_to_heal, Enemy enemy_to_hurt)
    {
        // Heals are applied before the hit. The chosen enemy is not in the heal list, so it gets
        // no heal from this spell.
        for (int i=0; i<enemies_to_heal.Count; i++)
        {
            enemies_to_heal[i].AddHealth(2);
        }
        enemy_to_hurt.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, enemy_to_hurt.position.x);
    }
}
