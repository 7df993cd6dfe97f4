/*
 * Converter spell bound to the Bone block type: the constructor clears setCost and passes Bone to
 * SetCost, and an allowed cast clears spell state, calls ConvertMana with Bone, notifies and
 * idles.
 */
using UnityEngine;

public class ConverterWhiteSpell : ConverterSpell {

	public ConverterWhiteSpell() {
		Name = "获得白魔力";
		setCost = false;
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 3f, 1f );
		spellName = SpellName.ConverterWhite;
		manaSize = ManaSize.S;
		SetCost( Block.BlockType.Bone ); 
	}

	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		ConvertMana(Block.BlockType.Bone);
		app.controller.GUINotification("损友\n获得\n魔力！", GUINotificationView.NotifyType.Spell, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );
		return true;
	}

}
