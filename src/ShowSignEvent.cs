/*
 * Hides the GUI and puzzle, moves the camera, then after a 1.5-second delay dollies back and ends,
 * handing over to column selection.
 */
using UnityEngine;
using DG.Tweening;

public class ShowSignEvent : BumboEvent {
	public override void Execute() {
		GameObject.Find("Global").SendMessage("lowAngle");
		app.controller.HideGUI();
		app.view.puzzle.Hide();
		// On iOS only the perspective transition is skipped.
		if (!app.model.iOS)
		{
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.33f);
		}
		Sequence triggerEvent = DOTween.Sequence();
		triggerEvent.AppendInterval(1.5f).AppendCallback(() => {
			GameObject.Find("Global").SendMessage("dollyBack");
		}).AppendCallback(() => {
			End();
		});
	}

	public override BumboEvent NextEvent() {
		return new SelectColumnEvent();
	}
}
