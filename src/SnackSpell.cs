/*
 * Heals through the HealthController on the hearts view, posts a notification and returns to the
 * idle event.
 */
using UnityEngine;

public class SnackSpell : DefenseSpell {
	public SnackSpell () {
		Name = "恢复半颗红心";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(4,1);
		spellName = SpellName.Snack;
		manaSize = SpellElement.ManaSize.XL;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// The amount is the same 0.5f as the rotten meat spell, but without the goo.
		app.view.hearts.GetComponent<HealthController>().modifyHealth(0.5f);
		
		app.controller.GUINotification ("Heal!", GUINotificationView.NotifyType.General, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
