/*
 * Raises the room luck modifier by one, refreshes the shown stats, posts a notification and
 * returns to the idle event.
 */
using UnityEngine;

public class LuckyFootSpell : SpecialSpell {
	public LuckyFootSpell () {
		Name = "房间内幸运+1";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(0,1);
		spellName = SpellName.LuckyFoot;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// The value lives on bumboRoomModifiers, so each further cast adds one more point.
		app.model.characterSheet.bumboRoomModifiers.luck++;
		app.controller.UpdateStats ();
		
		app.controller.GUINotification ("房间内\n好运多多！", GUINotificationView.NotifyType.Stats, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
