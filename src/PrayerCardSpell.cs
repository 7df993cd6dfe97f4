/*
 * Adds half a soul heart directly on the character sheet, has the HealthController update the
 * hearts, posts a notification and returns to the idle event.
 */
using UnityEngine;

public class PrayerCardSpell : DefenseSpell {
	public PrayerCardSpell () {
		Name = "获得半颗魂心";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(2,3);
		spellName = SpellName.PrayerCard;
		manaSize = SpellElement.ManaSize.XXL;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// The sheet value is changed directly rather than through modifyHealth, and UpdateHearts
		// is called straight after it.
		app.model.characterSheet.soulHearts += 0.5f;
		app.view.hearts.GetComponent<HealthController>().UpdateHearts();
		
		app.controller.GUINotification ("获得半颗\n魂心", GUINotificationView.NotifyType.Stats, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
