/*
 * Grants one mana of each of the six colours. It then turns one or two random non-curse blocks of
 * the puzzle grid into curse blocks and hands control to the puzzle-clearing event.
 */
using UnityEngine;
using System.Collections.Generic;
//Blood Rights
public class BloodRightsSpell : PuzzleSpell {
	public BloodRightsSpell() {
		Name = "Gain Mana + Curses";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(0,4);
		manaSize = SpellElement.ManaSize.S;
		spellName = SpellName.BloodRights;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		short[] mana = { 1,1,1,1,1,1 };
		app.controller.UpdateMana (mana);
		app.controller.ShowManaGain ();
		
		List<Block> possibleBlocks = new List<Block> ();
		for (int x = 0; x < app.view.puzzle.width; x++) {
			for (int y = 0; y < app.view.puzzle.height; y++) {
				if (app.view.puzzle.blocks [x, y].GetComponent<Block> ().block_type != Block.BlockType.Curse) {
					possibleBlocks.Add (app.view.puzzle.blocks [x, y].GetComponent<Block> ());
				}
			}
		}
		// The int form of Random.Range excludes its upper bound, so i starts at 1 or 2. The loop
		// also stops once no non-curse block is left, so a board that is all curses stays
		// unchanged.
		for (int i = Random.Range(1,3); i > 0 && possibleBlocks.Count > 0; i--) {
			int ran = Random.Range (0, possibleBlocks.Count);
			// The cell coordinates are read before Despawn, so the curse block is placed in the
			// cell the despawned block held.
			short x = (short)possibleBlocks[ran].position.x;
			short y = (short)possibleBlocks[ran].position.y;
			possibleBlocks [ran].Despawn ();
			app.view.puzzle.setBlock (Block.BlockType.Curse, x, y);
			// Removing the chosen entry stops the second pick from landing on the same cell.
			possibleBlocks.RemoveAt (ran);
		}
		
		app.controller.eventsController.SetEvent (new ClearPuzzleEvent ());
		
		return true;
	}
}
