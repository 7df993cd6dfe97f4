/*
 * Slams the teeth down onto an open jaw that snaps shut, shakes the camera, bursts dust, then puts
 * the camera back where it was when Animate started, lifts the teeth and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ComboToothMegaView : BumboElement {

	public GameObject teeth, jawObject;
	public ParticleSystem dust, dustPieces;

	public Sequence Animate() {
		
		gameObject.SetActive (true);

		teeth.transform.position = new Vector3 (0f, 2.5f, 2f);
		jawObject.transform.localRotation = Quaternion.Euler (60f, 0f, 0f);

		// The camera pose is captured before any tween runs, so the ending can restore it exactly.
		Vector3 camRot = app.view.mainCameraView.transform.rotation.eulerAngles;
		Vector3 camPos = app.view.mainCameraView.transform.position;

		Sequence throwTeeth = DOTween.Sequence ();
		throwTeeth.Append (app.view.mainCameraView.transform.DOMove (new Vector3(0, 0.44f, -6.1f), 0.5f).SetEase (Ease.InOutQuad))
			.Join (app.view.mainCameraView.transform.DORotate (new Vector3 (-15f, 0f, 0f), 0.5f).SetEase (Ease.InOutQuad))
			.Insert (0.15f, teeth.transform.DOMove (Vector3.zero, 0.35f).SetEase (Ease.InQuad))
			.Insert (0.15f, jawObject.transform.DOLocalRotate (Vector3.zero, 0.35f).SetEase (Ease.InQuad))
			.AppendCallback(delegate() {
				app.controller.ShakeCamera(1f, 0.5f);
			})
			.AppendCallback(delegate() {
				dust.Play ();
			})
			.AppendCallback(delegate() {
				dustPieces.Play ();
			})
			.AppendInterval(0.5f)
			.Append (app.view.mainCameraView.transform.DORotate (camRot, 0.25f).SetEase (Ease.InOutQuad))
			.Join (app.view.mainCameraView.transform.DOMove (camPos, 0.25f).SetEase (Ease.InOutQuad))
			.Join (teeth.transform.DOMove (new Vector3(0f, 2.5f, 0f), 0.5f).SetEase (Ease.InQuad))
			.AppendCallback(delegate() {
				gameObject.SetActive(false);
			})
			;
		
		return throwTeeth;
	}

}
