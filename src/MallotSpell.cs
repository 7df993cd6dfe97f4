/*
 * Clears a chosen tile and makes the tiles to its left and right match it. CastSpell marks the
 * spell as current and asks for a tile. AlterTile empties the chosen cell and queues that one
 * block as a clear shape. The side neighbours are rebuilt with its type, or with random types when
 * it is Wild. emptySpaces is set so that only the chosen column is one tile short, and a
 * ClearShapeEvent follows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MallotSpell : PuzzleSpell
{
    public MallotSpell()
    {
        this.Name = "Split a Tile in Two";
        this.Category = SpellElement.SpellCategory.Puzzle;
        this.IconPosition = new Vector2(5f, 1f);
        base.spellName = SpellName.Mallot;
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
        this.app.controller.GUINotification("Choose area\nTo Make\nSame!", GUINotificationView.NotifyType.Puzzle, this, false);
        return true;
    }

    public override void AlterTile(Block _block)
    {
        this.app.controller.HideNotifications(true);
        short x = (short)_block.position.x;
        short y = (short)_block.position.y;
        // The cell is nulled so the board sees it as empty, while the block object itself goes
        // into the clear shape below.
        this.app.view.puzzle.blocks[x, y] = null;
        List<GameObject> list = new List<GameObject>();
        list.Add(_block.gameObject);
        List<GameObject> clear = list;
        // A Wild tile has no single type to copy, so each neighbour gets an independent random
        // type from 0 to 5.
        if (_block.block_type == Block.BlockType.Wild)
        {
            // On the left edge (x 0) only the right neighbour changes, and on the right edge only
            // the left one changes.
            if (x > 0)
            {
                this.app.view.puzzle.blocks[x - 1, y].GetComponent<Block>().Despawn();
                this.app.view.puzzle.setBlock((Block.BlockType)UnityEngine.Random.Range(0, 6), (short)(x - 1), y, false);
            }
            if (x < this.app.view.puzzle.width - 1)
            {
                this.app.view.puzzle.blocks[x + 1, y].GetComponent<Block>().Despawn();
                this.app.view.puzzle.setBlock((Block.BlockType)UnityEngine.Random.Range(0, 6), (short)(x + 1), y, false);
            }
        }
        else
        {
            if (x > 0)
            {
                this.app.view.puzzle.blocks[x - 1, y].GetComponent<Block>().Despawn();
                this.app.view.puzzle.setBlock(_block.block_type, (short)(x - 1), y, false);
            }
            if (x < this.app.view.puzzle.width - 1)
            {
                this.app.view.puzzle.blocks[x + 1, y].GetComponent<Block>().Despawn();
                this.app.view.puzzle.setBlock(_block.block_type, (short)(x + 1), y, false);
            }
        }
        this.app.view.soundsView.TileDestroyed();
        // The shape holds just the chosen block, tagged with its type.
        this.app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(clear, _block.block_type));
        this.app.model.puzzleModel.emptySpaces = new List<int>();
        this.app.model.puzzleModel.emptySpaces.Clear();
        // Only the chosen column is marked with one gap. For width 7 and x 2, this gives
        // [0,0,1,0,0,0,0].
        for (int i = 0; i < this.app.view.puzzle.width; i++)
        {
            if (x == i)
            {
                this.app.model.puzzleModel.emptySpaces.Add(1);
            }
            else
            {
                this.app.model.puzzleModel.emptySpaces.Add(0);
            }
        }
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new ClearShapeEvent());
    }
}
