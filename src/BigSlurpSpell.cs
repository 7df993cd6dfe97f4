/*
 * When the base cast allows it, clears the current spell and queued flag, grants two action points
 * through ModifyActionPoint, shows a notice and returns events to idle.
 */
using UnityEngine;

public class BigSlurpSpell : SpecialSpell {

	public BigSlurpSpell() {
		Name = "+2 行动";
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 2f, 2f );
		spellName = SpellName.BigSlurp;
		manaSize = ManaSize.XL;
	}

	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		app.controller.ModifyActionPoint(2);
		app.controller.GUINotification("Move More!", GUINotificationView.NotifyType.General, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );
		return true;
	}

}
