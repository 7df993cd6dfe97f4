/*
 * Takes the player from the bone game back to map navigation. Execute hides the exit button and
 * runs one DOTween sequence: it hides the first bone game, flies the camera back to the stored
 * navigation pose, reveals the door arrows through ShowNavigation, and only then calls End.
 * NextEvent supplies a NavigationEvent.
 */
using UnityEngine;

using DG.Tweening;

public class BoneExitEvent : BumboEvent {

	public BoneExitEvent () : base() {
	}

	public override void Execute(){
		app.view.boneGameExitButton.gameObject.SetActive(false);
		
		Sequence sequence = DOTween.Sequence();
		
		// Join runs the rotation alongside the 1 s move, so position and orientation arrive
		// together. The arrows appear after a further 0.5 s, 1.5 s in.
		sequence.AppendCallback(delegate(){
			app.view.boneGames[0].HideBoneGame();
		}).Append(app.view.mainCameraView.transform.DOMove(app.model.cameraNavigationPosition.position, 1.0f)).Join(app.view.mainCameraView.transform.DORotate(app.model.cameraNavigationPosition.rotation.eulerAngles, 1.0f)).AppendInterval(0.5f).AppendCallback(delegate(){
			ShowNavigation();
		}).AppendCallback(delegate(){
			End (); 
		});
	}

	public override BumboEvent NextEvent(){
		return new NavigationEvent ();
	}

	public void ShowNavigation(){	
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.N]){
			app.view.navigation.arrowNorth.SetActive(true);
		} else {
			app.view.navigation.arrowNorth.SetActive(false);
		}
		
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.S]){
			app.view.navigation.arrowSouth.SetActive(true);
		} else {
			app.view.navigation.arrowSouth.SetActive(false);
		}
		
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.E]){
			app.view.navigation.arrowEast.SetActive(true);
		} else {
			app.view.navigation.arrowEast.SetActive(false);
		}
		
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.W]){
			app.view.navigation.arrowWest.SetActive(true);
		} else {
			app.view.navigation.arrowWest.SetActive(false);
		}
		
		// Only z changes, to -4.25. The current x and y are read back, so the map slides straight
		// along z over 0.5 s.
		app.view.mapView.transform.DOMove(new Vector3(app.view.mapView.transform.position.x, app.view.mapView.transform.position.y, -4.25f), 0.5f).SetEase(Ease.OutQuad);
	}
	
}
