/*
 * Changes one chosen tile into a different random type. CastSpell marks the spell as current,
 * enters PuzzleSpellEvent and asks for a tile. AlterTile then picks a random type from enum values
 * 0–5, leaving out the tile's own, and rebuilds the tile in place before a MovePuzzleEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlipSpell : PuzzleSpell
{
    public FlipSpell()
    {
        this.Name = "Rerolls Any Tile";
        this.Category = SpellElement.SpellCategory.Puzzle;
        this.IconPosition = new Vector2(1f, 2f);
        base.spellName = SpellName.Flip;
        this.manaSize = SpellElement.ManaSize.XS;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        this.app.model.spellModel.currentSpell = this;
        this.app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        this.app.controller.GUINotification("Pick Tile\nYou Want\nTo Flip!", GUINotificationView.NotifyType.Puzzle, this, false);
        return true;
    }

    public override void AlterTile(Block _block)
    {
        this.app.controller.HideNotifications(true);
        Block.BlockType block_type = _block.block_type;
        List<Block.BlockType> list = new List<Block.BlockType>();
        // Only enum values 0 to 5 are candidates. A tile whose type lies outside that range can
        // become any of the six, and any other tile has five choices.
        for (int i = 0; i < 6; i++)
        {
            if (i != (int)block_type)
            {
                list.Add((Block.BlockType)i);
            }
        }
        Block.BlockType block_type2 = list[UnityEngine.Random.Range(0, list.Count)];
        // The cell is read before Despawn so the new block can be set in the same position.
        short x = (short)_block.position.x;
        short y = (short)_block.position.y;
        _block.Despawn();
        this.app.view.puzzle.setBlock(block_type2, x, y, false);
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new MovePuzzleEvent());
    }
}
