/*
 * Raises the round damage modifier by one when the base cast allows it, then refreshes stats and
 * spell damage, posts a notice and sets the event flow back to idle.
 */
using UnityEngine;

public class AddySpell : SpecialSpell {
	
	public AddySpell() {
		Name = "本回合伤害 +1";
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 3f, 2f );
		spellName = SpellName.Addy;
		manaSize = ManaSize.S;
	}
	
	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;
		
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// The modifier stacks per cast, so two casts in one round give +2.
		app.model.characterSheet.bumboRoundModifiers.damage++;
		app.controller.UpdateStats();
		app.controller.UpdateSpellDamage();
		
		app.controller.GUINotification("伤害增加！", GUINotificationView.NotifyType.General, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );
		return true;
	}
	
}
