/*
 * Rotates the picked tile's column by one place. After the prompt, AlterTile records every block
 * type in the column, despawns those blocks, respawns them shifted and hands off to
 * MovePuzzleEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuzzDownSpell : PuzzleSpell {
	public BuzzDownSpell() : base() {
		Name = "Move a Tile Column One Down";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(1, 4);
		spellName = SpellName.BuzzDown;
		manaSize = ManaSize.XS;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("Pick Tile\nTo Move Down!",GUINotificationView.NotifyType.Puzzle,this,false);
		return true;
	}

	public override void AlterTile (Block block) {
		app.controller.HideNotifications(true);
		List<Block.BlockType> blockTypeList = new List<Block.BlockType>();
		short xPosition = (short)block.position.x;
		for (short i = 0; i < app.view.puzzle.height; i++) {
			blockTypeList.Add(app.view.puzzle.blocks[xPosition,i].GetComponent<Block>().block_type);
			app.view.puzzle.blocks[xPosition,i].GetComponent<Block>().Despawn();
		}
		for (short i = 0; i < app.view.puzzle.height; i++) {
			// Row i takes the old type from row i + 1, wrapping at the end. With height 5, row 0
			// gets old row 1 and row 4 gets old row 0.
			app.view.puzzle.setBlock(blockTypeList[(i + 1) % app.view.puzzle.height], xPosition, i, false);
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		app.controller.eventsController.SetEvent(new MovePuzzleEvent());
	}
}
