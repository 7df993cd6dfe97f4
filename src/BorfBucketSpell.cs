/*
 * Drops a big bucket on the front-most enemy in the attack column, then drops smaller buckets on
 * each grid neighbour that VulnerableFromAbove returns, and each of those takes 1 damage.
 * AttackAnimation builds one DOTween sequence in this order: the camera moves, the GUI and puzzle
 * are hidden, the main bucket drops and hits, and then the splash drops are inserted where the
 * main part ends. A single SplashHurt callback fires 0.375 seconds after that point. With no enemy
 * in the column, it reports a miss and returns a short sequence that only ends the event.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BorfBucketSpell : AttackSpell
{
    public BorfBucketSpell()
    {
        Name = "Splash Damage Attack";
        Category = SpellElement.SpellCategory.Attack;
        Target = SpellElement.TargetType.FirstInSelectedColumn;
        IconPosition = new Vector2(2, 2);
        manaSize = SpellElement.ManaSize.L;

        spellName = SpellName.BorfBucket;
        // The same statusEffects object is passed to the main hit and to every splash hit in
        // SplashHurt.
        statusEffects = new StatusEffect(false, 0, false, false, 0.25f);
        baseDamage = 0;

        hasAnimation = true;
    }

    public override int Damage()
    {
        return base.Damage();
    }

    public override Sequence AttackAnimation()
    {
        Sequence seq = DOTween.Sequence();
        Transform enemy = app.controller.ClosestEnemy(app.model.attackColumn);
        if (enemy == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);

            Sequence seq1 = DOTween.Sequence();
            // On a miss the caller still gets a sequence, and its only callback ends the event
            // after 0.1 seconds.
            seq1.AppendInterval(.1f).AppendCallback(delegate ()
            {
                app.controller.eventsController.EndEvent();
            });
            return seq1;
        }
        else
        {
            Enemy myEnemy = enemy.GetComponent<Enemy>();
            // These camera tweens run outside seq. The 0.35 second interval at the start of seq
            // has the same length, so the bucket starts falling once the camera move is done.
            app.view.mainCameraView.transform.DOMove(new Vector3(0, 2, -4.6f), .35f);
            app.view.mainCameraView.transform.DORotate(new Vector3(20, 0, 0), .35f);

            app.controller.HideGUI();
            app.view.puzzle.Hide();
            if (!app.model.iOS)
            {
                app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, .33f);
            }
            GameObject borf = app.view.spellAttackView.bigBorf;
            borf.SetActive(true);
            borf.transform.position = new Vector3(myEnemy.transform.position.x, 3, myEnemy.transform.position.z - .2f);
            // Flying enemies are hit higher up. The bucket falls from y 3 to 1.25 for them and to
            // 0.25 for every other type.
            float height = myEnemy.enemyType == Enemy.EnemyType.Flying ? 1.25f : .25f;
            seq.AppendInterval(.35f)
                .Append(borf.transform.DOMoveY(height, .375f).SetEase(Ease.InQuad))
                .AppendCallback(delegate () //hit
                {      
                    myEnemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, app.model.attackColumn);
                })
                .AppendCallback(delegate ()
                {
                    borf.SetActive(false);
                });

            // Duration is read before any splash part is inserted, so it covers the main part
            // only: 0.35 + 0.375 = 0.725 seconds, since the callbacks take no time.
            float seq1_duration = seq.Duration(true);

            List<Enemy> splash_enemies = new List<Enemy>();
            // The neighbour checks keep x and y within 0 to 2. For example, an enemy at (0, 1)
            // yields the candidates (1, 1), (0, 0) and (0, 2), and the left check is skipped.
            if (myEnemy.position.x > 0)
            {
                Enemy left_enemy = app.controller.VulnerableFromAbove(myEnemy.position.x - 1, myEnemy.position.y);
                if (left_enemy != null)
                {
                    splash_enemies.Add(left_enemy);
                }
            }
            if (myEnemy.position.x < 2)
            {
                Enemy right_enemy = app.controller.VulnerableFromAbove(myEnemy.position.x + 1, myEnemy.position.y);
                if (right_enemy != null)
                {
                    splash_enemies.Add(right_enemy);
                }
            }
            if (myEnemy.position.y > 0)
            {
                Enemy front_enemy = app.controller.VulnerableFromAbove(myEnemy.position.x, myEnemy.position.y - 1);
                if (front_enemy != null)
                {
                    splash_enemies.Add(front_enemy);
                }
            }
            if (myEnemy.position.y < 2)
            {
                Enemy back_enemy = app.controller.VulnerableFromAbove(myEnemy.position.x, myEnemy.position.y + 1);
                if (back_enemy != null)
                {
                    splash_enemies.Add(back_enemy);
                }
            }
            for (int i = 0; i < splash_enemies.Count; i++)
            {
                // Each splash target takes the next borf object by index, so that array needs at
                // least as many entries as neighbours found, which is at most four. borf_splash is
                // declared inside the loop, so each hide callback captures its own object.
                GameObject borf_splash = app.view.spellAttackView.borf[i];
                borf_splash.SetActive(true);
                borf_splash.transform.position = new Vector3(splash_enemies[i].transform.position.x, 3, splash_enemies[i].transform.position.z - .2f);
                float height1 = splash_enemies[i].enemyType == Enemy.EnemyType.Flying ? 1.25f : .25f;

                Enemy my_splash_enemy = splash_enemies[i];

                Sequence seq2 = DOTween.Sequence();
                seq2.Append(borf_splash.transform.DOMoveY(height1, .375f).SetEase(Ease.InQuad))
                    .AppendCallback(delegate ()
                    {
                        borf_splash.SetActive(false);
                    });
                // All splash drops are inserted at the same time, so they fall together and land
                // at seq1_duration + 0.375.
                seq.Insert(seq1_duration, seq2);
            }

            //do splash damage
            if (splash_enemies.Count > 0)
            {
                // Damage to all splash targets is applied in one callback at the moment the drops
                // land: 0.725 + 0.375 = 1.1 seconds into seq.
                seq.InsertCallback(seq1_duration + .375f, delegate ()
                {
                    SplashHurt(splash_enemies);
                });
            }
            
            return seq;
        }
    }

    private void SplashHurt(List<Enemy> _enemies)
    {
        for (int i = 0; i < _enemies.Count; i++)
        {
            // Each neighbour takes a flat 1 damage, not Damage(). The column passed is the
            // neighbour's own x, not the attack column.
            _enemies[i].Hurt(1, Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, _enemies[i].position.x);
        }

    }
}
