/*
 * Casts an attack spell once the base checks pass: column-targeted spells queue a column-selection
 * event, any other target queues an immediate attack event, and the casting sound plays either
 * way.
 */
using UnityEngine;

public class AttackSpell : SpellElement
{
	public AttackSpell()
	{
	}

	public override bool CastSpell()
	{
		// A false result from the base cast stops here, before any event is queued or sound
		// played.
		if (!base.CastSpell()) return false;

		switch (Target)
		{
		default:
			app.controller.eventsController.SetEvent(new AttackSpellEvent());
			break;

		case SpellElement.TargetType.FirstInSelectedColumn:
			app.controller.eventsController.SetEvent(new SelectSpellColumn());
			break;

		case SpellElement.TargetType.LastInSelectedColumn:
			app.controller.eventsController.SetEvent(new SelectSpellColumn());
			break;

		case SpellElement.TargetType.FullSelectedColumn:
			app.controller.eventsController.SetEvent(new SelectSpellColumn());
			break;

		case SpellElement.TargetType.FirstRowInSelectedColumn:
			app.controller.eventsController.SetEvent(new SelectSpellColumn());
			break;
		}

		app.view.soundsView.AttackSpellCasting();
		return true; //Cast spell function finished
	}
	
	public virtual void EnemyToAttack(Enemy _enemy)
	{

	}
}
