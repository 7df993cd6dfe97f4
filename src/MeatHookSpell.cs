/*
 * Drops a hook onto the furthest enemy in the attack column and hurts it. It then moves that enemy
 * to row 2 and shifts the enemies of the same layer in that column down to fill its old place. The
 * shift runs as a callback inserted into the hook sequence. On a miss, the sequence only ends the
 * event after 0.1 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class MeatHookSpell : AttackSpell
{
    public MeatHookSpell()
    {
        Name = "攻击能拉近敌人";
        Category = SpellElement.SpellCategory.Attack;
        Target = SpellElement.TargetType.LastInSelectedColumn;
        IconPosition = new Vector2(2, 3);
        manaSize = SpellElement.ManaSize.M;

        spellName = SpellName.MeatHook;
        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;
        baseDamage = 0;

        hasAnimation = true;
    }

    public override int Damage()
    {
        return base.Damage();
    }

    public override Sequence AttackAnimation()
    {
        Transform enemy_transform = app.controller.FurthestEnemy(app.model.attackColumn);
        Sequence seq = DOTween.Sequence();
        if (enemy_transform == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            seq.AppendInterval(.1f).AppendCallback(delegate ()
            {
                app.controller.eventsController.EndEvent();
            });
        }
        else
        {
            GameObject hook = app.view.spellAttackView.meatHook;
            hook.SetActive(true);
            
            // A ground enemy puts the hook low at .25 and any other type puts it at 1. The
            // extra 3 is the start height it drops from.
            float height = enemy_transform.GetComponent<Enemy>().enemyType == Enemy.EnemyType.Ground ? .25f : 1f;
            height += 3;
            hook.transform.position = new Vector3(enemy_transform.position.x, height, enemy_transform.position.z - .25f);
            // The tilt is mirrored: column 0 gets -39.474 degrees about z, and any other column
            // gets +39.474.
            hook.transform.rotation = Quaternion.Euler(0, 0, enemy_transform.GetComponent<Enemy>().position.x == 0 ? -39.474f : 39.474f);

            seq.Append(hook.transform.DOMoveY(height - 3, .25f).SetEase(Ease.OutQuad))
                .AppendInterval(.25f)
                .AppendCallback(delegate ()
                {
                    enemy_transform.GetComponent<Enemy>().Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, app.model.attackColumn);
                })
                .Append(hook.transform.DOMoveZ(enemy_transform.position.z - 5, .125f).SetEase(Ease.InQuad))
                .AppendCallback(delegate ()
                {
                    hook.SetActive(false);
                });

            // Timeline: drop 0.25, wait 0.25, hurt at 0.5, pull from 0.5 to 0.625. The rearrange
            // at 0.50625 fires just after the hit, while the hook is moving.
            seq.InsertCallback(.50625f, delegate ()
            {
                RearrangeEnemies(enemy_transform.GetComponent<Enemy>());
            });
        }

        return seq;
    }

    private void RearrangeEnemies(Enemy _enemy)
    {
        if (_enemy != null && _enemy.alive) //enemy on hook may have died a moment ago
        {
            Enemy enemy_squish_to_one = null;
            Enemy enemy_squish_to_two = null;
            if (_enemy.enemyType == Enemy.EnemyType.Flying)
            {
                // Only the target's own layer is shifted, so air enemies move among air slots and
                // ground enemies among ground slots. For a target in row 0, rows 1 and 2 are read.
                // For a target in row 1, only row 2 is read, and that enemy moves into row 1.
                if (_enemy.position.y == 0)
                {
                    enemy_squish_to_one = app.controller.GetAirEnemy(_enemy.position.x, 1);
                }
                enemy_squish_to_two = app.controller.GetAirEnemy(_enemy.position.x, 2);
            }
            else
            {
                if (_enemy.position.y == 0)
                {
                    enemy_squish_to_one = app.controller.GetGroundEnemy(_enemy.position.x, 1);
                }
                enemy_squish_to_two = app.controller.GetGroundEnemy(_enemy.position.x, 2);
            }
            // The target's cell is cleared before anyone moves, so the enemy moving into it can
            // take ownership.
            app.controller.ClearOwner(_enemy);
            // If the target is already in row 2, the row 2 lookup returns the target itself and
            // nothing shifts. If row 2 is empty, nothing shifts either, even when row 1 is
            // occupied.
            if (enemy_squish_to_two != null && enemy_squish_to_two != _enemy)
            {
                if (enemy_squish_to_one != null)
                {
                    app.controller.ClearOwner(enemy_squish_to_one);
                    enemy_squish_to_one.setPosition(_enemy.position.x, 0, 0);
                    enemy_squish_to_one.ChangeOwnership(_enemy.position.x, 0);
                }
                app.controller.ClearOwner(enemy_squish_to_two);
                enemy_squish_to_two.setPosition(_enemy.position.x, 1, 0);
                enemy_squish_to_two.ChangeOwnership(_enemy.position.x, 1);
            }
            // The target moves last, after the others have left row 2.
            _enemy.setPosition(_enemy.position.x, 2, 0);
            _enemy.ChangeOwnership(_enemy.position.x, 2);
        }
    }
}
