/*
 * Converts a few random tiles into the picked tile's type. A wild pick first becomes a random type
 * from 0 to 5. Two or three non-wild tiles of another type are then respawned in place as that
 * type, and control hands off to MovePuzzleEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicMarkerSpell : PuzzleSpell {
	public MagicMarkerSpell() : base() {
		Name = "Adds More of a Selected Tile";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(5, 0);
		spellName = SpellName.MagicMarker;
		manaSize = ManaSize.M;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("Pick Tile\nYou Want\nMore Of!",GUINotificationView.NotifyType.Puzzle,this,false);
		return true;
	}

	public override void AlterTile (Block block) {
		app.controller.HideNotifications(true);
		Block.BlockType blockType = block.block_type;
		if(blockType == Block.BlockType.Wild)
			blockType = (Block.BlockType)UnityEngine.Random.Range(0, 6);
		// The integer upper bound is exclusive, so this yields 2 or 3.
		int numAdditions = UnityEngine.Random.Range(2, 4);
		List<Block> blocksToChange = new List<Block>();
		for (int j = 0; j < app.view.puzzle.height; j++) {
			for (int i = 0; i < app.view.puzzle.width; i++) {
				// Wild tiles and tiles already of the target type are never candidates, so every
				// conversion changes a tile.
				if (app.view.puzzle.blocks[i,j].GetComponent<Block>().block_type != Block.BlockType.Wild && app.view.puzzle.blocks[i,j].GetComponent<Block>().block_type != blockType)
				{
					blocksToChange.Add(app.view.puzzle.blocks[i,j].GetComponent<Block>());
				}
			}
		}
		
		// Stops early when candidates run out. Removing each converted tile from the list prevents
		// the same cell being picked twice.
		for(;numAdditions > 0 && blocksToChange.Count > 0;numAdditions--)
		{
			int randomIndex = UnityEngine.Random.Range(0, blocksToChange.Count);
			short newX = (short)blocksToChange[randomIndex].position.x;
			short newY = (short)blocksToChange[randomIndex].position.y;
			blocksToChange[randomIndex].Despawn();
			app.view.puzzle.setBlock(blockType, newX, newY, false);
			blocksToChange.RemoveAt(randomIndex);
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		app.controller.eventsController.SetEvent(new MovePuzzleEvent());
	}
}
