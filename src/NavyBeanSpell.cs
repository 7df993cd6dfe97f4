using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Interacts with the Navy Bean spell
/// </summary>
public class NavyBeanSpell : PuzzleSpell {

	public NavyBeanSpell() {
        Name = "摧毁1列图案";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(0, 3);
		manaSize = SpellElement.ManaSize.M;
        spellName = SpellName.NavyBean;
	}

	/// <summary>
	/// Casts the Navy Bean spell
	/// </summary>
	/// <returns>If it was successful or not</returns>
	public override bool CastSpell() {
		if(base.CastSpell() == false) {
			return false;
		}

		app.model.spellModel.currentSpell = this; //set the spell to the current casting spell
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        app.controller.GUINotification("选择\n摧毁的列！", GUINotificationView.NotifyType.Puzzle, this);

        return true;
	}

	/// <summary>
	/// For when a tile is chosen to be targeted
	/// </summary>
	/// <param name="_block">The tile targeted</param>
	public override void AlterTile(Block _block) { 

		// A whole column is removed, so tile particles are turned off for this clear.
		app.model.showTileParticles = false;

        app.controller.HideNotifications();

        List<GameObject> shapelist = new List<GameObject>();

        app.model.puzzleModel.emptySpaces.Clear();

        // The chosen column is marked fully empty and every other column has no gaps.
        for (int i = 0; i < app.view.puzzle.width; i++) {
            if (i == _block.position.x) {
                app.model.puzzleModel.emptySpaces.Add(app.view.puzzle.height);
            } else {
                app.model.puzzleModel.emptySpaces.Add(0);
            }
        }

        // All cells of the column go into one shape; it keeps the type of the tile that was
        // clicked.
        for (int i = 0; i < app.view.puzzle.height; i++) {
            shapelist.Add(app.view.puzzle.blocks[_block.position.x, i]);
            app.view.puzzle.blocks[_block.position.x, i] = null;
        }
        app.view.soundsView.TileDestroyed();
        app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(shapelist, _block.block_type));
        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;
        app.controller.eventsController.SetEvent(new ClearShapeEvent());

    }
}
