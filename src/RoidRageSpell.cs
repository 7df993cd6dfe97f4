/*
 * An allowed cast sets the crit flag on the round modifiers to true, posts a stats notice and
 * returns events to idle; because the flag is a bool, repeat casts add nothing further.
 */
using UnityEngine;

public class RoidRageSpell : SpecialSpell {
	
	public RoidRageSpell() {
		Name = "下一次攻击必将暴击";
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 4f, 2f );
		spellName = SpellName.RoidRage;
		manaSize = ManaSize.M;
	}
	
	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;
		
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		app.model.characterSheet.bumboRoundModifiers.crit = true;
		
		app.controller.GUINotification("下次攻击\n暴击！", GUINotificationView.NotifyType.Stats, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );
		return true;
	}
}
