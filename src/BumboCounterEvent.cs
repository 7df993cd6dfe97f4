/*
 * Handles a counter step inside the enemy attack chain. The controller applies counter damage to
 * the first attacking enemy, or the event ends at once when the list is empty. NextEvent removes
 * that enemy and goes on with the remaining attacks. After the last attack, it returns the view
 * before priming.
 */
using DG.Tweening;
using UnityEngine;

public class BumboCounterEvent : BumboEvent
{
	public override void Execute()
	{
		if(app.model.aiModel.attackingEnemies.Count > 0)
		{
			app.controller.CounterDamage(app.model.aiModel.attackingEnemies[0]);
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
			// Drops the enemy just countered, so the next EnemiesAttackEvent starts with the
			// following attacker.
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

				move_seq.Append(app.view.mainCameraView.transform.DOMove(new Vector3(0f, 2.3f,-4.3f), 1.0f*app.model.enemyAnimationSpeed))
					.Join(app.view.mainCameraView.transform.DORotate(new Vector3(46f, 0f, 0f), 1.0f*app.model.enemyAnimationSpeed))
					.OnComplete(()=>
					{
						// EnemiesPrimeEvent is set only here, once the scaled one-second camera
						// return has finished.
						app.controller.eventsController.SetEvent(new EnemiesPrimeEvent());
					});

				return new BumboEvent();
			}
			else
			{
				return new EnemiesUnboogerEvent();
			}
		}
	}
}
