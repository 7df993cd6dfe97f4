/*
 * Destroys the picked tile and its up to four orthogonal neighbours. It nulls their grid cells and
 * queues them as one PuzzleShape for ClearShapeEvent. It also records how many cells each column
 * loses in emptySpaces.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlenderBladeSpell : PuzzleSpell {
	public BlenderBladeSpell() : base() {
		Name = "Destroys Tiles & Touching";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(4, 0);
		spellName = SpellName.BlenderBlade;
		manaSize = ManaSize.L;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("Pick Area\nTo Destroy!",GUINotificationView.NotifyType.Puzzle,this,false);
		return true;
	}

	public override void AlterTile (Block block) {
        app.model.showTileParticles = false;
		app.controller.HideNotifications(true);
		short tarX = (short)block.position.x;
		short tarY = (short)block.position.y;
		// The target cell is nulled before the neighbours are read. Each neighbour is read before
		// its own cell is nulled, so its block type is still available for the count.
		app.view.puzzle.blocks[tarX,tarY] = null;
		short[] typeCounts = new short[6];
		List<GameObject> tilesToClear = new List<GameObject>();
		tilesToClear.Add(block.gameObject);
		if((int)block.block_type < 6) typeCounts[(int)block.block_type]++;
		if (tarX > 0)
		{
			tilesToClear.Add(app.view.puzzle.blocks[tarX-1,tarY]);
			if((int)app.view.puzzle.blocks[tarX-1,tarY].GetComponent<Block>().block_type < 6) typeCounts[(int)(app.view.puzzle.blocks[tarX-1,tarY].GetComponent<Block>().block_type)]++;
			app.view.puzzle.blocks[tarX-1,tarY] = null;
		}
		if (tarX < app.view.puzzle.width - 1)
		{
			tilesToClear.Add(app.view.puzzle.blocks[tarX+1,tarY]);
			if((int)app.view.puzzle.blocks[tarX+1,tarY].GetComponent<Block>().block_type < 6) typeCounts[(int)(app.view.puzzle.blocks[tarX+1,tarY].GetComponent<Block>().block_type)]++;
			app.view.puzzle.blocks[tarX+1,tarY] = null;
		}
		if (tarY > 0)
		{
			tilesToClear.Add(app.view.puzzle.blocks[tarX,tarY-1]);
			if((int)app.view.puzzle.blocks[tarX,tarY-1].GetComponent<Block>().block_type < 6) typeCounts[(int)(app.view.puzzle.blocks[tarX,tarY-1].GetComponent<Block>().block_type)]++;
			app.view.puzzle.blocks[tarX,tarY-1] = null;
		}
		if (tarY < app.view.puzzle.height - 1)
		{
			tilesToClear.Add(app.view.puzzle.blocks[tarX,tarY+1]);
			if((int)app.view.puzzle.blocks[tarX,tarY+1].GetComponent<Block>().block_type < 6) typeCounts[(int)(app.view.puzzle.blocks[tarX,tarY+1].GetComponent<Block>().block_type)]++;
			app.view.puzzle.blocks[tarX,tarY+1] = null;
		}
		app.view.soundsView.TileDestroyed();
		// The shape takes the picked tile's type, whichever types the neighbours have.
		app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(tilesToClear, block.block_type));
		app.model.puzzleModel.emptySpaces = new List<int>();
		app.model.puzzleModel.emptySpaces.Clear();
		
		// Per-column losses: each side column loses 1 tile. The target column loses 3 tiles for an
		// interior row, or 2 on the first or last row, where one vertical neighbour does not
		// exist. For a tile at column 2, row 0 on a 5-wide board this gives [0, 1, 2, 1, 0].
		for(short i = 0; i < app.view.puzzle.width; i++)
		{
            if(i == tarX - 1 || tarX + 1 == i)
                app.model.puzzleModel.emptySpaces.Add(1);
			else if(tarX == i)
            {
                if (tarY > 0 && tarY < app.view.puzzle.height - 1)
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
