/*
 * Sets the room modifier poisonOnHit, posts a notification and returns to the idle event.
 */
using UnityEngine;

public class TheVirusSpell : DefenseSpell {
	public TheVirusSpell () {
		Name = "Poisons Enemy that Hits You";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(2,2);
		spellName = SpellName.TheVirus;
		manaSize = SpellElement.ManaSize.S;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// poisonOnHit is a bool, so repeat casts in the same room add nothing.
		app.model.characterSheet.bumboRoomModifiers.poisonOnHit = true;
		app.controller.GUINotification ("Attacking Enemies\nGet Poisoned!", GUINotificationView.NotifyType.Enemies, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
