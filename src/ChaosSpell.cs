/*
 * Turns one random ordinary tile into a Wild tile and a second one into a Curse tile. It collects
 * every board block that is neither Curse nor Wild, then draws up to two of them without
 * replacement, despawning each and building the new type in its cell. It resets the per-column
 * emptySpaces counts to zero, lights the enemy room's curse effect, switches to MovePuzzleEvent
 * and shows a puzzle notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChaosSpell : PuzzleSpell
{
    public ChaosSpell()
    {
        this.Name = "增加百搭图和诅咒";
        this.Category = SpellElement.SpellCategory.Puzzle;
        this.IconPosition = new Vector2(4f, 1f);
        base.spellName = SpellName.Chaos;
        this.manaSize = SpellElement.ManaSize.S;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        List<GameObject> list = new List<GameObject>();
        // The per-column counts are rebuilt as one zero for each column, so nothing in the
        // following move event treats a column as having gaps.
        this.app.model.puzzleModel.emptySpaces.Clear();
        for (int i = 0; i < this.app.view.puzzle.width; i++)
        {
            this.app.model.puzzleModel.emptySpaces.Add(0);
        }
        for (short y = 0; y < this.app.view.puzzle.height; y += 1)
        {
            for (short x = 0; x < this.app.view.puzzle.width; x += 1)
            {
                // Tiles that are already Curse or Wild are left out, so the spell always converts
                // ordinary tiles.
                if (this.app.view.puzzle.blocks[x, y].GetComponent<Block>().block_type != Block.BlockType.Curse && this.app.view.puzzle.blocks[x, y].GetComponent<Block>().block_type != Block.BlockType.Wild)
                {
                    list.Add(this.app.view.puzzle.blocks[x, y]);
                }
            }
        }
        if (list.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            // The cell is read before Despawn so the replacement can be built in the same spot.
            short x = (short)list[index].GetComponent<Block>().position.x;
            short y = (short)list[index].GetComponent<Block>().position.y;
            list[index].GetComponent<Block>().Despawn();
            this.app.view.puzzle.setBlock(Block.BlockType.Wild, x, y, false);
            // Removing the drawn block keeps the Curse draw below from landing on the tile that
            // just became Wild.
            list.RemoveAt(index);
        }
        // With only one candidate, only the Wild tile is placed; with none, the board is unchanged
        // apart from the effects below.
        if (list.Count > 0)
        {
            int index2 = UnityEngine.Random.Range(0, list.Count);
            short x2 = (short)list[index2].GetComponent<Block>().position.x;
            short y2 = (short)list[index2].GetComponent<Block>().position.y;
            list[index2].GetComponent<Block>().Despawn();
            this.app.view.puzzle.setBlock(Block.BlockType.Curse, x2, y2, false);
            list.RemoveAt(index2);
        }
        this.app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().CurseLight();
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new MovePuzzleEvent());
        this.app.controller.GUINotification("增加百搭图\n和诅咒！", GUINotificationView.NotifyType.Puzzle, this, true);
        return true;
    }
}
