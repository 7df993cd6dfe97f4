/*
 * Destroys the row and column through a chosen tile. CastSpell only makes this the current spell,
 * raises a PuzzleSpellEvent and prompts the player. AlterTile then removes the cross for the given
 * tile and records how many spaces open in each column. It queues the removed tiles as one shape
 * and raises a ClearShapeEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class KrampusCrossSpell : PuzzleSpell {

	public KrampusCrossSpell() {
        Name = "Destroy a Row and Column of Tiles";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(5, 4);
		manaSize = SpellElement.ManaSize.L;
        spellName = SpellName.KrampusCross;
	}

    /// <summary>
    /// Casts the Krampus' Cross spell
    /// </summary>
    /// <returns>If it was successful or not</returns>
    public override bool CastSpell() {
        if (base.CastSpell() == false) {
            return false;
        }

		app.model.spellModel.currentSpell = this; //set the spell to the current casting spell
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        app.controller.GUINotification("Pick Column\nAnd Row\nTo Destroy!", GUINotificationView.NotifyType.Puzzle, this);

        return true;
    }

    public override void AlterTile(Block _block) {
        app.model.showTileParticles = false;

        app.controller.HideNotifications();

        List<GameObject> shapelist = new List<GameObject>();
        app.model.puzzleModel.emptySpaces.Clear();
        short x = (short)_block.position.x;
        short y = (short)_block.position.y;

        // The chosen column loses every tile, and each other column loses its one tile in row y.
        // With width 6, height 5 and x = 2 this gives 1,1,5,1,1,1.
        for (int i = 0; i < app.view.puzzle.width; i++) {
            if (i == x) {
                app.model.puzzleModel.emptySpaces.Add(app.view.puzzle.height);
            } else {
                app.model.puzzleModel.emptySpaces.Add(1);
            }
        }

        for (int i = 0; i < app.view.puzzle.height; i++) {
            shapelist.Add(app.view.puzzle.blocks[_block.position.x, i]);
            app.view.puzzle.blocks[x, i] = null;
        }

        // Skipping column x avoids taking the crossing tile twice, since the column pass already
        // took it and nulled it. The example cross holds 5 + 5 = 10 tiles.
        for (int i = 0; i < app.view.puzzle.width; i++) {
            if (i != x) {
                shapelist.Add(app.view.puzzle.blocks[i, y]);
                app.view.puzzle.blocks[i, y] = null;
            }
        }

        app.view.soundsView.TileDestroyed();
        app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(shapelist, _block.block_type));
        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;
        app.controller.eventsController.SetEvent(new ClearShapeEvent());
    }
}
