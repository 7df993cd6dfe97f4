/*
 * When the base cast allows it, clears the current spell and queued flag, adds one coin through
 * ModifyCoins, shows a stats notice and returns events to idle.
 */
using UnityEngine;

public class CoinRollSpell : SpecialSpell {

	public CoinRollSpell() {
		Name = "+1 硬币";
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 0f, 2f );
		spellName = SpellName.CoinRoll;
		manaSize = ManaSize.XL;
	}

	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		app.controller.ModifyCoins(1);
		app.controller.GUINotification("获得硬币！", GUINotificationView.NotifyType.Stats, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );
		return true;
	}

}
