using UnityEngine;

public class UseSpell : SpellElement {

    //if true, make it so you actually cast it in some circumstance, even if the charge is not full.
	public virtual bool CanCastSpell{
		// A cost override allows a cast whatever the current charge.
		get{
			return CostOverride || charge >= requiredCharge;
		}
	}

	public override bool CastSpell() {
		if (!CostOverride && charge < requiredCharge) //quickly disregard
			return false;

		// An override cast uses up the override and leaves the charge as it is; only a normal cast
		// resets the charge to zero.
		if (CostOverride) {
			CostOverride = false;
		} else { 
			charge = 0;
		}

		app.model.spellModel.spellQueued = true;
		app.controller.SetActiveSpells(true, true);

		if (spellView != null) {
			spellView.spellParticles.Play();
			spellView.Shake();
		}

		usedInRound = true; //so it permanently stays active for a turn.
		return true;
	}

	public virtual void ChargeSpell() {
		// Raises the charge by one until it reaches requiredCharge; a charge already above the
		// requirement keeps rising.
		if (charge != requiredCharge) {
			charge += 1;
		}
	}

} 
