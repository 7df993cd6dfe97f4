/*
 * Casts through SpellElement and plays the defense sound only when that cast succeeds.
 */
using UnityEngine;

public class DefenseSpell : SpellElement 
{
	public override bool CastSpell() {
		if (!base.CastSpell())
		{
			return false;
		}

		app.view.soundsView.DefenseSpellCasting();
		return true;
	}
}
