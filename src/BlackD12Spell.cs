/*
 * Rerolls every tile in the column the player picks. CastSpell only queues the spell and prompts
 * for a column. AlterTile then replaces each tile and hands off to ClearPuzzleEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlackD12Spell : PuzzleSpell {

    public BlackD12Spell() : base()
    {
        Name = "Rerolls a Column of Tiles";
        Category = SpellCategory.Puzzle;
        IconPosition = new Vector2(3, 4);
        manaSize = ManaSize.S;
        spellName = SpellName.BlackD12;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
            return false;

        // Making this the current spell and switching to PuzzleSpellEvent lets the later tile pick
        // reach AlterTile. AlterTile clears both currentSpell and spellQueued again.
        app.model.spellModel.currentSpell = this;
        app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
        app.controller.GUINotification("Pick Column\nTo Reroll!", GUINotificationView.NotifyType.Puzzle, this, false);
        return true;
    }

    public override void AlterTile(Block block)
    {
        app.controller.HideNotifications(true);
        short xPosition = (short)block.position.x;
        for (short i = 0; i < app.view.puzzle.height; i++)
        {
            Block.BlockType newBlockType = Block.BlockType.Heart;  // With 5% chance, insert health tile
            // About 95% of tiles are rerolled to a non-heart type. The rest become a heart,
            // whatever they were before.
            if (Random.Range(0f, 1f) > 0.05f)
            {
                List<Block.BlockType> choices = new List<Block.BlockType>();
                for (int type = 0; type < 6; type++)
                {
                    // type 1 is the health tile
                    if (type != 1 && type != (int)app.view.puzzle.blocks[xPosition,i].GetComponent<Block>().block_type)
                        choices.Add((Block.BlockType)type);
                }
                newBlockType = choices[Random.Range(0, choices.Count)];
            }
            app.view.puzzle.blocks[xPosition,i].GetComponent<Block>().Despawn();
			app.view.puzzle.setBlock(newBlockType, xPosition,i, false);
        }
        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;
        app.controller.eventsController.SetEvent(new ClearPuzzleEvent());
    }
}
