/*
 * Spends one action point, ends at once, and moves on to clearing the puzzle.
 */
using UnityEngine;

public class UpdatePuzzleEvent : BumboEvent {
	
	public UpdatePuzzleEvent () : base () {
	}
	public override void Execute () {
		app.controller.ModifyActionPoint (-1);
		End ();
	}
	public override BumboEvent NextEvent () {
		return new ClearPuzzleEvent ();
	}
}
