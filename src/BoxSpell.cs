/*
 * Adds one mana to each of the six colours, shows the gain, posts a notification and returns to
 * the idle event, with no target or further input.
 */
using UnityEngine;

public class BoxSpell : SpecialSpell {
	public BoxSpell () {
		Name = "每种颜色的魔力+1";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(1,1);
		spellName = SpellName.Box;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// Each array slot is one mana colour, indexed the same way as the block-type slots in the
		// converter spells.
		app.controller.UpdateMana(new short[]{1,1,1,1,1,1});
		app.controller.ShowManaGain();
		app.controller.GUINotification ("损友\n每种魔力\n都有了！", GUINotificationView.NotifyType.Spell, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
