/*
 * A fly attack in two phases. The cast animation drops a fly onto the closest enemy in the attack
 * column, deals Damage() and marks that column. At the end of each monster round, the fly comes in
 * from z = -6 to the closest alive enemy of every marked column and deals 1 more damage. The flags
 * in enemies_to_bother are the only state linking the two phases, and only RoomStart clears them.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class AttackFlySpell : AttackSpell {
    /// <summary>
    /// One flag per attack column, indexed 0 to 2. A set flag keeps the fly returning to that
    /// column every monster round until RoomStart replaces the array.
    /// </summary>
    private bool[] enemies_to_bother = new bool[3];

    public AttackFlySpell() : base()
    {
        Name = "Fly Damage Over Time";
        Category = SpellCategory.Attack;
        Target = TargetType.FirstInSelectedColumn;
        IconPosition = new Vector2(4, 4);
        manaSize = ManaSize.L;
        spellName = SpellName.AttackFly;
        statusEffects = new StatusEffect();
        AnimationType = AttackAnimationType.Poke;
        baseDamage = 0;
        hasAnimation = true;
        enemies_to_bother = new bool[3];
    }

    public override Sequence AttackAnimation()
    {
        Transform target = app.controller.ClosestEnemy(app.model.attackColumn);
        if (target == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            return base.AttackAnimation();
        }
        Enemy enemy = target.GetComponent<Enemy>();

        // Marked only after an enemy is found, so a missed cast leaves no lingering damage.
        enemies_to_bother[app.model.attackColumn] = true;

        Sequence flyingSequence = DOTween.Sequence();
        GameObject fly = app.view.spellAttackView.attackFly;
        fly.SetActive(true);

        // Low height 0.25 for ground enemies and 1 otherwise, then 3 units higher so the fly drops
        // onto the target.
        float startY = enemy.enemyType == Enemy.EnemyType.Ground ? 0.25f : 1f;
        startY += 3f;
        fly.transform.position = new Vector3(enemy.transform.position.x, startY, enemy.transform.position.z - 0.25f);

        // For a ground enemy the fly falls from 3.25 to 0.25 in 0.25 s. The hit lands at the
        // bottom, then the fly climbs back to 3.25 in 0.5 s and is hidden.
        flyingSequence.Append(fly.transform.DOMoveY(startY - 3f, 0.25f).SetEase(Ease.InQuad)).AppendCallback(delegate()
        {
            enemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, app.model.attackColumn);
        }).Append(fly.transform.DOMoveY(startY, 0.5f).SetEase(Ease.OutQuad)).AppendCallback(delegate()
        {
            fly.SetActive(false);
        });

        return flyingSequence;
    }

    public override void EndOfMonsterRound()
    {
        GameObject fly = app.view.spellAttackView.attackFly;
        Sequence flyingSequence = DOTween.Sequence();

        List<Enemy> closestAliveEnemies = new List<Enemy>();

        for (int i = 0; i < 3; i++)
        {
            if (!enemies_to_bother[i])
                continue;

            Transform target = app.controller.ClosestEnemy(i);
            if (target != null)
            {
                // An enemy named EnemyName.Shit is still bothered when it is not alive.
                if (target.GetComponent<Enemy>().alive || target.GetComponent<Enemy>().enemyName == EnemyName.Shit)
                {
                    closestAliveEnemies.Add(target.GetComponent<Enemy>());
                }
            }
        }

        if (closestAliveEnemies.Count == 0)
        {
            base.EndOfMonsterRound();
            return;
        }

        // Fly to all enemies
        for (int i = 0; i < closestAliveEnemies.Count; i++)
        {
            Enemy enemy = closestAliveEnemies[i];
            // Reset fly
            flyingSequence.AppendCallback(delegate()
            {
                ResetFly(fly, enemy);
            }).AppendInterval(0.1f).Append(fly.transform.DOMoveZ(enemy.transform.position.z - 0.25f, 0.25f).SetEase(Ease.InQuad)).AppendCallback(delegate()
            {
                HurtEnemies(enemy);
            }).Append(fly.transform.DOMoveZ(-6f, 0.5f).SetEase(Ease.OutQuad));
        }

        flyingSequence.AppendCallback(delegate() {
            fly.SetActive(false);
        }).OnComplete(delegate()
        {
            // Deferred to OnComplete so the round ends only after every fly hit has played.
            base.EndOfMonsterRound();
        });
    }

    private void ResetFly(GameObject fly, Enemy enemy)
    {
        fly.SetActive(true);
        float startY = enemy.enemyType == Enemy.EnemyType.Ground ? 0.25f : 1f;
        fly.transform.position = new Vector3(enemy.transform.position.x, startY, -6f);
    }

    private void HurtEnemies(Enemy enemy)
    {
        // Fixed 1 damage with no status effects, using the enemy's own x position as the column.
        enemy.Hurt(1f, Enemy.AttackImmunity.ReduceSpellDamage, null, enemy.position.x);
    }

    public override void RoomStart()
    {
        base.RoomStart();

        enemies_to_bother = new bool[3];
    }

    public override int Damage()
    {
        return 1 + SpellDamageModifier();
    }
}
