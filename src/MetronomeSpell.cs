/*
 * Casts a randomly chosen other spell from the spell model's dictionary in place of itself.
 */
using UnityEngine;

public class MetronomeSpell : SpecialSpell {
	public MetronomeSpell () {
		Name = "???";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(1,0);
		spellName = SpellName.Metronome;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		
		// Range(1, 131) yields 1 through 130. Metronome itself and names missing from the
		// dictionary are redrawn, so the loop ends only if the dictionary holds some other name in
		// that range.
		SpellName newSpell = (SpellName)Random.Range(1, 131);
		while (newSpell == SpellName.Metronome || !app.model.spellModel.spells.ContainsKey(newSpell)) {
			newSpell = (SpellName)Random.Range(1, 131);
		}
		
		Debug.Log ("Metronome is casting "+newSpell);
		// currentSpell and spellQueued are set before the chosen spell's CastSpell runs; the
		// instant spells clear both again.
		app.model.spellModel.currentSpell = app.model.spellModel.spells[newSpell];
		app.model.spellModel.spellQueued = true;
		// A cast that fails leaves nothing queued, so the turn goes on.
		if (!app.model.spellModel.currentSpell.CastSpell()) {
			app.model.spellModel.spellQueued = false;
		}
		// Metronome returns true whether or not the chosen spell's cast succeeded.
		return true;
	}
}
