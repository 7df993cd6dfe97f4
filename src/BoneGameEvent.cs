/*
 * An event with an empty Execute whose next event is BoneExitEvent.
 */
using UnityEngine;
using DG.Tweening;
using Controls;

public class BoneGameEvent : BumboEvent {
	public override void Execute()
	{
	}
	
	public override BumboEvent NextEvent()
	{
		return new BoneExitEvent();
	}
}
