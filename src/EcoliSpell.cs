/*
 * Drops an object onto the front-most enemy in the attack column. At the bottom of the drop, it
 * removes that enemy and spawns a randomly chosen replacement from the Enemies pool into the same
 * cell. The sequence runs fall, swap callback, rise, hide. A boss is left as it is, although the
 * drop still plays. With no enemy in the column, it reports a miss and returns the base animation.
 */
using System;
using DG.Tweening;
using UnityEngine;
using PathologicalGames;

public class EcoliSpell : AttackSpell
{
    public EcoliSpell()
    {
        Name = "Poopymorph Attack";
        Category = SpellElement.SpellCategory.Attack;
        Target = SpellElement.TargetType.FirstInSelectedColumn; // hits front most enemy
        IconPosition = new Vector2(3, 4);
        manaSize = SpellElement.ManaSize.L;

        spellName = SpellName.Ecoli;
        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;
        baseDamage = 0;	//dont't hurt

        hasAnimation = true;
    }

    public override int Damage()
    {
        return 0;
    }

    //the closest non-boss enemy becomes a poop (60%), a dip (25%) or a butthead (15%)
    public override Sequence AttackAnimation()
    {
        Transform enemy = app.controller.ClosestEnemy(app.model.attackColumn);
        if(enemy == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            return base.AttackAnimation();
        }

        Enemy myEnemy = enemy.GetComponent<Enemy>();

        Sequence seq = DOTween.Sequence();
        GameObject ecoli = app.view.spellAttackView.ecoli;
        ecoli.SetActive(true);
        // A ground enemy puts the bottom of the drop at 0.25, and any other type puts it at 1.
        // Adding 3 gives the start height, so the object falls 3 units over 0.25 seconds and rises
        // back over another 0.25.
        float height = myEnemy.enemyType == Enemy.EnemyType.Ground ? .25f : 1f;
        height += 3;
        ecoli.transform.position = new Vector3(myEnemy.transform.position.x, height, myEnemy.transform.position.z - .25f);
        seq.Append(ecoli.transform.DOMoveY(height - 3, .25f).SetEase(Ease.OutQuad))
            .AppendCallback(delegate ()
            {
                ChangeEnemy(myEnemy);
            })
            .Append(ecoli.transform.DOMoveY(height, .25f).SetEase(Ease.InQuad))
            .AppendCallback(delegate ()
            {
                ecoli.SetActive(false);
            });

        return seq;
    }

    private void ChangeEnemy(Enemy _enemy)
    {
        if (!_enemy.boss)
        {
            Enemy.EnemyType enemyType = _enemy.enemyType;
            // Column and row are saved before RemoveEnemy, so the new enemy can take the same
            // cell.
            short column = (short)_enemy.position.x;
            short row = (short)_enemy.position.y;
            if(enemyType == Enemy.EnemyType.Flying)
            {
                //a flying enemy also takes the ground enemy below it away
                GameObject enemy_ground = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_enemy.position.x, _enemy.position.y]].owner_ground;
                if (enemy_ground != null)
                {
                    enemy_ground.GetComponent<Enemy>().SpawnDust();
                    enemy_ground.GetComponent<Enemy>().RemoveEnemy();
                }
            }

            _enemy.SpawnDust();
            _enemy.RemoveEnemy();

            // Range with float arguments can return both ends. A roll below 0.6 gives Shit, from
            // 0.6 up to 0.85 gives Dip, and the rest gives Butthead. For example, 0.7 gives Dip.
            float roll = UnityEngine.Random.Range(0f, 1f);
            EnemyName enemyName;
            if(roll < .6f)
            {
                enemyName = EnemyName.Shit;
            }else if(roll < .85f)
            {
                enemyName = EnemyName.Dip;
            }
            else
            {
                enemyName = EnemyName.Butthead;
            }
            // The new enemy is spawned at the origin, turned 180 degrees about y, and appended to
            // app.model.enemies. The lines below reach it through the last index, so nothing may
            // be added to that list in between.
            app.model.enemies.Add(PoolManager.Pools["Enemies"].Spawn(enemyName.ToString(), new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 180, 0))).GetComponent<Enemy>());
            app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(column, row, 3, 3, false);
            app.model.enemies[app.model.enemies.Count - 1].ChangeOwnership(column, row, app.model.enemies[app.model.enemies.Count - 1].gameObject);
            app.model.enemies[app.model.enemies.Count - 1].Init();

            // Health is copied from the enemyModel template only when the template's health is
            // non-zero. Otherwise the spawned enemy keeps the health it had after Init.
            if (app.model.enemyModel.enemies[enemyName].GetComponent<Enemy>().health != 0)
            {
                app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().health = app.model.enemyModel.enemies[enemyName].GetComponent<Enemy>().health;
            }

            app.model.enemies[app.model.enemies.Count - 1].enemyName = enemyName;
        }
    }
}
