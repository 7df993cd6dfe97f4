/*
 * Holds the treasure and shop room events. TreasureStartEvent makes the treasure clickable without
 * calling End. TreasureChosenEvent opens the doors, removes pickups, marks the room cleared and
 * tweens the camera to the navigation view before ending. It then moves toward the room's
 * exitDirection. ShopStartEvent switches to TreasureChosenEvent after half a second for an already
 * cleared room.
 */
using UnityEngine;
using DG.Tweening;

public class TreasureStartEvent : BumboEvent {
	public override void Execute()
	{
		app.view.boxes.treasureRoom.GetComponent<TreasureRoom>().SetClickable(true);
	}
	public override BumboEvent NextEvent()
	{
		return new TreasureChosenEvent();
	}
}
public class TreasureChosenEvent : BumboEvent {
	public override void Execute()
	{
		app.controller.boxController.OpenDoors();
		
		app.view.soundsView.DoorOpen();
		app.controller.RemovePickups();
		// FloorStartEvent and ShopStartEvent both read this flag.
		app.model.mapModel.currentRoom.cleared = true;
		var anim = DOTween.Sequence()
							.Append(app.view.mainCameraView.transform.DOMove(app.model.cameraNavigationPosition.position,1f))
							.Join(app.view.mainCameraView.transform.DORotate(app.model.cameraNavigationPosition.rotation.eulerAngles,1f))
							.AppendCallback(()=>{End();});
	
		
		
	}
	public override BumboEvent NextEvent()
	{
		return new MoveToRoomEvent(app.model.mapModel.currentRoom.exitDirection);
		
	}
	
	/// <summary>
	/// Shows an arrow only for each direction that has a door, then slides the map view to z -4.25.
	/// </summary>
	public void ShowNavigation()
	{
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.N]) app.view.navigation.arrowNorth.SetActive(true);
		else app.view.navigation.arrowNorth.SetActive(false);
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.S]) app.view.navigation.arrowSouth.SetActive(true);
		else app.view.navigation.arrowSouth.SetActive(false);
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.E]) app.view.navigation.arrowEast.SetActive(true);
		else app.view.navigation.arrowEast.SetActive(false);
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.W]) app.view.navigation.arrowWest.SetActive(true);
		else app.view.navigation.arrowWest.SetActive(false);
		
		
		
		app.view.mapView.transform.DOMove(new Vector3(app.view.mapView.transform.position.x,app.view.mapView.transform.position.y,-4.25f),0.5f).SetEase(Ease.OutQuad);
	}
}
public class ShopStartEvent : BumboEvent {
	public override void Execute()
	{
		// Only a cleared room schedules the switch; for an uncleared one Execute does nothing.
		if (app.model.mapModel.currentRoom.cleared)
		{
			var anim = DOTween.Sequence()
					.AppendInterval(0.5f)
					.AppendCallback(()=>{app.controller.eventsController.SetEvent(new TreasureChosenEvent());});
		}
	}
	public override BumboEvent NextEvent()
	{
		return new TreasureChosenEvent();
	}
}
