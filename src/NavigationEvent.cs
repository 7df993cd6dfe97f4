/*
 * Makes the main camera unsteady with a value of 3, opens the room's doors and plays the door-open
 * sound.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class NavigationEvent : BumboEvent {
	public NavigationEvent() {}

	public override void Execute() {
		app.view.mainCamera.gameObject.GetComponent<CameraUnsteady> ().SetSteady (false, 3f);
		app.controller.boxController.OpenDoors ();
		app.view.soundsView.DoorOpen ();
	}
}
