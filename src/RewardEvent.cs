/*
 * Finishes a room. After the trinket controller's EndRoom, a room that is cleared, or is Start,
 * Coin or BoneGame, just shows navigation arrows and ends. Any other room is marked cleared and
 * runs one DOTween sequence. That sequence flies the camera to a reward bag chosen by the reward
 * size and bursts it. It then clears effects and enemies, returns the camera, opens the doors and
 * calls End as its last step. NextEvent moves toward the room's exitDirection.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class RewardEvent : BumboEvent {

	public RewardEvent() {
	}

	public override void Execute() {
		app.controller.trinketController.EndRoom ();

		if (app.model.mapModel.currentRoom.cleared || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start || 
			app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Coin || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.BoneGame) {

			ShowNavigation ();
			End ();
		} else {
			// True only when hit points have a half left over, e.g. 2.5 % 1 == 0.5, while 3 gives
			// false.
			app.model.endWithHalfHeart = (double)app.model.characterSheet.hitPoints % 1 == 0.5;
			// Halves every scaled duration: the 3f camera move takes 1.5s and the 0.75f return
			// takes 0.375s.
			float scalar = 0.5f;

			// Set before the animation, so a later RewardEvent for this room takes the navigation
			// branch.
			app.model.mapModel.currentRoom.cleared = true;

			if (app.model.iOS == false)
				app.view.mainCamera.transitionToPerspective (CameraView.PerspectiveType.Full, 1f*scalar);

			if (app.view.puzzle.isActiveAndEnabled)
				app.view.puzzle.Hide ();
			app.controller.HideGUI ();

			int reward_amount = app.controller.CalculateReward ();
			// Bag thresholds: 0 to 2 gives bag 0, 3 or 4 gives bag 1, 5 or more gives bag 2; a
			// reward of 4 picks index 1.
			int bag_index = 0;
			if (reward_amount >= 5) {
				bag_index = 2;
			} else if (reward_amount > 2) {
				bag_index = 1;
			}
			app.view.rewardBags [bag_index].SetActive (true);
			// The spotlight is reached through the parent of bag 0, so all bags share it.
			app.view.rewardBags [0].transform.parent.GetComponent<RewardsView> ().rewardSpotlight.gameObject.SetActive (true);
			Sequence rewardsSequence = DOTween.Sequence ();
			// Spawned where the camera is headed and kept inactive until Explode.
			BoomView boom = PoolManager.Pools ["Status Effects"].Spawn ("Boom", new Vector3 (0f, 1.5f, -4.7f), Quaternion.Euler(new Vector3(-90f, 0f, 0f))).GetComponent<BoomView> ();
			boom.gameObject.SetActive (false);

			// Timeline: 1.5s camera move with a 0.5s spotlight ramp to 1.4, then the bag bursts.
			// After 0.25s come the explosion, pop sound and room clear, then a 0.375s return with
			// the light fading. The laugh follows 0.5s later, the doors open, and End comes 1s
			// after that.
			rewardsSequence.Append (app.view.mainCameraView.transform.DOMove (new Vector3 (0f, 1.5f, -4.7f), 3f*scalar, false))
				.Join (app.view.rewardBags [0].transform.parent.GetComponent<RewardsView> ().rewardSpotlight.DOIntensity (1.4f, 1f*scalar))
				.Join (app.view.mainCameraView.transform.DORotate (new Vector3 (20f, 0f, 0f), 3f*scalar))
				.AppendCallback (() => 
					{ 
						app.view.rewardBags[bag_index].GetComponent<Animator>().SetTrigger("Burst");	
					})
				.AppendInterval(0.25f)
				.AppendCallback (() => {boom.Explode(reward_amount, false);})
				.AppendCallback (() => 
					{ 
						app.view.soundsView.BagPop ();	
					})
				.AppendCallback(()=> 
					{ 
						ClearRoom();
					})
				.Append(app.view.mainCameraView.transform.DOMove(app.model.cameraNavigationPosition.position, 0.75f*scalar, false))
				.Join (app.view.mainCameraView.transform.DORotate (app.model.cameraNavigationPosition.rotation.eulerAngles, 0.75f*scalar))
				.Join (app.view.rewardBags [0].transform.parent.GetComponent<RewardsView> ().rewardSpotlight.DOIntensity (0f, 0.75f*scalar))
				.AppendCallback(() => 
					{ 
						app.view.rewardBags [0].transform.parent.GetComponent<RewardsView> ().rewardSpotlight.gameObject.SetActive(true);	
					})
				.AppendInterval(1f*scalar)
				.AppendCallback(() => 
					{ 
						app.view.soundsView.BumboLaugh(bag_index);	
					})
				.AppendCallback(() => 
					{ 
						OpenDoors();	
					})
				.AppendInterval(2f*scalar)
				.AppendCallback(() => 
					{ 
						End();	
					});
		}
	}

	private void OpenDoors() {
		app.controller.boxController.OpenDoors ();
		app.view.soundsView.DoorOpen ();
	}

	public void ClearRoom() {
		// Each effect gets TimeToDie and its slot becomes an EmptyBFEffect, so the list length
		// stays the same.
		for( short i = 0; i < app.model.aiModel.battlefieldEffects.Count; i++ ){
			app.model.aiModel.battlefieldEffects[i].TimeToDie();
			app.model.aiModel.battlefieldEffects[i] = new EmptyBFEffect();
		}
		// Enemies are walked from the last index to the first.
		for (int i = app.model.enemies.Count - 1; i >= 0; i--) {
			app.model.enemies [i].timeToDie ();
		}
	}

	public override BumboEvent NextEvent() {
		// The next room is taken from the current room's exitDirection.
		return new MoveToRoomEvent (app.model.mapModel.currentRoom.exitDirection);
	}

	public void ShowNavigation() {
		// Each compass arrow is shown exactly when the current room has a door on that side.
		if (app.model.mapModel.currentRoom.doors [MapRoom.Direction.N]) {
			app.view.navigation.arrowNorth.SetActive (true);
		} else {
			app.view.navigation.arrowNorth.SetActive (false);
		}

		if (app.model.mapModel.currentRoom.doors [MapRoom.Direction.S]) {
			app.view.navigation.arrowSouth.SetActive (true);
		} else {
			app.view.navigation.arrowSouth.SetActive (false);
		}

		if (app.model.mapModel.currentRoom.doors [MapRoom.Direction.E]) {
			app.view.navigation.arrowEast.SetActive (true);
		} else {
			app.view.navigation.arrowEast.SetActive (false);
		}

		if (app.model.mapModel.currentRoom.doors [MapRoom.Direction.W]) {
			app.view.navigation.arrowWest.SetActive (true);
		} else {
			app.view.navigation.arrowWest.SetActive (false);
		}

		app.view.mapLightView.AlterState (true, 0.5f);
		// Slides the map to z -4.15 over 0.5s while keeping its x and y.
		app.view.mapView.transform.DOMove (new Vector3 (app.view.mapView.transform.position.x, app.view.mapView.transform.position.y, -4.15f), 0.5f).SetEase (Ease.OutQuad);
	}
}
