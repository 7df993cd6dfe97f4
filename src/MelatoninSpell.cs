/*
 * Unprimes every primed enemy in app.model.enemies and resets its animation: idle when its
 * boogerCounter is 0, the boogered animation otherwise. Enemies that are not primed are left
 * untouched.
 */
using UnityEngine;

public class MelatoninSpell : DefenseSpell {
	public MelatoninSpell() {
		Name = "Unprime All Enemies";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(4,3);
		spellName = SpellName.Melatonin;
		manaSize = SpellElement.ManaSize.XL;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		for (int i = 0; i < app.model.enemies.Count; i++) {
			if (app.model.enemies[i].primed) {
				app.model.enemies[i].Unprime(true);
				// Checking boogerCounter lets a boogered enemy keep its boogered look after
				// unpriming instead of switching back to idle.
				if (app.model.enemies[i].boogerCounter == 0) {
					app.model.enemies[i].AnimateIdle();
				} else {
					app.model.enemies[i].AnimateBoogered();
				}
			}
		}
		app.controller.GUINotification ("Unprime\nAll Enemies!", GUINotificationView.NotifyType.Enemies, this);
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
