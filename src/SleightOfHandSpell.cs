/*
 * For every spell on the sheet except Use-category ones and this spell, lowers the cost modifier
 * of one random colour by one. The colour is drawn from those whose effective cost, Cost plus
 * CostModifier, is above 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class SleightOfHandSpell : SpecialSpell {
	public SleightOfHandSpell () {
		Name = "Spells Cost Less for the Room";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(5,0);
		spellName = SpellName.SleightOfHand;
		manaSize = SpellElement.ManaSize.XL;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		for (int i = 0; i < app.model.characterSheet.spells.Count; i++) {
			SpellElement spell = app.model.characterSheet.spells[i];
			if (spell.Category != SpellElement.SpellCategory.Use && spell != this) {
				List<int> nonZero = new List<int>();
				for (int m = 0; m < 6; m++) {
					// Only colours with an effective cost of 3 or more qualify, so this spell
					// never brings a colour below 2. Example: red at 3 and blue at 2 means only
					// red can drop, to 2.
					if (spell.Cost[m] + spell.CostModifier[m] > 2) {
						nonZero.Add(m);
					}
				}
				if (nonZero.Count > 0) {
					spell.CostModifier[nonZero[Random.Range(0, nonZero.Count)]]--;
				}
			}
		}
		// The mana text and active spells are refreshed once, after every modifier has changed.
		app.controller.UpdateSpellManaText();
		app.controller.SetActiveSpells(true);
		app.controller.GUINotification ("Spells\nCost Less\nIn Room!", GUINotificationView.NotifyType.Spell, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
