/*
 * Destroys the whole row of a chosen tile. CastSpell marks the spell as current and asks for a
 * tile. AlterTile moves every block in that row into one clear shape and nulls those cells. It
 * marks every column as one tile short, turns tile particles off, and starts a ClearShapeEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkewerSpell : PuzzleSpell
{
    public SkewerSpell()
    {
        this.Name = "Destroys a Row of Tiles";
        this.Category = SpellElement.SpellCategory.Puzzle;
        this.IconPosition = new Vector2(2f, 1f);
        base.spellName = SpellName.Skewer;
        this.manaSize = SpellElement.ManaSize.M;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        this.app.model.spellModel.currentSpell = this;
        this.app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        this.app.controller.GUINotification("Pick Row\nTo Destroy!", GUINotificationView.NotifyType.Puzzle, this, false);
        return true;
    }

    public override void AlterTile(Block _block)
    {
        this.app.model.showTileParticles = false;
        this.app.controller.HideNotifications(true);
        short y = (short)_block.position.y;
        List<GameObject> list = new List<GameObject>();
        // Every column in the chosen row is collected and nulled, so the board sees the whole row
        // as empty.
        for (short x = 0; x < this.app.view.puzzle.width; x += 1)
        {
            list.Add(this.app.view.puzzle.blocks[x, y]);
            this.app.view.puzzle.blocks[x, y] = null;
        }
        // The shape is tagged with the chosen tile's type even when the row holds mixed types.
        this.app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(list, _block.block_type));
        this.app.model.puzzleModel.emptySpaces = new List<int>();
        this.app.model.puzzleModel.emptySpaces.Clear();
        // Each column loses exactly one tile, so every entry is 1. For width 7, this gives seven
        // 1s.
        for (int i = 0; i < this.app.view.puzzle.width; i++)
        {
            this.app.model.puzzleModel.emptySpaces.Add(1);
        }
        this.app.view.soundsView.TileDestroyed();
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new ClearShapeEvent());
    }
}
