/*
 * Raises the room action point modifier by one and also grants one action point right away, then
 * posts a notification and returns to the idle event.
 */
using UnityEngine;

public class WoodenSpoonSpell : SpecialSpell {
	public WoodenSpoonSpell () {
		Name = "Gain +1 Movement for the Room";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(3,0);
		spellName = SpellName.WoodenSpoon;
		manaSize = SpellElement.ManaSize.XXL;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// Both are changed: the room modifier on the sheet, and the current points through
		// ModifyActionPoint.
		app.model.characterSheet.bumboRoomModifiers.actionPoints++;
		app.controller.ModifyActionPoint (1);
		app.controller.GUINotification ("Move More,\nIn Room!", GUINotificationView.NotifyType.General, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
