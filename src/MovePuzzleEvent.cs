/*
 * Resets room lighting, consolidates the puzzle and fills its empty spaces. It then ends after
 * 0.25 s and moves on to ClearPuzzleEvent.
 */
using DG.Tweening;
using UnityEngine;

public class MovePuzzleEvent : BumboEvent
{

	public override void Execute()
	{
		
		app.controller.ResetRoomLight();

		app.view.puzzle.consolidatePuzzle();

		app.view.puzzle.fillPuzzle(app.model.puzzleModel.emptySpaces);

		Sequence seq = DOTween.Sequence();
		seq.AppendInterval(0.25f);
		seq.AppendCallback(delegate {
			End();
		});
	}

	public override BumboEvent NextEvent()
	{
		return new ClearPuzzleEvent();
	}

}
