/*
 * Works in two steps. CastSpell stores this spell as the current spell and switches to the
 * puzzle-selection event. The tile the player then picks is passed to AlterTile, which pays out 3
 * mana of that tile's colour, removes the tile from the grid and queues it as a one-block shape
 * for the clear-shape event.
 */
using UnityEngine;

public class CrazyStrawSpell : SpecialSpell {
	public CrazyStrawSpell () {
		Name = "摧毁1格图案 + 魔力";
		Category = SpellElement.SpellCategory.Other;
		IconPosition = new Vector2(4,3);
		spellName = SpellName.CrazyStraw;
		manaSize = SpellElement.ManaSize.L;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		// Unlike the instant spells, currentSpell is left set here. AlterTile clears it once the
		// tile has been handled.
		app.model.spellModel.currentSpell = this;
		
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification ("选择\n摧毁的图案！", GUINotificationView.NotifyType.Puzzle, this, false);
		
		return true;
	}

	public override void AlterTile(Block _block) {
		app.model.showTileParticles = true;
		app.controller.HideNotifications(true);

		Block.BlockType blockType = _block.block_type;
		
		System.Collections.Generic.List<GameObject> startingObjects = new System.Collections.Generic.List<GameObject>();
		app.model.puzzleModel.emptySpaces.Clear();
		
		short[] mana = new short[6];
		// Example: picking a booger tile adds 3 to the booger slot only.
		mana[(int)_block.block_type] += 3;
		app.controller.UpdateMana (mana);
		app.controller.ShowManaGain ();
		// After the clear, emptySpaces gets one zero per column, so it can be indexed by the
		// tile's column below.
		for (int i = 0; i < app.view.puzzle.width; i++) {
			app.model.puzzleModel.emptySpaces.Add (0);
		}
		app.view.soundsView.TileDestroyed();
		
		startingObjects.Add (_block.gameObject);
		// The grid cell is emptied, and that column's gap count becomes 1.
		app.view.puzzle.blocks[_block.position.x, _block.position.y] = null;
		app.model.puzzleModel.emptySpaces[_block.position.x]++;
		app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(startingObjects ,blockType));
		
		// These are cleared only after the tile has been queued, which ends the two-step cast.
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		app.controller.eventsController.SetEvent(new ClearShapeEvent());
	}
}
