/*
 * Rebuilds the whole puzzle board from the types saved in lastBoardState. Each cell's block is
 * despawned and a new one is created with the saved type, after which the active spell is cleared
 * and a MovePuzzleEvent follows.
 */
using UnityEngine;

public class ScratchPaperSpell : PuzzleSpell
{
    public ScratchPaperSpell()
    {
        this.Name = "Resets Your Last Move";
        this.Category = SpellElement.SpellCategory.Puzzle;
        this.IconPosition = new Vector2(1f, 1f);
        base.spellName = SpellName.ScratchPaper;
        this.manaSize = SpellElement.ManaSize.S;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        for (int i = 0; i < this.app.view.puzzle.height; i++)
        {
            for (int j = 0; j < this.app.view.puzzle.width; j++)
            {
                this.app.view.puzzle.blocks[j, i].GetComponent<Block>().Despawn();
                // lastBoardState is indexed [column, row], the same way as blocks, so each saved
                // type goes back into its own cell.
                this.app.view.puzzle.setBlock(this.app.model.puzzleModel.lastBoardState[j, i], (short)j, (short)i, false);
            }
        }
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new MovePuzzleEvent());
        this.app.controller.GUINotification("Reset\nBoard To\nLast Move!", GUINotificationView.NotifyType.Puzzle, this, true);
        return true;
    }
}
