/*
 * Picks at random one Use-category spell whose charge differs from its requiredCharge, calls
 * ChargeSpell on it and refreshes which spells are active.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class RefreshSpell : SpecialSpell {
	public RefreshSpell() {
		Name = "Charges Random Usable Item";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(2,0);
		spellName = SpellName.Refresh;
		manaSize = SpellElement.ManaSize.XXL;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		List<int> spells = new List<int>();
		// Only indices are stored, so the chosen spell is looked up again in
		// characterSheet.spells.
		for (short i = 0; i < app.model.characterSheet.spells.Count; i++) {
			if (app.model.characterSheet.spells[i].Category == SpellElement.SpellCategory.Use &&
				app.model.characterSheet.spells[i].requiredCharge != app.model.characterSheet.spells[i].charge) {
				spells.Add (i);
			}
		}
		// With no item that needs a charge, the mana is spent and nothing is charged.
		if (spells.Count > 0) {
			// Example: if slots 2 and 5 qualify, spells is [2, 5], and one of those two gets
			// charged.
			int ran = Random.Range (0, spells.Count);
			app.model.characterSheet.spells [spells[ran]].ChargeSpell ();
			app.controller.SetActiveSpells (true);
		} else {
			// Returning false here skips the notification and the switch to idle. currentSpell and
			// spellQueued were already cleared above.
			return false;
		}
		
		app.controller.GUINotification ("Charge Spell!", GUINotificationView.NotifyType.Spell, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
