/*
 * Moves the camera into a newly entered room, then sets the room up for play or for viewing.
 * Execute despawns enemies first. A boss room snaps the camera to the navigation pose. Any other
 * room is placed by the arrow direction and tweened into that pose. Every path reaches ResetRoom,
 * which either starts a puzzle for an uncleared combat room or switches to a room-specific camera
 * view. End is called as soon as the tweens are queued, so ResetRoom usually runs later from a
 * tween callback.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class MoveIntoRoomEvent : BumboEvent {

	/// <summary>
	/// Arrow direction used to enter the room; it chooses the entry animation and, for side
	/// entries, the sign of the overshoot and roll.
	/// </summary>
	private NavigationArrowView.Direction direction;

	public MoveIntoRoomEvent(NavigationArrowView.Direction _direction) {
		this.direction = _direction;
	}

	public override void Execute() {
		// Despawning happens before the branch, so boss rooms also lose their previous enemies.
		app.controller.DespawnEnemies ();
		if(app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss) {
			BossRoom();
		} else {
			// Left and any unlisted direction fall into the default label with WrapAround; Right
			// also wraps, and the two differ only in the offset signs inside WrapAround.
			switch (this.direction) {
				case (NavigationArrowView.Direction.Left):
				default:
					WrapAround ();
					break;
				case (NavigationArrowView.Direction.Right):
					WrapAround ();
					break;
				case (NavigationArrowView.Direction.Up):
					HopInFront ();
					break;
				case (NavigationArrowView.Direction.Down):
					HopInBack ();
					break;
			}
		}

		// Reached right after the tweens are queued, so the ResetRoom callbacks fire after End has
		// returned.
		End ();
	} 

	/// <summary>
	/// Uncleared EnemyEncounter, Boss or Start rooms get a new puzzle; all other cases hide the
	/// puzzle and, off iOS, the GUI and switch to full perspective. The code then checks Treasure,
	/// Shop and BoneGame separately.
	/// </summary>
	public void ResetRoom() {
		app.view.soundsView.DoorClose ();
		if((app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || 
			app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss ||
			app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start) &&
			!app.model.mapModel.currentRoom.cleared) {
			app.view.puzzle.initializePuzzle (false);
		} else {
			if(app.model.iOS == false)
				app.controller.HideGUI ();
			if (app.view.puzzle.gameObject.activeSelf)
				app.view.puzzle.PuzzleInactive ();

			if(app.model.iOS == false)
				app.view.mainCamera.fullPerspective ();
		}

		// These camera poses are absolute world coordinates, not offsets from
		// cameraNavigationPosition; shop and bone game wait 0.5s before their 1s glide.
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure && !app.model.mapModel.currentRoom.cleared) {
			Sequence treasureSequence = DOTween.Sequence ();
			treasureSequence.Append (app.view.mainCameraView.transform.DOMove (new Vector3(0f, 1f, -4.29f), 1f).SetEase(Ease.InOutQuad))
				.Join (app.view.mainCameraView.transform.DORotate (new Vector3 (8.2f, 1.33f, 0f), 1f).SetEase(Ease.InOutQuad));
		} else if(app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Shop && !app.model.mapModel.currentRoom.cleared) {
			Sequence shopSequence = DOTween.Sequence ();
			shopSequence.AppendInterval(0.5f).Append (app.view.mainCameraView.transform.DOMove (new Vector3(0.12f, 1f, -4.5f), 1f).SetEase(Ease.InOutQuad))
				.Join (app.view.mainCameraView.transform.DORotate (new Vector3 (-4.53f, 0f, 0f), 1f).SetEase(Ease.InOutQuad));
		} else if(app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.BoneGame && !app.model.mapModel.currentRoom.cleared) {
			Sequence bonegameSequence = DOTween.Sequence ();
			bonegameSequence.AppendInterval(0.5f).Append (app.view.mainCameraView.transform.DOMove (new Vector3(0f, 1.6f, -5.6f), 1f).SetEase(Ease.InOutQuad))
				.Join (app.view.mainCameraView.transform.DORotate (new Vector3 (24.68f, 0f, 0f), 1f).SetEase(Ease.InOutQuad));	
		}
	}

	public void BossRoom() {
		app.view.levelMusicView.PlayBossMusic ();
		app.view.mainCameraView.transform.position = app.model.cameraNavigationPosition.position;
		// The rotation is rebuilt from the navigation pose's euler angles rather than copied as a
		// quaternion.
		app.view.mainCameraView.transform.rotation = Quaternion.Euler (app.model.cameraNavigationPosition.rotation.eulerAngles);
		this.ResetRoom ();
	}

	public void WrapAround() {
		// Mirrors the camera x across zero (x 2 becomes -2) and keeps y and z; x is read from
		// mainCamera and written to mainCameraView.
		app.view.mainCameraView.transform.position = new Vector3 (app.view.mainCamera.transform.position.x*-1f, app.view.mainCamera.transform.position.y, app.view.mainCamera.transform.position.z);

		if (app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Treasure) {
			Sequence rotateSequence = DOTween.Sequence ();
			// Overshoots the navigation pose by 0.333 in x (negative for Left) with a 3 degree
			// roll (positive for Left) over 0.35s, then settles onto the exact pose in 0.15s
			// before ResetRoom.
			rotateSequence.Append(app.view.mainCameraView.transform.DOMove (app.model.cameraNavigationPosition.position + new Vector3 (this.direction == NavigationArrowView.Direction.Left ? -0.333f : 0.333f, 0f, 0f), 0.35f).SetEase (Ease.OutQuad))
				.Join(app.view.mainCameraView.transform.DORotate (app.model.cameraNavigationPosition.rotation.eulerAngles + new Vector3 (0f, 0f, (this.direction == NavigationArrowView.Direction.Left ? 3f : -3f)), 0.35f).SetEase (Ease.OutQuad))
				.Append (app.view.mainCameraView.transform.DOMove (app.model.cameraNavigationPosition.position, 0.15f).SetEase (Ease.InOutQuad))
					.Join (app.view.mainCameraView.transform.DORotate (app.model.cameraNavigationPosition.rotation.eulerAngles, 0.15f).SetEase (Ease.InOutQuad))
					.AppendCallback (() => 
						{ 
							this.ResetRoom ();	
						});
		} else {
			// Treasure rooms skip the settle tween and leave the camera at the mirrored position.
			this.ResetRoom();
		}
	}

	public void HopInFront() {
		// Starts 4.5 above and 4 toward negative z; only Y and Z are tweened, so x keeps the
		// navigation x.
		app.view.mainCameraView.transform.position = app.model.cameraNavigationPosition.position + new Vector3 (0f, 4.5f, -4f);

		if (app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Treasure) {
			Sequence hopSequence = DOTween.Sequence ();
			// Join on an empty sequence starts both tweens at time 0, so they run together for
			// 0.5s; at 0.05s the room light fades to Default over 0.1s.
			hopSequence.Join(app.view.mainCameraView.transform.DOMoveZ(app.model.cameraNavigationPosition.position.z, 0.5f).SetEase(Ease.InOutQuad))
				.Join(app.view.mainCameraView.transform.DOMoveY(app.model.cameraNavigationPosition.position.y, 0.5f).SetEase(Ease.InOutQuad))
				.InsertCallback(0.05f, () => 
					{ 
						app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, 0.1f, true);	
					})
				.AppendCallback(() => 
					{ 
						this.ResetRoom();	
					});
		} else {
			this.ResetRoom();
		}
	}

	public void HopInBack() {
		// Same hop as HopInFront, but it starts 6 units toward positive z.
		app.view.mainCameraView.transform.position = app.model.cameraNavigationPosition.position + new Vector3 (0f, 4.5f, 6f);

		if (app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Treasure) {
			Sequence hopSequence = DOTween.Sequence ();
			hopSequence.Join(app.view.mainCameraView.transform.DOMoveZ(app.model.cameraNavigationPosition.position.z, 0.5f).SetEase(Ease.InOutQuad))
				.Join(app.view.mainCameraView.transform.DOMoveY(app.model.cameraNavigationPosition.position.y, 0.5f).SetEase(Ease.InOutQuad))
				.InsertCallback(0.05f, () => 
					{ 
						app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, 0.1f, true);	
					})
				.AppendCallback(() => 
					{ 
						this.ResetRoom();	
					});
		} else {
			this.ResetRoom();
		}
	}

	public override BumboEvent NextEvent() {
		// Always hands off to RoomStartEvent with false, whatever branch ran.
		return new RoomStartEvent (false);
	}
}
