using UnityEngine;
using SimpleJSON;


/// <summary>
/// Carries no behaviour of its own beyond BumboEvent.
/// </summary>
public class GamblingEvent : BumboEvent {

	public GamblingEvent () : base(){
	}
}
