/*
 * Runs enemy actions one enemy per event. Every enemy replans, aiController fills actingEnemies,
 * and the first one acts. The event then ends after actTimeOverride times enemyAnimationSpeed.
 * NextEvent pops that enemy and repeats until the list is empty, then moves on to attacks.
 */
using DG.Tweening;
using UnityEngine;

public class EnemiesActEvent : BumboEvent
{

	public override void Execute()
	{

		for(short i = 0; i < app.model.enemies.Count; i++)
		{
			app.model.enemies[i].PlanNextMove();
		}

		// Reset to 1.5 on each pass, before ActEnemies runs and before the wait below is built
		// from it.
		app.model.actTimeOverride = 1.5f;
		app.controller.aiController.ActEnemies();

		Debug.Log(app.model.aiModel.actingEnemies.Count + " enemies acting");

		if(app.model.aiModel.actingEnemies.Count > 0)
		{

			app.model.enemyTurnsGoneUnused = 0;

			Sequence seq = DOTween.Sequence();
			seq.AppendCallback(delegate {
				app.model.aiModel.actingEnemies[0].Act();
			}).AppendInterval(app.model.actTimeOverride * app.model.enemyAnimationSpeed).AppendCallback(delegate {
				End();
			});
		}
		else
		{
			End();
		}

	}

	public override BumboEvent NextEvent()
	{
		if(app.model.aiModel.actingEnemies.Count > 0)
		{
			app.model.aiModel.actingEnemies.RemoveAt(0);
		}

		if(app.model.aiModel.actingEnemies.Count > 0)
		{
			return new EnemiesActEvent();
		}
		else
		{
			return new EnemiesAttackEvent();
		}
	}

}
