/*
 * Raises the room damage modifier by one, plays the damage-up feedback, refreshes the shown stats,
 * posts a notification and returns to the idle event.
 */
using UnityEngine;

public class PentagramSpell : SpecialSpell {
	public PentagramSpell () {
		Name = "Gain +1 Damage for the Room";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(4,0);
		spellName = SpellName.Pentagram;
		manaSize = SpellElement.ManaSize.L;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// Only damage is raised here; the blind rage spell also raises damageMultiplier.
		app.model.characterSheet.bumboRoomModifiers.damage++;
		app.controller.ShowDamageUp();
		app.controller.UpdateStats ();
		app.controller.GUINotification ("Hit Harder\nIn Room!", GUINotificationView.NotifyType.General, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
