/*
 * Converter spell bound to the Poop block type: the constructor passes that type to SetCost after
 * clearing setCost, and an allowed cast clears spell state, calls ConvertMana with the same type,
 * notifies and idles.
 */
using UnityEngine;

public class ConverterBrownSpell : ConverterSpell {

	public ConverterBrownSpell() {
		Name = "获得棕魔力";
		setCost = false;
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 3f, 1f );
		spellName = SpellName.ConverterBrown;
		manaSize = ManaSize.S;
		SetCost( Block.BlockType.Poop ); 
	}

	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;


		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		ConvertMana(Block.BlockType.Poop);
		app.controller.GUINotification("损友\n获得\n魔力！", GUINotificationView.NotifyType.Spell, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );
		return true;
	}

}
