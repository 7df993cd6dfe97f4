/*
 * Moves and turns the camera to the stored puzzle pose over 1 s, switching to the offset
 * perspective when not on iOS. It calls End when the move finishes, and the poop event follows.
 */
using UnityEngine;
using DG.Tweening;

public class ResetCameraAtStartEvent : BumboEvent {
	
	public ResetCameraAtStartEvent () : base () {
	}
	public override void Execute () {
		float time = 1.0f;
		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective (CameraView.PerspectiveType.Offset, time);
		}
		Sequence seq_camera_move_forward = DOTween.Sequence ();
		seq_camera_move_forward.Append (app.view.mainCameraView.transform.DOMove (app.model.cameraPuzzlePosition.position, time)).Join (app.view.mainCameraView.transform.DORotate (app.model.cameraPuzzlePosition.rotation.eulerAngles, time)).AppendCallback (()=>{
			End ();
		});
	}
	public override BumboEvent NextEvent () {
		return new PoopAtStartEvent ();
	}
}
