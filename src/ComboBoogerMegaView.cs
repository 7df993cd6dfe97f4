/*
 * Animates a wave of boogers. Update scrolls the foreground pieces sideways, wraps them around,
 * and bobs the background wave children. Animate resets the positions and then builds a sequence:
 * it snaps the camera, shakes it, raises the foreground wave, and pops the background pieces up
 * and down in a stagger. After the foreground wave drops back, the sequence deactivates the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ComboBoogerMegaView : BumboElement {

	public GameObject fgWaveObject;
	public GameObject[] fgBoogerObjects, bgBoogerObjects;
	public float offset = 2f;
	public float speed = -1f;
	public float ebb = 0.2f;
	public float ebbSpeed = 1f;
	public float bgWave = 0.1f;
	public float bgWaveSpeed = 2f;

	void Update () {
		// This local hides the ebbSpeed field. It swings within [-ebb, ebb], so with the defaults
		// the scroll speed varies between -1.2 and -0.8 units per second.
		float ebbSpeed = Mathf.Sin (Time.realtimeSinceStartup * this.ebbSpeed) * ebb;
		for (int i = 0; i < fgBoogerObjects.Length; i++) {
			fgBoogerObjects[i].transform.localPosition += new Vector3((speed + ebbSpeed) * Time.deltaTime, 0f, 0f);
			// The check uses world x while the shift uses local x. With offset 2, a piece that
			// passes x = -1 jumps 2 units to the right.
			if (fgBoogerObjects[i].transform.position.x < offset * -0.5f) {
				fgBoogerObjects[i].transform.localPosition += new Vector3(offset, 0f, 0f);
			}
		}
		float bgWave = Mathf.Sin (Time.realtimeSinceStartup * this.bgWaveSpeed) * this.bgWave;
		for (int i = 0; i < bgBoogerObjects.Length; i++) {
			float speed = 1f;
			// Element 1 bobs in opposite phase to the others.
			if (i == 1) {
				speed = -1f;
			}
			GameObject wave = bgBoogerObjects[i].transform.GetChild(0).gameObject;
			// Child 0 sits at y 1.23, plus or minus the wave amount.
			wave.transform.localPosition = new Vector3 (0f, 1.23f, 0f) + new Vector3(0f, bgWave * speed, 0f);
		}
	}

	public Sequence Animate() {

		gameObject.SetActive (true);

		// This is the same pose that the sequence returns the wave to at 2.55 s.
		fgWaveObject.transform.localPosition = new Vector3(0f, -0.07f, -5.54f);
		for (int i = 0; i < bgBoogerObjects.Length; i++) {
			bgBoogerObjects [i].transform.localPosition = new Vector3(bgBoogerObjects[i].transform.localPosition.x, -2f, bgBoogerObjects[i].transform.localPosition.z);
		}


		Sequence myWaveSequence = DOTween.Sequence ();
		myWaveSequence.Append (app.view.mainCameraView.transform.DOMove (app.model.cameraPuzzlePosition.position, 0.15f).SetEase (Ease.InOutQuad))
			.Join (app.view.mainCameraView.transform.DORotate (app.model.cameraPuzzlePosition.rotation.eulerAngles, 0.15f).SetEase (Ease.InOutQuad))
			.AppendCallback(delegate() {
				app.controller.ShakeCamera(1f, 0.5f);
			})
			.Append (fgWaveObject.transform.DOLocalMove (new Vector3 (0, 2.086f, -4.565f), 1.25f).SetEase (Ease.InOutQuad));
		
		// Piece i rises at 1.05 + 0.1i s and sinks at 2.05 - 0.1i s. It is hidden at 2.55 - 0.1i
		// s, so the first piece up is the last one down.
		for (int i = 0; i < bgBoogerObjects.Length; i++) {
			// A fresh local on every pass, so each delegate captures its own object rather than
			// the shared loop index.
			GameObject wave = bgBoogerObjects[i];
			myWaveSequence.InsertCallback(0.9f + ((i * 0.1f) + 0.15f), 
				delegate() {
					wave.SetActive (true);
				})
				.Insert (0.9f + ((i * 0.1f) + 0.15f), bgBoogerObjects [i].transform.DOLocalMove (new Vector3 (bgBoogerObjects [i].transform.localPosition.x, 0f, bgBoogerObjects [i].transform.localPosition.z), 0.35f).SetEase (Ease.OutQuad))
				.Insert (2.20f - ((i * 0.1f) + 0.15f), bgBoogerObjects [i].transform.DOLocalMove (new Vector3 (bgBoogerObjects [i].transform.localPosition.x, -2f, bgBoogerObjects [i].transform.localPosition.z), 0.5f).SetEase (Ease.InQuad))
				.InsertCallback (2.20f - ((i * 0.1f) + 0.15f) + 0.5f,
					delegate() {
						wave.SetActive (false);
				});
		}

		// The wave sinks over 2.55–3.3 s. That makes it the longest tween, so the deactivation
		// callback fires at 3.3 s.
		myWaveSequence.Insert (2.5500002f, fgWaveObject.transform.DOLocalMove (new Vector3 (0, -0.07f, -5.54f), 0.75f).SetEase (Ease.InOutQuad))
		.AppendCallback(delegate() {
				gameObject.SetActive(false);
				});

		return myWaveSequence;
	}
	
}
