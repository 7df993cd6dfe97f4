/*
 * Drives enemy attacks one at a time. Execute replans all enemies, lets aiController fill
 * attackingEnemies, and swings the camera and hurt figure to the first attacker's column before
 * calling its Act. NextEvent deals retaliation damage to that attacker and, when
 * dontGoToNextEnemyAttack is set, diverts to a counter. Otherwise it pops the attacker and
 * repeats, and after the last one it returns the view before the unbooger step.
 */
using DG.Tweening;
using UnityEngine;

public class EnemiesAttackEvent : BumboEvent
{

	public override void Execute()
	{

		// Cleared for each attack, so only a poop hit during this attack adds trinket PoopDamage
		// in NextEvent.
		app.model.poopHit = false;

		for(short i = 0; i < app.model.enemies.Count; i++)
		{
			app.model.enemies[i].PlanNextMove();
		}

		app.controller.aiController.AttackingEnemies();

		if(app.model.aiModel.attackingEnemies.Count > 0)
		{

			app.model.enemyTurnsGoneUnused = 0;

			// Tells NextEvent, and BumboCounterEvent, that the view was moved and has to be
			// returned.
			app.model.aiModel.returnBumboHurt = true;

			float enemy_pos_x = app.model.aiModel.attackingEnemies[0].position.x;

			if(app.model.aiModel.attackingEnemies[0].attackColumnOverride)
			{
				enemy_pos_x = app.model.aiModel.attackingEnemies[0].attackColumn;
			}

			// Maps the column to world x. With roomWidth 3 and column 0: original_left is -1.875,
			// position_dir is 1 and camera_x is -1.125. Column 2 gives position_dir -1 and
			// camera_x 1.375.
			float original_left = (app.model.aiModel.roomWidth / 2.0f) * -1.25f;
			float position_dir = enemy_pos_x <= app.model.aiModel.roomWidth / 2f ? 1 : -1;
			float camera_x = ((enemy_pos_x * 1.25f) + original_left) + 0.75f;

			Enemy attacking_enemy = app.model.aiModel.attackingEnemies[0];

			Sequence move_seq = DOTween.Sequence();

			move_seq.Append(app.view.mainCameraView.transform.DOMove(new Vector3(camera_x + position_dir, 0.65f, -5.15f), 0.7f * app.model.enemyAnimationSpeed).SetEase(Ease.InOutCubic))
				.Join(app.view.mainCameraView.transform.DORotate(new Vector3(-10f,30f * -position_dir,0f), 0.7f * app.model.enemyAnimationSpeed))
				.Join(app.view.bumboHurt.transform.DOMove(new Vector3(camera_x, 0.101f, -4.5f), 0.7f * app.model.enemyAnimationSpeed).SetEase(Ease.InOutSine))
				.Join(app.view.bumboHurt.transform.DORotate(new Vector3(0f,5f * -position_dir,-4.5f), 0.7f * app.model.enemyAnimationSpeed))
				.AppendCallback(delegate {
				attacking_enemy.Act();
			});

			app.model.enemyTurnsGoneUnused = 0;
		}
		else
		{
			End();
		}

	}

	public override BumboEvent NextEvent()
	{

		if(app.model.aiModel.attackingEnemies.Count > 0)
		{

			int total_damage = 0;

			if(app.model.poopHit)
			{
				total_damage += app.controller.trinketController.PoopDamage();
			}

			// Walks backwards so RemoveAt skips no entry. Euthanasia modifiers add their
			// damageOnHit once and are then destroyed and removed.
			for(int i = app.model.characterSheet.bumboModifierObjects.Count - 1; i >= 0; i--)
			{
				total_damage += app.model.characterSheet.bumboModifierObjects[i].damageOnHit;
				if(app.model.characterSheet.bumboModifierObjects[i].spellName == SpellName.Euthanasia)
				{
					app.model.characterSheet.bumboModifierObjects[i].DestroyMe();
					app.model.characterSheet.bumboModifierObjects.RemoveAt(i);
				}
			}

			if(total_damage != 0)
			{
				app.model.aiModel.attackingEnemies[0].Hurt(total_damage, Enemy.AttackImmunity.SuperAttack, null, app.model.aiModel.attackingEnemies[0].position.x);
			}

		}

		// Returns before popping, so BumboCounterEvent still finds this attacker at index 0.
		if(app.model.dontGoToNextEnemyAttack)
		{
			app.model.dontGoToNextEnemyAttack = false;
			return new BumboCounterEvent();
		}

		if(app.model.aiModel.attackingEnemies.Count > 0)
		{
			app.model.aiModel.attackingEnemies.RemoveAt(0);
		}

		if(app.model.aiModel.attackingEnemies.Count > 0)
		{
			return new EnemiesAttackEvent();
		}
		else
		{
			if(app.model.aiModel.returnBumboHurt)
			{

				app.view.bumboHurt.transform.DOMove(app.model.bumboHurtOrigin, 1f).SetEase(Ease.InOutSine);
				app.view.bumboHurt.transform.DORotate(new Vector3(0f,0f,-4.5f), 1f);

				Sequence move_seq = DOTween.Sequence();

				move_seq.Append(app.view.mainCameraView.transform.DOMove(new Vector3(0f, 2.3f,-4.3f), 1.0f * app.model.enemyAnimationSpeed))
					.Join(app.view.mainCameraView.transform.DORotate(new Vector3(46f, 0f, 0f), 1.0f * app.model.enemyAnimationSpeed))
					.OnComplete(()=>
					{
						app.controller.eventsController.SetEvent(new EnemiesUnboogerEvent());
					});

				// The unbooger event is set from the camera tween's OnComplete, once the return
				// move is done.
				return new BumboEvent();
			}
			else
			{
				return new EnemiesUnboogerEvent();
			}
		}
	}

}
