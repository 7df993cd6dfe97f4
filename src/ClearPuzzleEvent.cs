/*
 * Clears the puzzle's matches, then leads to the shape-clearing event.
 */
using UnityEngine;

public class ClearPuzzleEvent : BumboEvent {
	
	public ClearPuzzleEvent () : base () {
	}
	public override void Execute () {
		app.view.puzzle.ClearMatches ();
	}
	public override BumboEvent NextEvent () {
		return new ClearShapeEvent ();
	}
}
