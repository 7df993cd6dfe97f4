/*
 * Rotates the picked tile's row by one place. After the prompt, AlterTile records every block type
 * in the row, despawns those blocks, respawns them shifted and hands off to MovePuzzleEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuzzRightSpell : PuzzleSpell {
	public BuzzRightSpell() : base() {
		Name = "Move a Tile Row One Right";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(0, 4);
		spellName = SpellName.BuzzRight;
		manaSize = ManaSize.XS;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("Pick Tile\nTo Move Right!",GUINotificationView.NotifyType.Puzzle,this,false);
		return true;
	}

	public override void AlterTile (Block block) {
		app.controller.HideNotifications(true);
		List<Block.BlockType> blockTypeList = new List<Block.BlockType>();
		short yPosition = (short)block.position.y;
		for (short i = 0; i < app.view.puzzle.width; i++) {
			blockTypeList.Add(app.view.puzzle.blocks[i,yPosition].GetComponent<Block>().block_type);
			app.view.puzzle.blocks[i,yPosition].GetComponent<Block>().Despawn();
		}
		for (short i = 0; i < app.view.puzzle.width; i++) {
			// Column i takes the old type from column i - 1. The width is added first because C# %
			// keeps a negative sign. With width 5, column 0 gets old column 4 and column 1 gets
			// old column 0.
			app.view.puzzle.setBlock(blockTypeList[((i - 1) + app.view.puzzle.width) % app.view.puzzle.width], i, yPosition, false);
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		app.controller.eventsController.SetEvent(new MovePuzzleEvent());
	}
}
