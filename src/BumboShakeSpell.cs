/*
 * Shuffles the whole board at cast time without waiting for a tile pick. Every tile type is
 * recorded row by row and the board is despawned. Each cell is then refilled by drawing a random
 * remaining type without replacement, so the board keeps the same count of each type.
 */
using UnityEngine;
using System.Collections.Generic;

public class BumboShakeSpell : PuzzleSpell {
	public BumboShakeSpell() : base() {
		Name = "重置拼图板";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(3, 0);
		spellName = SpellName.BumboShake;
		manaSize = ManaSize.S;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		List<Block.BlockType> blockTypeList = new List<Block.BlockType>();
		for (short j = 0; j < app.view.puzzle.height; j++) {
			for (short i = 0; i < app.view.puzzle.width; i++) {
				blockTypeList.Add(app.view.puzzle.blocks[i,j].GetComponent<Block>().block_type);
			}
		}
		// Must follow the collection loop, since the types are read from the live blocks.
		app.view.puzzle.Despawn();
		for (short j = 0; j < app.view.puzzle.height; j++) {
			for (short i = 0; i < app.view.puzzle.width; i++) {
				int removalNumber = UnityEngine.Random.Range(0, blockTypeList.Count);
				app.view.puzzle.setBlock(blockTypeList[removalNumber],i,j, false);
				blockTypeList.RemoveAt(removalNumber);
			}
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		app.controller.eventsController.SetEvent(new MovePuzzleEvent());
		app.controller.GUINotification("Shuffling\nBoard",GUINotificationView.NotifyType.Puzzle,this,true);
		app.controller.PlayPuzzleParticles();
		return true;
	}
}
