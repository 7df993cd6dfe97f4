/*
 * Plays out the current attack spell by choosing targets on the board and building one DOTween
 * sequence that moves the spell wand, with damage, reward and cleanup callbacks queued at fixed
 * points along it. Execute branches on the spell's target type and then its animation type,
 * collects the hit transforms in enemies_to_hurt, and calls HurtEnemy from callbacks so damage
 * lands when the animation reaches the strike. Those callbacks read
 * app.model.spellModel.currentSpell when they fire, not when they are queued, so that spell must
 * stay set until the sequence has run. Unless waitTilAttackIsFinished is set, End is appended
 * after a half-second pause. NextEvent clears the spell and the flag and returns a camera reset,
 * wrapped in a counter event when a counter flag is set.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class AttackSpellEvent : BumboEvent {

	/// <summary>
	/// Filled by the RandomTargets, All, Ground, FirstRow and Unprotected branches of Execute. It
	/// starts empty from this initializer, and Execute only adds to it, so an instance's list holds
	/// the targets of its single run.
	/// </summary>
	public List<Transform> enemies_to_hurt = new List < Transform >();

	public AttackSpellEvent ()
	{}

	/// <summary>
	/// Builds the whole attack as one sequence. The wand moves and callbacks are queued in order:
	/// first the approach, then HurtEnemy, then Reward, then the wand returns and is deactivated. A
	/// branch whose target list is empty still plays the wand motion and Reward; it only skips the
	/// hits.
	/// </summary>
	public override void Execute ()
	{
		// Hides the cancel control and clears spellQueued before any animation starts, so the
		// queued spell cannot be cancelled once its attack plays.
		app.view.GUICamera.GetComponent<GUISide>().cancelView.Hide();
		app.model.spellModel.spellQueued = false;

		// Every branch appends to this sequence, and the final End callback is appended to it as
		// well, so End fires only after all of its hits and cleanup.
		Sequence sq = DOTween.Sequence();
		// Only Attack-category spells, or spells flagged isActuallyAnAttack, get animated here. In
		// the non-animated path the spell is cast to AttackSpell, so such a spell must be an
		// AttackSpell instance or the cast throws.
		if ((app.model.spellModel.currentSpell.Category == SpellElement.SpellCategory.Attack) || (app.model.spellModel.currentSpell.isActuallyAnAttack))
		{
            if (app.model.spellModel.currentSpell.hasAnimation)
            {
                // A spell with its own animation supplies the whole sequence, and the target
                // selection below is skipped. End is still appended to the returned sequence
                // further down.
                sq = app.model.spellModel.currentSpell.AttackAnimation();
            }
            else
            {
                // The wand is switched on here and again in several animation cases below. Each
                // case ends by turning off the spell's wand object and then the wand itself.
                app.view.spellWand.gameObject.SetActive(true);
                app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, true);
                // These three target types each strike one enemy in the attack column and share
                // the four animation cases below. They differ only in which enemy of the column
                // the controller returns.
                if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.ClosestInSelectedColumn ||
                    ((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.LastInSelectedColumn ||
                    ((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.FirstRowInSelectedColumn)
                {
                    Transform closest_enemy;
                    // Maps the attack column to a world x with a spacing of 1.25: column 0 gives
                    // -1.25, column 1 gives 0 and column 2 gives 1.25. Every single-target
                    // animation lines the wand up on this x, not on the enemy's own x.
                    float attacking_column_position = (((float)app.model.attackColumn - 1f) * 1.25f);

                    if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.ClosestInSelectedColumn)
                    {
                        closest_enemy = app.controller.ClosestEnemy(app.model.attackColumn);
                    }
                    else if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.LastInSelectedColumn)
                    {
                        closest_enemy = app.controller.FurthestEnemy(app.model.attackColumn);
                    }
                    else
                    {
                        closest_enemy = app.controller.ClosestEnemyInFirstRow(app.model.attackColumn);
                    }

                    // A null result means the column has no valid target. In that case the miss
                    // event is raised instead, and no damage or Reward is queued.
                    if (closest_enemy != null)
                    {
                        ((AttackSpell)app.model.spellModel.currentSpell).EnemyToAttack(closest_enemy.gameObject.GetComponent<Enemy>());
                        // Yeet is also the fallback for any animation type that has no case of its
                        // own, through the shared default label.
                        switch (((AttackSpell)app.model.spellModel.currentSpell).AnimationType)
                        {
                            case SpellElement.AttackAnimationType.Yeet:
                            default:
                                // The wand is reparented to the main view so that the DOMove calls
                                // below work in the same world space as the enemy positions.
                                app.view.spellWand.transform.parent = app.view.transform;
                                // Starts 3 units above the target at the column's x and the
                                // enemy's z, offset by -0.1 on z. The drop below ends 0.5 above
                                // the target, so the fall is 2.5 units.
                                app.view.spellWand.transform.position = new Vector3(attacking_column_position, closest_enemy.position.y, closest_enemy.position.z) + new Vector3(0f, 3, -0.1f);
                                app.view.spellWand.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

                                // Timeline: a 0.5 s drop, then the hit, then 0.05 s, then Reward,
                                // then 0.2 s, then a 0.2 s rise, then the wand turns off.
                                // HurtEnemy reads attackColumn when it fires, so that model value
                                // must still be the targeted column at that point.
                                sq.Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, closest_enemy.position.y, closest_enemy.position.z) + new Vector3(0f, 0.5f, -0.1f), 0.5f)
                                            .SetEase(Ease.InQuad))
                                            .AppendCallback(() => { HurtEnemy(closest_enemy, app.model.attackColumn); })
                                            .AppendInterval(0.05f)
                                            .AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                                            .AppendInterval(0.2f)
                                            .Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, closest_enemy.position.y, closest_enemy.position.z) + new Vector3(0f, 3, -0.1f), 0.2f)
                                            .SetEase(Ease.InQuad))
                                            .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                                            .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                                break;
                            case SpellElement.AttackAnimationType.Poke:
                                // Duration of the final thrust, scaled by how far the enemy's z
                                // lies from -4.25, where the thrust starts. It works out to (z +
                                // 4.25) / 3 * 0.16: z = -1.25 gives 0.16 s and z = -2.75 gives
                                // 0.08 s, so the speed stays about the same at any depth.
                                float time_for_poke = ((-4.25f - closest_enemy.position.z) / (-4.25f - (-1.25f))) * 0.16f;
                                app.view.spellWand.transform.parent = app.view.transform;
                                app.view.spellWand.gameObject.SetActive(true);
                                // Flying enemies raise the spear's height by 1 so that the thrust
                                // meets them in the air. Ground enemies get 0.
                                float floor_effect_for_splear = (closest_enemy.GetComponent<Enemy>().enemyType == Enemy.EnemyType.Flying) ? 1f : 0f;
                                app.view.spellWand.transform.position = new Vector3(attacking_column_position, floor_effect_for_splear + closest_enemy.position.y + 0.33f, -5.5f);
                                app.view.spellWand.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 180));
                                // The spear slides in from z -5.5 to -3.75, waits 0.25 s, pulls
                                // back to -4.25, then thrusts to the enemy's z over time_for_poke.
                                // Only after that do the hit, the camera shake and, 0.15 s later,
                                // Reward follow.
                                sq.Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, closest_enemy.position.y + floor_effect_for_splear + 0.33f, -3.75f), 0.25f)
                                                                                .SetEase(Ease.InQuad))
                                                                    .AppendInterval(0.25f)
                                                                    .Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, closest_enemy.position.y + floor_effect_for_splear + 0.33f, -4.25f), 0.15f)
                                                                                                                                                                                        .SetEase(Ease.InOutQuad))
                                                                    .Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, floor_effect_for_splear + 0.33f, closest_enemy.position.z), time_for_poke)
                                                                                                                                                                                            .SetEase(Ease.InQuad))
                                                                    .AppendCallback(() => { HurtEnemy(closest_enemy, app.model.attackColumn); })
                                                                    .AppendCallback(() => { app.controller.ShakeCamera(1f, 0.45f); })
                                                                    .AppendInterval(0.15f)
                                                                    .AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                                                                    .Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, floor_effect_for_splear + closest_enemy.position.y + 0.33f, -5.5f), 0.2f)
                                                                                                                                                                                    .SetEase(Ease.InQuad))
                                                                    .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                                                                    .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });

                                break;
                            case SpellElement.AttackAnimationType.Swipe:
                                app.view.spellWand.transform.parent = app.view.transform;
                                app.view.spellWand.gameObject.SetActive(true);
                                // Same flying height adjustment as in Poke: 1 for flying enemies,
                                // otherwise 0.
                                float floor_effect = (closest_enemy.GetComponent<Enemy>().enemyType == Enemy.EnemyType.Flying) ? 1f : 0f;
                                app.view.spellWand.transform.position = new Vector3(attacking_column_position, floor_effect + closest_enemy.position.y + 0.33f, -5.5f);
                                app.view.spellWand.transform.rotation = Quaternion.Euler(new Vector3(92, 180, 360));
                                // The swipe moves from 0.2 left of the column x to 0.2 right of
                                // it, 0.6 in front of the enemy. Meanwhile the z rotation goes
                                // from 360 to 370.3 and then to 359.7, a swing of about 10 degrees
                                // each way. FastBeyond360 keeps these as small turns past 360
                                // instead of wrapping to 0. The hit lands after the 0.25 s InExpo
                                // swing.
                                sq.Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, 0, closest_enemy.position.z) + new Vector3(-0.2f, floor_effect + closest_enemy.position.y + 0.35f, -0.6f), 0.5f)
                                                                                .SetEase(Ease.InQuad))
                                                                    .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(92, 180, 370.3f), 0.5f, RotateMode.FastBeyond360)
                                                                                                        .SetEase(Ease.InQuad))
                                                                    .AppendInterval(0.15f)
                                                                    .Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, 0, closest_enemy.position.z) + new Vector3(0.2f, floor_effect + closest_enemy.position.y + 0.35f, -0.6f), 0.25f)
                                                                                .SetEase(Ease.InExpo))
                                                                    .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(92, 180, 359.7f), 0.25f, RotateMode.FastBeyond360)
                                                                                                        .SetEase(Ease.InExpo))
                                                                    .AppendCallback(() => { HurtEnemy(closest_enemy, app.model.attackColumn); })
                                                                    .AppendCallback(() => { app.controller.ShakeCamera(1f, 0.45f); })
                                                                    .AppendInterval(0.15f)
                                                                    .AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                                                                    .Append(app.view.spellWand.transform.DOMove(new Vector3(attacking_column_position, floor_effect + closest_enemy.position.y + 0.45f, -5.5f), 0.2f)
                                                                                                                                                                                    .SetEase(Ease.InQuad))
                                                                    .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(90, 180, 360), 0.2f, RotateMode.FastBeyond360)
                                                                                                        .SetEase(Ease.InQuad))
                                                                    .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                                                                    .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                                break;
                            case SpellElement.AttackAnimationType.Thwack:
                                // A new anchor object carries the wand, so the strike can be a
                                // single move and rotation of the anchor while the wand keeps its
                                // offset and tilt on it.
                                GameObject anchor = new GameObject("Wand Anchor");
                                anchor.transform.position = new Vector3(0f, 0.25f, -5.5f);
                                anchor.transform.rotation = Quaternion.Euler(new Vector3(0f, 360, 0f));
                                float new_floor_effect = (closest_enemy.GetComponent<Enemy>().enemyType == Enemy.EnemyType.Flying) ? 1f : 0f;
                                // The wand's world pose is set before it is parented, so it keeps
                                // that pose as an offset from the anchor and then follows every
                                // anchor tween.
                                app.view.spellWand.transform.position = new Vector3(1, 2, -5.5f);
                                app.view.spellWand.transform.rotation = Quaternion.Euler(new Vector3(180f, 180f, 345f));
                                app.view.spellWand.transform.parent = anchor.transform;
                                app.view.spellWand.gameObject.SetActive(true);
                                // After a 0.25 s pause, the anchor travels in 0.35 s to 2.8 in
                                // front of the enemy at the column x, raised 1 for flyers, while
                                // it rotates into the strike. The hit and shake come next, then
                                // Reward after 0.15 s, then a 0.65 s return to the anchor's start
                                // pose.
                                sq.AppendInterval(0.25f)
                                               .Append(anchor.transform.DOMove(new Vector3(attacking_column_position, new_floor_effect + 0.25f, closest_enemy.position.z - 2.8f), 0.35f)
                                                                                    .SetEase(Ease.InQuad))
                                               .Join(anchor.transform.DOLocalRotate(new Vector3(82, 331.5f, 0f), 0.35f, RotateMode.Fast)
                                                                                    .SetEase(Ease.InQuad))
                                               .AppendCallback(() => { HurtEnemy(closest_enemy, app.model.attackColumn); })
                                               .AppendCallback(() => { app.controller.ShakeCamera(1f, 0.45f); })
                                               .AppendInterval(0.15f)
                                               .AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                                               .Append(anchor.transform.DOMove(new Vector3(0, 0.25f, -5.5f), 0.65f)
                                                .SetEase(Ease.InQuad))
                                               .Join(anchor.transform.DOLocalRotate(new Vector3(0, 360, 0), 0.65f, RotateMode.FastBeyond360)
                                               .SetEase(Ease.InQuad))
                                               .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                                               .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });

                                break;
                        }

                        // Moves the stolen-mana view to the targeted column, at height 0.75 and
                        // 0.25 in front of the enemy. This is set right away, not as part of the
                        // sequence.
                        app.view.stolenManaView.transform.position = new Vector3(attacking_column_position, 0.75f, closest_enemy.position.z - 0.25f);
                    }
                    else
                    {
                        // No hits or Reward are queued in this case. The sequence gets only the
                        // End step below, if that applies.
                        app.Notify("miss.attack", app.controller.eventsController);
                    }
                }

                else if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.RandomTargets)
                {
                    // Works on a copy, so removing each pick leaves app.model.enemies unchanged.
                    List<Enemy> copied_enemies = new List<Enemy>();
                    copied_enemies.AddRange(app.model.enemies.ToArray());

                    // Draws without replacement until three targets are held or the copy runs out.
                    // With five enemies, one of them passthrough, the result is three distinct
                    // non-passthrough enemies. With two enemies it is at most two.
                    while (enemies_to_hurt.Count < 3 && copied_enemies.Count > 0)
                    {
                        int chosen_index = Random.Range(0, copied_enemies.Count);

                        // Null and passthrough entries are still removed below, so they use up a
                        // draw but are never added, and the loop always ends.
                        if (copied_enemies[chosen_index] != null && !copied_enemies[chosen_index].passthrough)
                        {
                            enemies_to_hurt.Add(copied_enemies[chosen_index].transform);
                        }

                        // Every draw removes its entry, so the same enemy cannot be picked twice.
                        copied_enemies.RemoveAt(chosen_index);
                    }

                    switch (((AttackSpell)app.model.spellModel.currentSpell).AnimationType)
                    {
                        default:
                            // Parented to the GUI camera, this wand moves in the camera's local
                            // space and does not line up with any enemy's position.
                            app.view.spellWand.transform.parent = app.view.GUICamera.transform;
                            app.view.spellWand.gameObject.SetActive(true);
                            app.view.spellWand.transform.localPosition = new Vector3(0f, 0.55f, 0.65f);
                            app.view.spellWand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                            // After 0.15 s the wand drops in 0.65 s with a bounce and holds for
                            // 0.33 s. All the hits then land at the same moment, because appended
                            // callbacks take no time.
                            sq.AppendInterval(0.15f)
                            .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, 0.04f, 0.7f), 0.65f)
                                                                               .SetEase(Ease.OutBounce))
                            .AppendInterval(0.33f);
                            // The callbacks loop over the random picks in enemies_to_hurt, so
                            // those picks decide who is hit here.
                            for (short i = 0; i < enemies_to_hurt.Count; i++)
                            {
                                // The transform is copied into a local declared inside the loop
                                // body, so each lambda captures its own target. Capturing the
                                // shared loop variable i would make every callback read its final
                                // value.
                                Transform enemy_to_hit = enemies_to_hurt[i];
                                if (enemy_to_hit != null)
                                {
                                    sq.AppendCallback(() => { HurtEnemy(enemy_to_hit); });
                                }
                            }
                            // Reward is queued after all the hits, then the wand rises in 0.2 s
                            // and is turned off.
                            sq.AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                                              .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, 0.55f, 0.65f), 0.2f)
                                              .SetEase(Ease.InQuad))
                                              .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                                              .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                            break;
                    }
                }

                else if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.All)
                {
                    // Fills enemies_to_hurt with every live, non-passthrough enemy. The default
                    // animation below queues its hits by walking app.model.enemies again under the
                    // same filter.
                    for (short i = 0; i < app.model.enemies.Count; i++)
                    {
                        if (app.model.enemies[i] != null && !app.model.enemies[i].passthrough)
                        {
                            enemies_to_hurt.Add(app.model.enemies[i].transform);
                        }
                    }
                    switch (((AttackSpell)app.model.spellModel.currentSpell).AnimationType)
                    {
                        default:
                            app.view.spellWand.transform.parent = app.view.GUICamera.transform;
                            app.view.spellWand.gameObject.SetActive(true);
                            app.view.spellWand.transform.localPosition = new Vector3(0f, 0.55f, 0.65f);
                            app.view.spellWand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                            sq.AppendInterval(0.15f)
                            .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, 0.04f, 0.7f), 0.65f)
                                                                               .SetEase(Ease.OutBounce))
                            .AppendInterval(0.33f);
                            // The hits are built from the current enemy list, using the same null
                            // and passthrough filter as the collection loop, so the set hit
                            // matches enemies_to_hurt.
                            for (short i = 0; i < app.model.enemies.Count; i++)
                            {
                                // Null or destroyed entries are skipped, like the collection
                                // loop above.
                                if (app.model.enemies[i] == null) continue;
                                Transform enemy_to_hit = app.model.enemies[i].transform;
                                if (!app.model.enemies[i].passthrough)
                                {
                                    sq.AppendCallback(() => { HurtEnemy(enemy_to_hit); });
                                }
                            }

                            sq.AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                                              .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, 0.55f, 0.65f), 0.2f)
                                              .SetEase(Ease.InQuad))
                                              .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                                              .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                            break;
                        // The stomp drops the wand from 3.75 to 1.225 in world y at x 0, z -3.2,
                        // instead of using the GUI camera.
                        case SpellElement.AttackAnimationType.MomStomp:
                            app.view.spellWand.transform.parent = app.view.transform;
                            app.view.spellWand.transform.localPosition = new Vector3(0, 3.75f, -3.2f);
                            app.view.spellWand.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                            // InsertCallback places the shake at an absolute time of 0.5 s, inside
                            // the drop that runs from 0.25 s to 0.9 s. The shake therefore starts
                            // before the hits, which are appended after the drop ends.
                            sq.AppendInterval(0.25f)
                                .Append(app.view.spellWand.transform.DOMove(new Vector3(0, 1.225f, -3.2f), 0.65f).SetEase(Ease.OutBounce))
                                .InsertCallback(0.5f, () => { app.controller.ShakeCamera(1f, 0.65f); });
                            // The same null and passthrough filter as the All collection loop,
                            // with one captured local per iteration.
                            for (short i = 0; i < app.model.enemies.Count; i++)
                            {
                                if (app.model.enemies[i] == null) continue;
                                Transform enemy_to_hit = app.model.enemies[i].transform;
                                if (!app.model.enemies[i].passthrough)
                                {
                                    sq.AppendCallback(() => { HurtEnemy(enemy_to_hit); });
                                }
                            }
                            // Reward comes right after the hits, then a 0.25 s pause and a 0.65 s
                            // rise back to y 3.75 before the wand is turned off.
                            sq.AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                              .AppendInterval(0.25f)
                              .Append(app.view.spellWand.transform.DOMove(new Vector3(0, 3.75f, -3.2f), 0.65f)
                                .SetEase(Ease.InQuad))
                              .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                              .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                            break;
                    }
                }

                else if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.Ground)
                {
                    // Targets every ground occupant on the battlefield. Air occupants are not
                    // collected in this branch.
                    for (short i = 0; i < app.model.aiModel.battlefieldPositions.Count; i++)
                    {
                        BattlefieldPosition battlefield_position = app.model.aiModel.battlefieldPositions[i];
                        if (battlefield_position.owner_ground != null)
                        {
                            enemies_to_hurt.Add(battlefield_position.owner_ground.transform);
                        }
                    }

                    switch (((AttackSpell)app.model.spellModel.currentSpell).AnimationType)
                    {
                        default:


                            app.view.spellWand.transform.parent = app.view.GUICamera.transform;
                            app.view.spellWand.gameObject.SetActive(true);
                            app.view.spellWand.transform.localPosition = new Vector3(0f, -1f, 1f);
                            app.view.spellWand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 210f));
                            // Timeline: 0.33 s wind-up to the left, a 0.33 s hold, then a 0.05 s
                            // strike with a rotation to 165 degrees. The strike ends at 0.33 +
                            // 0.33 + 0.05 = 0.71 s, which is where the hits are inserted below.
                            sq.Append(app.view.spellWand.transform.DOLocalMove(new Vector3(-0.7f, -0.3f, 1f), 0.33f)
                                                    .SetEase(Ease.InOutQuad))
                                .AppendInterval(0.33f)
                                .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, 0f, 1f), 0.05f)
                                                                   .SetEase(Ease.InQuad))
                              .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(0f, 0f, 165), 0.05f, RotateMode.Fast)
                                                               .SetEase(Ease.InQuad));
                            for (short i = 0; i < enemies_to_hurt.Count; i++)
                            {
                                Transform enemy_to_hit = enemies_to_hurt[i];
                                Debug.Log("hurting " + enemies_to_hurt[i].gameObject.name);
                                if (enemies_to_hurt[i] != null)
                                {
                                    // InsertCallback puts every hit at the absolute time 0.71 s,
                                    // the end of the strike, whatever was appended after it.
                                    sq.InsertCallback(0.71f, () => { HurtEnemy(enemy_to_hit); });
                                }
                            }
                            // Reward is queued at the sequence end, and the joined 0.05 s tweens
                            // swing the wand on to the right and rotate it to 120 degrees. The
                            // wand then holds 0.33 s, drops back out of view in 0.33 s and is
                            // turned off.
                            sq.AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                            .Join(app.view.spellWand.transform.DOLocalMove(new Vector3(0.7f, -0.3f, 1f), 0.05f)
                                                            .SetEase(Ease.OutQuad))
                              .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(0f, 0f, 120f), 0.05f, RotateMode.Fast)
                                                               .SetEase(Ease.OutQuad))
                              .AppendInterval(0.33f)
                              .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, -1f, 1f), 0.33f)
                                                    .SetEase(Ease.OutQuad))
                              .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                              .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                            break;
                    }
                }

                else if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.FirstRow)
                {
                    // Walks three positions, those given by battlefieldPositionIndex[i, 2] for i =
                    // 0, 1 and 2. It collects both the ground and the air occupant of each, so a
                    // position holding both adds two targets.
                    for (short i = 0; i < 3; i++)
                    {
                        BattlefieldPosition battlefield_position = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, 2]];
                        if (battlefield_position.owner_ground != null)
                        {
                            enemies_to_hurt.Add(battlefield_position.owner_ground.transform);
                        }
                        // The air occupant is checked on its own, so it is added even when the
                        // ground slot is empty.
                        if (battlefield_position.owner_air != null)
                        {
                            enemies_to_hurt.Add(battlefield_position.owner_air.transform);
                        }
                    }


                    switch (((AttackSpell)app.model.spellModel.currentSpell).AnimationType)
                    {
                        default:


                            app.view.spellWand.transform.parent = app.view.GUICamera.transform;
                            app.view.spellWand.gameObject.SetActive(true);
                            app.view.spellWand.transform.localPosition = new Vector3(0f, -1f, 1f);
                            app.view.spellWand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 210f));
                            sq.Append(app.view.spellWand.transform.DOLocalMove(new Vector3(-0.7f, -0.3f, 1f), 0.33f)
                                                    .SetEase(Ease.InOutQuad))
                                .AppendInterval(0.33f)
                                .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, 0f, 1f), 0.05f)
                                                                   .SetEase(Ease.InQuad))
                              .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(0f, 0f, 165), 0.05f, RotateMode.Fast)
                                                               .SetEase(Ease.InQuad));
                            for (short i = 0; i < enemies_to_hurt.Count; i++)
                            {
                                Transform enemy_to_hit = enemies_to_hurt[i];
                                if (enemies_to_hurt[i] != null)
                                {
                                    sq.InsertCallback(0.71f, () => { HurtEnemy(enemy_to_hit); });
                                }
                            }
                            sq.AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                            .Join(app.view.spellWand.transform.DOLocalMove(new Vector3(0.7f, -0.3f, 1f), 0.05f)
                                                            .SetEase(Ease.OutQuad))
                              .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(0f, 0f, 120f), 0.05f, RotateMode.Fast)
                                                               .SetEase(Ease.OutQuad))
                              .AppendInterval(0.33f)
                              .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, -1f, 1f), 0.33f)
                                                    .SetEase(Ease.OutQuad))
                              .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                              .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                            break;
                    }
                }

                else if (((AttackSpell)app.model.spellModel.currentSpell).Target == SpellElement.TargetType.Unprotected)
                {
                    // Takes the closest enemy of columns 0, 1 and 2 through the controller, so at
                    // most three targets, one per column. An empty column adds nothing.
                    for (short i = 0; i < 3; i++)
                    {
                        if (app.controller.ClosestEnemy(i) != null)
                        {
                            enemies_to_hurt.Add(app.controller.ClosestEnemy(i));
                        }
                    }

                    switch (((AttackSpell)app.model.spellModel.currentSpell).AnimationType)
                    {
                        default:


                            app.view.spellWand.transform.parent = app.view.GUICamera.transform;
                            app.view.spellWand.gameObject.SetActive(true);
                            app.view.spellWand.transform.localPosition = new Vector3(0f, -1f, 1f);
                            app.view.spellWand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 210f));
                            sq.Append(app.view.spellWand.transform.DOLocalMove(new Vector3(-0.7f, -0.3f, 1f), 0.33f)
                                                    .SetEase(Ease.InOutQuad))
                                .AppendInterval(0.33f)
                                .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, 0f, 1f), 0.05f)
                                                                   .SetEase(Ease.InQuad))
                              .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(0f, 0f, 165), 0.05f, RotateMode.Fast)
                                                               .SetEase(Ease.InQuad));
                            // The same 0.71 s strike timing as the Ground and FirstRow branches,
                            // so all the unprotected targets are hit at once.
                            for (short i = 0; i < enemies_to_hurt.Count; i++)
                            {
                                Transform enemy_to_hit = enemies_to_hurt[i];
                                if (enemies_to_hurt[i] != null)
                                {
                                    sq.InsertCallback(0.71f, () => { HurtEnemy(enemy_to_hit); });
                                }
                            }
                            sq.AppendCallback(() => { app.model.spellModel.currentSpell.Reward(); })
                            .Join(app.view.spellWand.transform.DOLocalMove(new Vector3(0.7f, -0.3f, 1f), 0.05f)
                                                            .SetEase(Ease.OutQuad))
                              .Join(app.view.spellWand.transform.DOLocalRotate(new Vector3(0f, 0f, 120f), 0.05f, RotateMode.Fast)
                                                               .SetEase(Ease.OutQuad))
                              .AppendInterval(0.33f)
                              .Append(app.view.spellWand.transform.DOLocalMove(new Vector3(0f, -1f, 1f), 0.33f)
                                                    .SetEase(Ease.OutQuad))
                              .AppendCallback(() => { app.view.spellWand.SetActiveWandObject(app.model.spellModel.currentSpell.spellName, false); })
                              .AppendCallback(() => { app.view.spellWand.gameObject.SetActive(false); });
                            break;
                    }
                }
			}
		// When waitTilAttackIsFinished is set, no End is queued here. Otherwise End runs 0.5 s
		// after the last step of whichever sequence was built, including one returned by a spell's
		// own animation.
		if (!app.model.waitTilAttackIsFinished) {
			sq.AppendInterval (0.5f)
            .AppendCallback(() => { End(); });
		}
        }
	}

	/// <summary>
	/// Runs the cleanup that the queued callbacks rely on not having happened yet, so it must come
	/// after the sequence has finished.
	/// </summary>
	public override BumboEvent NextEvent()
    {
        // Clears the wait flag, so the next attack schedules its own End unless something sets the
        // flag again.
        app.model.waitTilAttackIsFinished = false;
		// Replaces the current spell with a fresh SpellElement. Any callback still pending after
		// this point would read the new empty spell instead.
		app.model.spellModel.currentSpell = new SpellElement ();

		// A counter by an enemy or by fog puts a counter event before the camera reset. Otherwise
		// the camera reset follows directly.
		if (app.model.isEnemyCountering || app.model.isFogCountering)
        {
            return new MonsterCounterEvent(new ResetCameraEvent());
        }
        else
        {
            return new ResetCameraEvent();
        }
	}

	/// <summary>
	/// Deals the current spell's damage to one target. A column of -1 means none was given, and the
	/// enemy's own x position is used instead.
	/// </summary>
	void HurtEnemy(Transform _enemy, int _attack_column = -1)
    {
		// Unity's overloaded null check also catches targets destroyed between queueing and
		// firing, so those calls do nothing.
		if (_enemy != null) {
            // Single-target animations pass app.model.attackColumn. The multi-target branches omit
            // it, so each enemy is hit with its own column.
            if (_attack_column == -1)
            {
				_attack_column = _enemy.GetComponent<Enemy>().position.x;
			}
			// Damage() is called again for every hit, when the callback fires. It is applied with
			// the ReduceSpellDamage immunity mode and the spell's statusEffects.
			_enemy.GetComponent<Enemy>().Hurt (((AttackSpell)app.model.spellModel.currentSpell).Damage(), Enemy.AttackImmunity.ReduceSpellDamage, ((AttackSpell)app.model.spellModel.currentSpell).statusEffects, _attack_column);
		}
	}
}
