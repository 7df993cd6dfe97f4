/*
 * Heals through the HealthController on the hearts view, then takes away one action point and
 * shows that loss before returning to idle. No notification is posted.
 */
using UnityEngine;

public class LardSpell : DefenseSpell {
	public LardSpell () {
		Name = "恢复1颗红心，损失1行动";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(0,2);
		spellName = SpellName.Lard;
		manaSize = SpellElement.ManaSize.L;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// The amount here is 1f, where the snack and rotten meat spells pass 0.5f.
		app.view.hearts.GetComponent<HealthController>().modifyHealth(1f);
		app.controller.ReduceActionPoints ();
		app.controller.ShowLoseMove ();
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
