/*
 * Execute does nothing; NextEvent hides the end-turn sign and starts the monster turn.
 */
using UnityEngine;

public class ChanceToCastSpellEvent : BumboEvent {
	
	public ChanceToCastSpellEvent () : base () {
	}
	public override void Execute () {
	}
	public override BumboEvent NextEvent () {
		app.controller.HideEndTurnSign ();
		return new StartMonsterTurnEvent ();
	}
}
