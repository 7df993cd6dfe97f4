/*
 * Shows the boss sign. Execute hides the HUD, plays boss intro music, and fills the sign with the
 * floor, character type and boss name. It turns the heart light off and swings the sign into view
 * with three 0.4s rotations, then calls End after a 4s hold. The same sequence keeps running after
 * End, dropping the sign and restoring the heart light. NextEvent restores the HUD, rotates the
 * sign away and disables its camera, then returns a MoveIntoRoomEvent.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class ShowBossSignEvent : BumboEvent {
	/// <summary>
	/// Passed unchanged to MoveIntoRoomEvent in NextEvent.
	/// </summary>
	private NavigationArrowView.Direction direction;

	public ShowBossSignEvent(NavigationArrowView.Direction _direction) {
		direction = _direction;
	}

	public override void Execute() {
		app.view.GUICamera.GetComponent<GUISide> ().HideHud ();
		app.view.levelMusicView.PlayBossIntroMusic ();
		app.view.bossSignView.UpdateSign (app.model.characterSheet.currentFloor, app.model.characterSheet.bumboType, app.model.bossName);
		app.view.bossSignView.camera.gameObject.SetActive (true);
		app.view.bossSignView.transform.position = new Vector3 (-3.9f, -1.09f, 0f);
		app.view.bossSignView.transform.rotation = Quaternion.Euler (new Vector3(90f, 0f, 90f));
		app.view.GUICamera.GetComponent<GUISide> ().heartLight.intensity = 0f;

		Sequence signSequence = DOTween.Sequence ();

		// Swing to 41.5, overshoot to -7, settle at 0, for 1.2s in total, so End fires at 5.2s.
		signSequence.Append (app.view.bossSignView.transform.DOLocalRotate (new Vector3 (41.5f, 0f, 0f), 0.4f).SetEase (Ease.InQuad))
			.Append (app.view.bossSignView.transform.DOLocalRotate (new Vector3(-7f, 0f, 0f), 0.4f).SetEase (Ease.OutQuad))
			.Append (app.view.bossSignView.transform.DOLocalRotate (new Vector3(0f, 0f, 0f), 0.4f).SetEase (Ease.InOutQuad))
			.AppendInterval (4f)
			.AppendCallback (() => 
				{ 
					End ();	
				})
			.Append (app.view.bossSignView.transform.DOLocalRotate (new Vector3(-7f, 0f, 0f), 0.4f).SetEase (Ease.InQuad))
			.Join (app.view.bossSignView.transform.DOMoveY (-4f, 0.4f).SetEase (Ease.InQuad)) 
			.Join (app.view.GUICamera.GetComponent<GUISide> ().heartLight.DOIntensity (1f, 0.4f).SetEase (Ease.InQuad)); 
	}

	public override BumboEvent NextEvent() {
		app.view.GUICamera.GetComponent<GUISide> ().ShowHud ();
		if (app.model.iOS == false)
			app.view.mainCamera.offsetPerspective ();

		Sequence signSequence = DOTween.Sequence ();

		// Rotates to -7 then to 90 over 0.8s, and only then disables the sign's camera.
		signSequence.Append (app.view.bossSignView.transform.DOLocalRotate (new Vector3(-7f, 0f, 0f), 0.4f).SetEase (Ease.InOutQuad))
			.Append (app.view.bossSignView.transform.DOLocalRotate (new Vector3(90f, 0f, 0f), 0.4f).SetEase (Ease.InQuad))
			.AppendCallback (() => 
				{ 
					app.view.bossSignView.camera.gameObject.SetActive (false);	
				});

		// The stored direction decides how MoveIntoRoomEvent animates the entry.
		return new MoveIntoRoomEvent (this.direction);
	}
}
