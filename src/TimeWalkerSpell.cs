/*
 * Grants three action points at once through ModifyActionPoint, posts a notification and returns
 * to the idle event.
 */
using UnityEngine;

public class TimeWalkerSpell : SpecialSpell {
	public TimeWalkerSpell () {
		Name = "+3 行动 ";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(0,0);
		spellName = SpellName.TimeWalker;
		manaSize = SpellElement.ManaSize.XXXL;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// This is the same call the juiced spell makes with 1.
		app.controller.ModifyActionPoint (3);
		
		app.controller.GUINotification ("Move More\nNow!", GUINotificationView.NotifyType.General, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
