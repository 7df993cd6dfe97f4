/*
 * Sets each of the six mana counts to the rounded-up average of their total, then pushes the
 * change through UpdateMana, notifies and returns to idle.
 */
using UnityEngine;

public class LibraSpell : SpecialSpell {

	public LibraSpell() {
		Name = "均衡你的魔力";
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 4f, 1f );
		spellName = SpellName.Libra;
		manaSize = ManaSize.M;
	}

	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		float total_mana = 0;
		for(int i = 0; i < 6; i ++) {
			total_mana += app.model.mana[i];
		}

		// Rounding up can add mana: a total of 7 gives 7/6 ≈ 1.17, ceiling 2, so all six become 2,
		// a new total of 12.
		int avg_mana = Mathf.CeilToInt(total_mana / 6);
		for(int i = 0; i < 6; i++) {
			app.model.mana[i] = (short)avg_mana;
		}
		app.controller.UpdateMana( new short[6], true );

		app.controller.GUINotification("均衡之力！", GUINotificationView.NotifyType.Spell, this);
		app.controller.eventsController.SetEvent( new IdleEvent() );

		return true;
	}

}
