/*
 * Rerolls every tile that shares the chosen tile's type. CastSpell marks the spell as current and
 * asks for a tile. AlterTile builds a list of the six ordinary types, removes the chosen type, and
 * rebuilds each matching block with an independent random draw from what is left. A
 * MovePuzzleEvent follows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TinyDiceSpell : PuzzleSpell
{
    public TinyDiceSpell()
    {
        this.Name = "Reroll Tiles of the Same Type";
        this.Category = SpellElement.SpellCategory.Puzzle;
        this.IconPosition = new Vector2(2f, 2f);
        base.spellName = SpellName.TinyDice;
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
        this.app.controller.GUINotification("Pick Tile,\nThen Same\nTiles Change!", GUINotificationView.NotifyType.Puzzle, this, false);
        return true;
    }

    public override void AlterTile(Block _block)
    {
        this.app.controller.HideNotifications(true);
        Block.BlockType block_type = _block.block_type;
        List<Block.BlockType> list2 = new List<Block.BlockType>
        {
            Block.BlockType.Bone,
            Block.BlockType.Booger,
            Block.BlockType.Heart,
            Block.BlockType.Pee,
            Block.BlockType.Poop,
            Block.BlockType.Tooth
        };
        // A chosen type outside the six, such as Wild or Curse, is not in the list, so those
        // matching tiles can become any of the six.
        if (list2.IndexOf(block_type) > -1)
        {
            list2.RemoveAt(list2.IndexOf(block_type));
        }
        // Matching is done on the chosen type, so the picked tile itself is rerolled too.
        for (short y = 0; y < this.app.view.puzzle.height; y += 1)
        {
            for (short x = 0; x < this.app.view.puzzle.width; x += 1)
            {
                if (this.app.view.puzzle.blocks[x, y].GetComponent<Block>().block_type == block_type)
                {
                    this.app.view.puzzle.blocks[x, y].GetComponent<Block>().Despawn();
                    // Each matching tile draws on its own, so they usually end up with different
                    // types. With a chosen Heart, for example, each one picks among Bone, Booger,
                    // Pee, Poop and Tooth.
                    this.app.view.puzzle.setBlock(list2[UnityEngine.Random.Range(0, list2.Count)], x, y, false);
                }
            }
        }
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new MovePuzzleEvent());
    }
}
