/*
 * Explodes the 3 by 3 area around the picked tile, clipped to the board. It nulls those cells,
 * queues them as one PuzzleShape, records per-column losses in emptySpaces and hands off to
 * ClearShapeEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsBangSpell : PuzzleSpell {
	public MsBangSpell() : base() {
		Name = "Removes a Tile and All Adjacent";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(1, 0);
		spellName = SpellName.MsBang;
		manaSize = ManaSize.M;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("Pick Area\nTo Explode!",GUINotificationView.NotifyType.Puzzle,this,false);
		return true;
	}

	public override void AlterTile (Block block) {
        app.model.showTileParticles = false;
		app.controller.HideNotifications(true);
		short x2;
		short y2;
		short firstX = (short)block.position.x;
		short firstY = (short)block.position.y;
		List<GameObject> tilesToClear = new List<GameObject>();
		for (x2 = (short)(firstX-1); x2 <= firstX+1; x2++) {
			for (y2 = (short)(firstY-1); y2 <= firstY+1; y2++) {
				// Bounds check for edge picks: a pick at (0, 0) clears only (0, 0), (0, 1), (1, 0)
				// and (1, 1).
				if (x2 >= 0 && x2 < app.view.puzzle.width && y2 >= 0 && y2 < app.view.puzzle.height) {
					tilesToClear.Add(app.view.puzzle.blocks[x2,y2]);
                    app.view.puzzle.blocks[x2, y2] = null;
				}
			}
		}
		app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(tilesToClear, block.block_type));
		app.model.puzzleModel.emptySpaces = new List<int>();
		app.view.soundsView.TileDestroyed();
		
		app.model.puzzleModel.emptySpaces.Clear();
		for(short i = 0; i < app.view.puzzle.width; i++)
		{
			// Each of the up to three affected columns loses 3 tiles, or 2 when the pick is on the
			// first or last row. The (0, 0) pick on a 5-wide board gives [2, 2, 0, 0, 0].
			if(i >= firstX - 1 && i <= firstX+1)
            {
                if (firstY > 0 && firstY < app.view.puzzle.height - 1)
                    app.model.puzzleModel.emptySpaces.Add(3);
                else
                    app.model.puzzleModel.emptySpaces.Add(2);
            }
			else
				app.model.puzzleModel.emptySpaces.Add(0);
		}
		
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		// Cleared before the event so no later pick is routed back to this spell.
		app.controller.eventsController.SetEvent(new ClearShapeEvent());
	}
}
