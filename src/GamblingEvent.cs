using UnityEngine;
using SimpleJSON;


/// <summary>
/// The stop waiting for the player. Ending it keeps it waiting: a trinket replaced in the shop
/// ends its event twice (ReadyGame, then the lights), the second time here.
/// </summary>
public class GamblingEvent : BumboEvent {

	public GamblingEvent () : base(){
	}

	public override BumboEvent NextEvent(){
		return new GamblingEvent();
	}
}
