/*
 * Clears booger status from every enemy that has a booger counter and turns left, charging each
 * one a turn. If any were cleared, it waits 0.1 s before going to the prime step.
 */
using DG.Tweening;
using UnityEngine;

public class EnemiesUnboogerEvent : BumboEvent
{

	public override void Execute()
	{

		bool enemies_to_unbooger = false;

		for(int i = 0; i < app.model.enemies.Count; i++)
		{
			if(app.model.enemies[i].boogerCounter > 0 && app.model.enemies[i].TurnsLeft())
			{
				enemies_to_unbooger = true;
				app.model.enemies[i].Unbooger(true);
				app.model.enemies[i].turnsMade++;
			}
		}

		if(enemies_to_unbooger)
		{
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(0.1f).AppendCallback(delegate {
				End();
			});

			return;
		}

		End();

	}

	public override BumboEvent NextEvent()
	{
		return new EnemiesPrimeEvent();
	}

}
