/*
 * Shuffles the puzzle board while keeping its contents. Every tile type is recorded row by row,
 * the whole board is despawned, and each cell is refilled by drawing a random recorded type
 * without replacement. Because of this, the board keeps the same count of each type, only in new
 * positions. Afterward the active spell is cleared and a MovePuzzleEvent follows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class D4Spell : UseSpell
{
    public D4Spell()
    {
        this.Name = "重置拼图板";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(0f, 0f);
        base.spellName = SpellName.D4;
        this.charge = 1;
        this.requiredCharge = 1;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        // The spell stays marked as current while the board is being rebuilt, and it is cleared
        // again after the refill.
        this.app.model.spellModel.currentSpell = this;
        List<Block.BlockType> list = new List<Block.BlockType>();
        for (short y = 0; y < this.app.view.puzzle.height; y += 1)
        {
            for (short x = 0; x < this.app.view.puzzle.width; x += 1)
            {
                list.Add(this.app.view.puzzle.blocks[x, y].GetComponent<Block>().block_type);
            }
        }
        this.app.view.puzzle.Despawn();
        for (short y = 0; y < this.app.view.puzzle.height; y += 1)
        {
            for (short x = 0; x < this.app.view.puzzle.width; x += 1)
            {
                // Each draw removes its entry, so the width×height recorded types are used exactly
                // once each.
                int index = UnityEngine.Random.Range(0, list.Count);
                this.app.view.puzzle.setBlock(list[index], x, y, false);
                list.RemoveAt(index);
            }
        }
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new MovePuzzleEvent());
        this.app.controller.GUINotification("Board Shuffled!", GUINotificationView.NotifyType.Puzzle, this, true);
        return true;
    }
}
