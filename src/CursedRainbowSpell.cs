/*
 * Turns up to four next-row tiles into wilds, then curses the same number of current board tiles,
 * picking both at random without repeats. It then hands off to a ClearPuzzleEvent. The spell
 * resolves at once, so it clears the current spell and queue flag instead of waiting for a tile
 * pick.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spell that creates wild and curse tiles
/// </summary>
public class CursedRainbowSpell : PuzzleSpell {

	public CursedRainbowSpell() {
        Name = "Make Wilds... and Curses";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(4, 3);
		manaSize = SpellElement.ManaSize.L;
        spellName = SpellName.CursedRainbow;
	}

	/// <summary>
	/// Casts Cursed Rainbow Spell
	/// </summary>
	/// <returns>Returns true if spell can be cast, else false</returns>
	public override bool CastSpell() {
		if(base.CastSpell() == false) {
			return false;
		}

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		List<int> next_wilds = new List<int>();
		List<Block> tiles_on_board = new List<Block>();

		//find all spots
		for(int i = 0; i < app.view.puzzle.width; i++) {
			if(app.view.puzzle.nextBlockViews[i].IsBlock(Block.BlockType.Wild) == false) {
				next_wilds.Add (i);
			}
		}

		int next_wild = 0;
		// After this loop next_wild holds how many wilds were made: with 6 eligible slots it stops
		// at 4, and with 2 it stops at 2.
		for(; next_wild < 4 && next_wilds.Count > 0; next_wild++) {
			int index = Random.Range(0, next_wilds.Count);
			app.view.puzzle.nextBlockViews[next_wilds[index]].ChangeToBlock(Block.BlockType.Wild);
			next_wilds.RemoveAt(index);
		}

		for(int i = 0; i < app.view.puzzle.width; i++) {
			for(int j = 0; j < app.view.puzzle.height; j++) {
				if(app.view.puzzle.blocks[i, j].GetComponent<Block>().block_type != Block.BlockType.Curse) {
					tiles_on_board.Add(app.view.puzzle.blocks[i, j].GetComponent<Block>());
				}
			}
		}

		//spawn pieces
		while(next_wild > 0 && tiles_on_board.Count > 0) {
			int index = Random.Range(0, tiles_on_board.Count);
			short x = (short)tiles_on_board[index].position.x;
			short y = (short)tiles_on_board[index].position.y;

			tiles_on_board[index].Despawn();
			app.view.puzzle.setBlock(Block.BlockType.Curse, x, y);
			tiles_on_board.RemoveAt(index);
			next_wild--;
		}

		app.controller.eventsController.SetEvent(new ClearPuzzleEvent());

		return true;
	}
}
