/*
 * A converter that pays out heart mana. It uses the same cost roll and payout as the green
 * converter, but passes Heart to both.
 */
using UnityEngine;

public class ConverterRedSpell : ConverterSpell {
	public ConverterRedSpell () {
		Name = "获得红魔力";
		setCost = false;
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(3,1);
		spellName = SpellName.ConverterRed;
		manaSize = SpellElement.ManaSize.S;
		
		// With Heart as the gained colour, SetCost's two exclusions are the same colour, so five
		// colours stay in the pool instead of four.
		SetCost(Block.BlockType.Heart);
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		ConvertMana (Block.BlockType.Heart);
		
		app.controller.GUINotification ("损友\n获得\n魔力！", GUINotificationView.NotifyType.Spell, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
