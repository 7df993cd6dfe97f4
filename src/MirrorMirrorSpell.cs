using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Casts the mirror spell
/// </summary>
public class MirrorMirrorSpell : PuzzleSpell {

	public MirrorMirrorSpell() {
        Name = "Flips a Row of Tiles";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(1, 3);
		manaSize = SpellElement.ManaSize.S;
        spellName = SpellName.MirrorMirror;
	}

	/// <summary>
	/// Casts Mirror Mirror Spell
	/// </summary>
	/// <returns>If the spell was cast or not</returns>
	public override bool CastSpell() {
		if(base.CastSpell() == false) {
			return false;
		}

		app.model.spellModel.currentSpell = this; //set the spell to the current casting spell
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        app.controller.GUINotification("Pick Row\nTo Flip!", GUINotificationView.NotifyType.Puzzle, this);

        return true;
	}

	/// <summary>
	/// Flips the row of tiles
	/// </summary>
	/// <param name="_block">Tile that was targeted</param>
	public override void AlterTile(Block _block) {
        app.controller.HideNotifications();

        short y = (short)_block.position.y;
        List<Block.BlockType> order = new List<Block.BlockType>();

        // The types are read from right to left, so order[0] holds the rightmost type and is
        // written back to x = 0.
        for (short i = (short)(app.view.puzzle.width - 1); i >= 0; i--) {
            order.Add(app.view.puzzle.blocks[i, y].GetComponent<Block>().block_type);
        }
        // Each old tile is despawned before the new one is set, and the types were saved
        // beforehand because despawning changes the row.
        for (short i = 0; i < app.view.puzzle.width; i++) {
            app.view.puzzle.blocks[i, _block.position.y].GetComponent<Block>().Despawn();
            app.view.puzzle.setBlock(order[i], i, y);
        }
        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;
        // ClearPuzzleEvent checks the flipped row for new matches.
        app.controller.eventsController.SetEvent(new ClearPuzzleEvent());
    }
}
