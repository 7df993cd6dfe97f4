using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Interacts with the Toothpick spell
/// </summary>
public class ToothpickSpell : PuzzleSpell {

	public ToothpickSpell() {
        Name = "移除1格图案";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(4, 2);
		manaSize = SpellElement.ManaSize.S;
        spellName = SpellName.Toothpick;

		baseDamage = 0;
	}

	/// <summary>
	/// Casts the Toothpick spell
	/// </summary>
	/// <returns>If it was successful or not</returns>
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
	/// For when a tile is chosen to be targeted
	/// </summary>
	/// <param name="_block">The tile targeted</param>
	public override void AlterTile(Block _block) {

		app.model.showTileParticles = true;

        app.controller.HideNotifications();

        List<GameObject> shapelist = new List<GameObject>();

        app.model.puzzleModel.emptySpaces.Clear();

		// Only the first six types, the mana colours, give mana; wild, curse and other types give
		// none.
		if((int)_block.block_type < 6) {
			short[] gain = new short[6];
			gain[(int)_block.block_type] ++;
			app.controller.UpdateMana(gain, true);
            app.controller.ShowManaGain();
		}
		
        // emptySpaces keeps one counter for each column, all set to 0, so the refill knows how
        // many tiles to drop where.
        for (int i = 0; i < app.view.puzzle.width; i++) {
            app.model.puzzleModel.emptySpaces.Add(0);
        }

        shapelist.Add(_block.gameObject);
        // The slot is cleared before ClearShapeEvent runs, so the board sees the gap and refills
        // it.
        app.view.puzzle.blocks[_block.position.x, _block.position.y] = null;
        app.model.puzzleModel.emptySpaces[_block.position.x]++;
        app.view.soundsView.TileDestroyed();
        // The tile is passed as a one-tile shape and cleared the same way as a match.
        app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(shapelist, _block.block_type));
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
        app.controller.eventsController.SetEvent(new ClearShapeEvent());
		    
    }
}
