/*
 * Moves a chosen tile's type elsewhere. CastSpell makes this the current spell and prompts for a
 * tile. AlterTile despawns the picked tile, which leaves one gap in its column, then turns a
 * random tile of a different type into the picked type. It ends with a MovePuzzleEvent rather than
 * a clear event, since no shape is queued.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Casts the potato masher spell
/// </summary>
public class PotatoMasherSpell : PuzzleSpell {

	public PotatoMasherSpell() {
        Name = "Smash a Tile... Kinda.";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(2, 3);
		manaSize = SpellElement.ManaSize.S;
        spellName = SpellName.PotatoMasher;
	}

	/// <summary>
	/// Casts Potato Masher
	/// </summary>
	/// <returns>Returns true if spell casted successfully, else false</returns>
	public override bool CastSpell() {
		if(base.CastSpell() == false) {
			return false;
		}

		app.model.spellModel.currentSpell = this; //set the spell to the current casting spell
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        app.controller.GUINotification("选择\n摧毁的图案！", GUINotificationView.NotifyType.Puzzle, this);

        return true;
	}

	/// <summary>
	/// Casts the mini potato 
	/// </summary>
	/// <param name="_block">The block chosen as the target</param>
	public override void AlterTile(Block _block) {
        app.model.showTileParticles = false;

        app.controller.HideNotifications();

        // Position and type are copied before the despawn, because the replacement step needs both
        // after the tile has left the grid.
        short x = (short)_block.position.x;
        short y = (short)_block.position.y;
        Block.BlockType block_type = _block.block_type;

        app.model.puzzleModel.emptySpaces.Clear();
        // Every column starts with zero gaps, and only the picked column is raised to 1 below.
        for (int i = 0; i < app.view.puzzle.width; i++) {
            app.model.puzzleModel.emptySpaces.Add(0);
        }

        app.view.soundsView.TileDestroyed();
        app.view.puzzle.blocks[x, y].GetComponent<Block>().Despawn();
        app.view.puzzle.blocks[_block.position.x, _block.position.y] = null;
        app.model.puzzleModel.emptySpaces[_block.position.x]++;

        List<Block> tiles_on_board = new List<Block>();
        for (int i = 0; i < app.view.puzzle.width; i++) {
            for (int j = 0; j < app.view.puzzle.height; j++) {
                // Skips the emptied slot, whose grid entry is now null and would fail
                // GetComponent.
                if (i != x || j != y) {
                    // Picking a Heart at (2,3) makes a random non-Heart tile elsewhere into a
                    // Heart. If every other tile is already a Heart, nothing is replaced.
                    if (app.view.puzzle.blocks[i, j].GetComponent<Block>().block_type != block_type) {
                        tiles_on_board.Add(app.view.puzzle.blocks[i, j].GetComponent<Block>());
                    }
                }
            }
        }

        short new_x = 0;
        short new_y = 0;

        if (tiles_on_board.Count > 0) {
            int index = Random.Range(0, tiles_on_board.Count);
            new_x = (short)tiles_on_board[index].position.x;
            new_y = (short)tiles_on_board[index].position.y;

            app.view.puzzle.blocks[new_x, new_y].GetComponent<Block>().Despawn();
            app.view.puzzle.setBlock(block_type, new_x, new_y);
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;
        app.controller.eventsController.SetEvent(new MovePuzzleEvent());
    }
}
