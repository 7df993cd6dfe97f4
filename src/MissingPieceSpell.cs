/*
 * Raises the room puzzleDamage modifier by one, plays the damage-up feedback, refreshes the shown
 * stats and returns to the idle event, without a notification.
 */
using UnityEngine;

public class MissingPieceSpell : SpecialSpell {
	public MissingPieceSpell () {
		Name = "Gain +1 Puzzle Damage";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(5,3);
		spellName = SpellName.MissingPiece;
		manaSize = SpellElement.ManaSize.XL;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// The value lives on bumboRoomModifiers, so each cast adds one more point.
		app.model.characterSheet.bumboRoomModifiers.puzzleDamage++;
		app.controller.ShowDamageUp ();
		app.controller.UpdateStats ();
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
