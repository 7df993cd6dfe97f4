using UnityEngine;

/// <summary>
/// Casts the magic 8ball spell
/// </summary>
public class Magic8BallSpell : PuzzleSpell {

	public Magic8BallSpell() {
        Name = "Reroll Next Row Tiles";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(5, 2);
		manaSize = SpellElement.ManaSize.XS;
        spellName = SpellName.Magic8Ball;
	}

	/// <summary>
	/// Casts the magic 8 ball spell, cretaing a new row
	/// </summary>
	/// <returns>Returns true if spell can be cast, else false</returns>
	public override bool CastSpell() {
		if(base.CastSpell() == false) {
			return false;
		}

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		// Only the upcoming row changes; the board itself is not touched.
		app.view.puzzle.RerollNextTiles();
		app.controller.eventsController.SetEvent(new IdleEvent());
	
		return true;
	}

}
