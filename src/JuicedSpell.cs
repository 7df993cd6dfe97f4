/*
 * Grants one extra action point through ModifyActionPoint, posts a notification and returns to the
 * idle event, with no target.
 */
using UnityEngine;

public class JuicedSpell : SpecialSpell {
	public JuicedSpell () {
		Name = "+1 行动";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(2,1);
		spellName = SpellName.Juiced;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// This changes only the current action points; no room modifier is touched, unlike the
		// wooden spoon spell.
		app.controller.ModifyActionPoint (1);
		
		app.controller.GUINotification ("损友\n行动力\n增强！", GUINotificationView.NotifyType.General, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
