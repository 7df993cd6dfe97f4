/*
 * Closes the enemies' turn. Each non-null enemy has its blind, berserk, poison and augment states
 * reduced or removed, and every enemy whose poison is still above 0 then takes 1 damage. NextEvent
 * hands a copy of all the character's spells to an AttackFlyEvent.
 */
using System.Collections.Generic;
using DG.Tweening;

public class EndEnemiesTurnEvent : BumboEvent
{

	public override void Execute()
	{

		for(short i = (short)(app.model.enemies.Count - 1); i >= 0; i--)
		{

			if(app.model.enemies[i] != null)
			{
				app.model.enemies[i].Unblind(true);
				app.model.enemies[i].ReduceBerserk();
				app.model.enemies[i].Unpoison(true);
				app.model.enemies[i].RemoveAugs();
			}

		}

		TakePoisonDamage();

	}

	public void TakePoisonDamage()
	{

		bool poison_to_take = false;

		for(short i = (short)(app.model.enemies.Count - 1); i >= 0; i--)
		{
			if(app.model.enemies[i].poison > 0)
			{
				poison_to_take = true;
				app.model.enemies[i].Hurt(1.0f, Enemy.AttackImmunity.SuperAttack);
			}
		}

		// Waits 1.25 s so the poison hits can play before ending; with no poison it ends
		// immediately.
		if(poison_to_take)
		{
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(1.25f).AppendCallback(delegate
			{
				End();
			});

			return;
		}

		End();

	}

	public override BumboEvent NextEvent()
	{
		List<SpellElement> attacking_spells = new List<SpellElement>();
		attacking_spells.AddRange(app.model.characterSheet.spells.ToArray());
		return new AttackFlyEvent(attacking_spells);
	}
}
