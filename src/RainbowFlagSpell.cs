/*
 * Replaces up to three random non-wild board tiles with wild tiles in one step, then raises a
 * ClearPuzzleEvent. It clears the current spell because no tile pick is needed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spell that creates wild tiles
/// </summary>
public class RainbowFlagSpell : PuzzleSpell {

	public RainbowFlagSpell() {
        Name = "增加3百搭图";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(4, 5);
		manaSize = SpellElement.ManaSize.XL;
        spellName = SpellName.RainbowFlag;
	}

	/// <summary>
	/// Casts Rainbow Flag Spell
	/// </summary>
	/// <returns>Returns true if spell can be cast, else false</returns>
	public override bool CastSpell() {
		if(base.CastSpell() == false) {
			return false;
		}

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		List<Block> tiles_on_board = new List<Block>();

		for(int i = 0; i < app.view.puzzle.width; i++) {
			for(int j = 0; j < app.view.puzzle.height; j++) {
				if(app.view.puzzle.blocks[i, j].GetComponent<Block>().block_type != Block.BlockType.Wild) {
					tiles_on_board.Add(app.view.puzzle.blocks[i, j].GetComponent<Block>());
				}
			}
		}

		//spawn wilds
		for(int next_wild = 3; next_wild > 0 && tiles_on_board.Count > 0; next_wild--) {
			int index = Random.Range(0, tiles_on_board.Count);
			short x = (short)tiles_on_board[index].position.x;
			short y = (short)tiles_on_board[index].position.y;

			tiles_on_board[index].Despawn();
			app.view.puzzle.setBlock(Block.BlockType.Wild, x, y);
			tiles_on_board.RemoveAt(index);
		}

		// Raised even when no tile was converted.
		app.controller.eventsController.SetEvent(new ClearPuzzleEvent());

		return true;
	}
}
