/*
 * Removes every tile of the picked type and turns them into a thrown attack. It despawns the
 * matching tiles directly and tracks per-column gaps in emptySpaces. It then records the type and
 * adds a FlickCombo sized from the count before moving on with MovePuzzleEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleFlickSpell : PuzzleSpell {
    public PuzzleFlickSpell()
        : base()
    {
        Name = "Removes Tiles and Throws Them";
        Category = SpellCategory.Attack;
        IconPosition = new Vector2(3, 3);
        manaSize = ManaSize.XL;
        spellName = SpellName.PuzzleFlick;
		baseDamage = 0;
		// Damage() still returns a concrete value. This flag is only set here.
		mysteriousDamage = true;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
            return false;

        app.model.spellModel.currentSpell = this;
        app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        app.controller.GUINotification("Pick Tile\nTo Throw!", GUINotificationView.NotifyType.Puzzle, this, false);
        return true;
    }

    public override void AlterTile(Block block)
    {
        app.controller.HideNotifications(true);
        Block.BlockType blockType = block.block_type;
        // Reset to one zero per column before counting removals.
        app.model.puzzleModel.emptySpaces.Clear();
        float numTilesDestroyed = 0f;
        for (short i = 0; i < app.view.puzzle.width; i++)
        {
            app.model.puzzleModel.emptySpaces.Add(0);
        }
        for (short i = 0; i < app.view.puzzle.height; i++)
        {
            for (short j = 0; j < app.view.puzzle.width; j++)
            {
                if (app.view.puzzle.blocks[j,i].GetComponent<Block>().block_type == blockType)
                {
                    app.view.puzzle.blocks[j,i].GetComponent<Block>().Despawn();
                    app.view.puzzle.blocks[j,i] = null;
                    app.model.puzzleModel.emptySpaces[j]++;
                    // Each removed tile is worth half a combo step.
                    numTilesDestroyed += .5f;
                }
            }
        }
        app.view.soundsView.TileDestroyed();
        app.model.puzzleFlickType = blockType;
        // Rounded up, so 5 tiles give 2.5 and then 3, and a single tile still gives 1.
        app.model.combos.Add(new FlickCombo(Mathf.CeilToInt(numTilesDestroyed)));
        (app.view.GUICamera.GetComponent<GUISide>()).cancelView.Hide();
        app.model.spellModel.spellQueued = false;
        app.model.spellModel.currentSpell = null;
        app.controller.eventsController.SetEvent(new MovePuzzleEvent());
    }

    public override int Damage()
    {
        // With baseDamage 0 this is 1 plus the modifier.
        return baseDamage + 1 + SpellDamageModifier();
    }
}
