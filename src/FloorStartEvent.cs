/// <summary>
/// Starts a floor by initializing the camera and controller. If the current room is an uncleared
/// enemy, boss or start room, it prepares combat: it pre-starts the room, shows the puzzle, offsets
/// the camera when not on iOS and hides all four navigation arrows. Otherwise it hides the GUI and
/// puzzle and uses the full perspective. For floors above zero, it shows only the chapter
/// decoration matching floors 1–4 (none for higher floors) and chooses a boss. It then unsteadies
/// the camera, ends, and leads to RoomStartEvent(true).
/// </summary>
public class FloorStartEvent : BumboEvent {
	public override void Execute()
	{
		app.view.mainCamera.Init ();
		app.controller.Init();
		
		if ((app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start) && !app.model.mapModel.currentRoom.cleared)
		{
			app.controller.PrestartRoom();
			app.view.puzzle.initializePuzzle(true);
			if (!app.model.iOS) app.view.mainCamera.offsetPerspective();
			app.view.navigation.arrowNorth.SetActive(false);
			app.view.navigation.arrowSouth.SetActive(false);
			app.view.navigation.arrowEast.SetActive(false);
			app.view.navigation.arrowWest.SetActive(false);
		} else
		{
			if (!app.model.iOS) app.controller.HideGUI();
			if (app.view.puzzle.gameObject.activeSelf) app.view.puzzle.PuzzleInactive();
			if (!app.model.iOS) app.view.mainCamera.fullPerspective();
		}
		
		
		if (app.model.characterSheet.currentFloor>0)
			{
				app.view.GUICamera.GetComponent<GUISide>().hudChapterDecor[0].SetActive(app.model.characterSheet.currentFloor==1);
				app.view.GUICamera.GetComponent<GUISide>().hudChapterDecor[1].SetActive(app.model.characterSheet.currentFloor==2);
				app.view.GUICamera.GetComponent<GUISide>().hudChapterDecor[2].SetActive(app.model.characterSheet.currentFloor==3);
				app.view.GUICamera.GetComponent<GUISide>().hudChapterDecor[3].SetActive(app.model.characterSheet.currentFloor==4);
				app.controller.ChooseBoss();
			}
		
		app.view.mainCamera.GetComponent<CameraUnsteady>().SetSteady(false, 0.5f);
		End ();
	}
	public override BumboEvent NextEvent()
	{
		return new RoomStartEvent(true);
	}
}
