/*
 * Removes every tile of the picked type from the board. AlterTile nulls the matching grid cells
 * and counts removals per column in emptySpaces. It then queues the tiles as one PuzzleShape for
 * ClearShapeEvent instead of despawning them itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EraserSpell : PuzzleSpell {

	public EraserSpell() : base() {
		Name = "摧毁同类型的所有格子";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(2, 0);
		spellName = SpellName.Eraser;
		manaSize = ManaSize.M;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("选择消除的\n图案",GUINotificationView.NotifyType.Puzzle,this,false);
		return true;
	}

    public override void AlterTile(Block block)
    {
        app.model.showTileParticles = false;
        app.controller.HideNotifications(true);
        Block.BlockType blockType = block.block_type;
        List<GameObject> tilesToClear = new List<GameObject>();
        // Reset to one zero per column before counting, so no previous clear leaks in.
        app.model.puzzleModel.emptySpaces.Clear();
        for (int i = 0; i < app.view.puzzle.width; i++)
        {
            app.model.puzzleModel.emptySpaces.Add(0);
        }
        
        for (short k = 0; k < app.view.puzzle.height; k++)
        {
            for (short j = 0; j < app.view.puzzle.width; j++)
            {
                // Matching is by exact type, so a wild tile is removed only when the picked tile
                // is wild itself.
                if (app.view.puzzle.blocks[j, k].GetComponent<Block>().block_type == blockType)
                {
                    tilesToClear.Add(app.view.puzzle.blocks[j,k]);
                    app.view.puzzle.blocks[j,k] = null;
                    // Two matches in column 0 and one in column 3 of a 5-wide board give [2, 0, 0,
                    // 1, 0].
                    app.model.puzzleModel.emptySpaces[j]++;
                }
            }
        }
        app.view.soundsView.TileDestroyed();
        app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(tilesToClear, block.block_type));
        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;
        app.controller.eventsController.SetEvent(new ClearShapeEvent());
    }
}
