/*
 * Raises both the room damage bonus and the room damage multiplier by one, refreshes the shown
 * stats, posts a notification and returns to the idle event.
 */
using UnityEngine;

public class BlindRageSpell : SpecialSpell {
	public BlindRageSpell () {
		Name = "你和敌人的伤害增加";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(3,3);
		spellName = SpellName.BlindRage;
		manaSize = SpellElement.ManaSize.M;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// Both values sit on bumboRoomModifiers, so each further cast raises each of them by one
		// more.
		app.model.characterSheet.bumboRoomModifiers.damage++;
		app.model.characterSheet.bumboRoomModifiers.damageMultiplier++;
		
		app.controller.UpdateStats();
		app.controller.GUINotification ("全都\n更痛！", GUINotificationView.NotifyType.General, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
