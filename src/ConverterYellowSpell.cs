/*
 * Converter spell bound to the Pee block type: the constructor clears setCost and passes Pee to
 * SetCost, and an allowed cast clears spell state, calls ConvertMana with Pee, notifies and idles.
 */
using UnityEngine;

public class ConverterYellowSpell : ConverterSpell {

	public ConverterYellowSpell() {
		Name = "获得黄魔力";
		setCost = false;
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 3f, 1f );
		spellName = SpellName.ConverterYellow;
		manaSize = ManaSize.S;
		SetCost( Block.BlockType.Pee ); 
	}

	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;


		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		ConvertMana(Block.BlockType.Pee);
		app.controller.GUINotification("损友\n获得\n魔力！", GUINotificationView.NotifyType.Spell, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );
		return true;
	}

}
