/*
 * Plays a fog or enemy counterattack against the player, then hands control to a stored follow-up
 * event. In fog mode it takes the first counteringFog entry, moves the camera and hurt figure to
 * that column, flings the fog forward, hurts or shields, and removes the effect. NextEvent repeats
 * this until no fog is queued, then goes to MonsterEndCounterEvent. In enemy mode,
 * counteringEnemy's CounterAttack runs after the camera move.
 */
using DG.Tweening;
using UnityEngine;

public class MonsterCounterEvent : BumboEvent
{
	/// <summary>
	/// Passed unchanged through each repeat and on to MonsterEndCounterEvent.
	/// </summary>
	private BumboEvent nextEvent;

	public MonsterCounterEvent(BumboEvent _event)
	{
		nextEvent = _event;
	}

	public override void Execute()
	{
		if(app.model.isFogCountering)
		{
			if(app.model.counteringFog.Count > 0)
			{
				app.view.puzzle.Hide();

				app.controller.HideGUI();

				float anim_time = 1f * app.model.enemyAnimationSpeed;

				if(!app.model.iOS)
				{
					app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, anim_time);
				}

				app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().EnemyLight(anim_time);

				// Same column-to-camera mapping as enemy attacks, using the fog's x. For example,
				// roomWidth 3 and x 2 give position_dir -1 and camera_x 1.375.
				float enemy_pos_x = app.model.counteringFog[0].x;

				float original_left = (app.model.aiModel.roomWidth / 2.0f) * -1.25f;
				float position_dir = enemy_pos_x <= app.model.aiModel.roomWidth / 2f ? 1 : -1;
				float camera_x = ((enemy_pos_x * 1.25f) + original_left) + 0.75f;

				Sequence move_seq = DOTween.Sequence();
				FogEffectView countering_fog = app.model.counteringFog[0];
				countering_fog.KillAnimations();
				move_seq.Append(app.view.mainCameraView.transform.DOMove(new Vector3(camera_x + position_dir, 0.65f, -5.15f), 1f).SetEase(Ease.InOutCubic))
					.Join(app.view.mainCameraView.transform.DORotate(new Vector3(-10f, 30f * -position_dir, 0f), 1f))
					.Join(app.view.bumboHurt.transform.DOMove(new Vector3(camera_x, 0.101f, -4.5f), 1f).SetEase(Ease.InOutSine))
					.Join(app.view.bumboHurt.transform.DORotate(new Vector3(0f, 5f * -position_dir, -4.5f), 1f))
					.Join(countering_fog.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.25f).SetEase(Ease.InOutCubic));

				// With no shield in the column, the fog flies to z -4.1, lands and switches
				// texture offset. With a shield, it stops 0.4 beyond the shield's z.
				if(!app.view.shitView.availableShit[(int)enemy_pos_x].shielding)
				{
					move_seq.Append(countering_fog.transform.DOMoveZ(-4.1f, 0.2f).SetEase(Ease.Linear))
					.Join(countering_fog.transform.DOMoveY(0.5f, 0.1f).SetEase(Ease.InQuad));
					// Duration(true) is read while the sequence is built, so these go into its
					// last 0.1 s and 0.2 s so far.
					move_seq.Insert(move_seq.Duration(true) - 0.1f, countering_fog.transform.DOMoveY(0.1f, 0.1f).SetEase(Ease.OutQuad))
						.InsertCallback(move_seq.Duration(true) - 0.2f, () =>
							{
							countering_fog.transform.GetChild(0).GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
							})
						.AppendCallback(() =>
							{
							HurtBumbo((int)enemy_pos_x);
							});
				}
				else
				{
					move_seq.Append(countering_fog.transform.DOMoveZ(app.view.shitView.availableShit[(int)enemy_pos_x].transform.position.z + 0.4f,0.2f).SetEase(Ease.Linear))
						.Join(countering_fog.transform.DOMoveY(1f, 0.1f).SetEase(Ease.InQuad))
						.Insert(move_seq.Duration(true) - 0.1f, countering_fog.transform.DOMoveY(0f, 0.1f).SetEase(Ease.OutQuad))
						.AppendCallback(() =>
							{
							HurtBumbo((int)enemy_pos_x);
							});
				}

                // Appended after HurtBumbo in both branches, so the fog is removed only after the
                // hit resolves.
                move_seq.AppendCallback(() =>
                {
                    app.controller.RemoveBattlefieldEffect(countering_fog.x, countering_fog.y);
                });

				move_seq.AppendInterval(0.25f * app.model.enemyAnimationSpeed);

                move_seq.AppendCallback(delegate {
					End();
				});
			}
			else
			{
				app.model.isEnemyCountering = false;
				End();
			}
		}
		else
		{
			// Enemy mode uses counteringEnemy's column, or its attackColumn override, and calls
			// CounterAttack after a one-second hold. This branch calls no End itself.
			app.model.isEnemyCountering = false;
			app.view.puzzle.Hide();

			app.controller.HideGUI();

			float anim_time = 1f * app.model.enemyAnimationSpeed;

			if(!app.model.iOS)
			{
				app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, anim_time);
			}

			app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().EnemyLight(anim_time);

			float enemy_pos_x = app.model.counteringEnemy.position.x;

			if(app.model.counteringEnemy.attackColumnOverride)
			{
				enemy_pos_x = app.model.counteringEnemy.attackColumn;
			}

			float original_left = (app.model.aiModel.roomWidth / 2.0f) * -1.25f;
			float position_dir = enemy_pos_x <= app.model.aiModel.roomWidth / 2f ? 1 : -1;
			float camera_x = ((enemy_pos_x * 1.25f) + original_left) + 0.75f;

			Sequence move_seq = DOTween.Sequence();
			move_seq.Append(app.view.mainCameraView.transform.DOMove(new Vector3(camera_x + position_dir, 0.65f, -5.15f), 1f).SetEase(Ease.InOutCubic));
			move_seq.Join(app.view.mainCameraView.transform.DORotate(new Vector3(-10f, 30f * -position_dir, 0f), 1f));
			move_seq.Join(app.view.bumboHurt.transform.DOMove(new Vector3(camera_x, 0.101f, -4.5f), 1f).SetEase(Ease.InOutSine));
			move_seq.Join(app.view.bumboHurt.transform.DORotate(new Vector3(0f, 5f * -position_dir, -4.5f), 1f));
			move_seq.AppendInterval(1.0f);

			move_seq.AppendCallback(delegate {
				app.model.counteringEnemy.CounterAttack();
			});
		}
	}

	public override BumboEvent NextEvent()
	{

		// Pops the fog just handled; when nothing is queued, the pop is skipped.
		if(app.model.counteringFog.Count > 0)
		{
			app.model.counteringFog.RemoveAt(0);
		}

		if(app.model.counteringFog.Count > 0)
		{
			return new MonsterCounterEvent(nextEvent);
		}
		else
		{
			app.model.isFogCountering = false;
			return new MonsterEndCounterEvent(nextEvent);
		}
	}

	/// <summary>
	/// Unless dodged, applies TakeDamage(-0.5) credited to counteringEnemy, fires trinket OnHurt
	/// and updates stats. A shielding availableShit entry in that column takes 1 shield damage
	/// instead.
	/// </summary>
	public void HurtBumbo(int battlefield_position_x)
	{
		if(!BumboDodge())
		{
			int pos = battlefield_position_x;
			if(!app.view.shitView.availableShit[pos].shielding)
			{

				app.view.bumboHurt.Hurt();

				float damage = -.5f;
				app.controller.TakeDamage(damage, app.model.counteringEnemy);
				app.controller.trinketController.OnHurt();
				app.controller.UpdateStats();
			}
			else
			{
				app.view.shitView.availableShit[pos].shieldDamage(1);
			}
		}
		else
		{
			app.Notify("miss.attack", app.controller.eventsController);
		}
	}

	/// <summary>
	/// Adds the next-attack chance, each trinket's AddToDodge, 0.2 while dodgeRounds is above 0,
	/// and the controller's DodgeChance. For example, a total of 0.3 dodges when the roll is 0.3 or
	/// less, and 1 or more always dodges.
	/// </summary>
	public bool BumboDodge()
	{
		float dodge_chance = app.model.characterSheet.bumboRoundModifiers.nextAttackDodgeChance;

		for(short i = 0; i < app.model.characterSheet.trinkets.Count; i++)
		{
			dodge_chance += app.controller.GetTrinket(i).AddToDodge();
		}

		if(app.model.characterSheet.bumboRoundModifiers.dodgeRounds > 0)
		{
			dodge_chance += 0.2f;
		}

		dodge_chance += app.controller.DodgeChance();

		if(Random.Range(0f,1f) <= dodge_chance)
		{
			return true;
		}

		return false;
	}

}
