/*
 * Plays a skull-and-bones burst and hands back its DOTween sequence to the caller. Animate first
 * stores the starting transforms through Init, restores them through ResetObjects, hides the bones
 * and starts the fog. It then builds one timeline: the camera moves, the skull drops and squashes,
 * the bones appear, and they fly to boneEndPositions. While the bones are shown, Update spins them
 * using the random rates that SetActiveBones rolls. The sequence tweens boneRotationScale, which
 * scales that spin, and its last step hides this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ComboBoneMegaView : BumboElement {

	public GameObject skullObject, jawObject;

	private bool rotateBones;
	public GameObject[] bones;
	/// <summary>
	/// Indexed by bone number in Animate, so it needs at least as many entries as bones has.
	/// </summary>
	public Vector3[] boneEndPositions = new Vector3[] {
		new Vector3 ( -0.262f, -0.141f, 0.924f),
		new Vector3 ( 0.355f, -0.255f, 1.091f),
		new Vector3 ( -0.024f, -0.687f, 1.129f)
	};
	/// <summary>
	/// Spin rate of each bone in degrees per second on each axis, each component in [-36, 36].
	/// SetActiveBones rolls new rates on every call.
	/// </summary>
	private Vector3[] boneRotation;
	/// <summary>
	/// Multiplier on the spin rates. Animate sets it to 0 and tweens it up to 1.25 once the bones
	/// fly out.
	/// </summary>
	private float boneRotationScale;

	public bool haveInit = false;
	private Vector3 skullObjectOrigPos, skullObjectOrigRot, jawObjectOrigPos, jawObjectOrigRot;
	private Vector3[] bonesOrigPos, bonesOrigRot;
	public ParticleSystem fog;
	public ParticleSystem breath;
	public Color fogColorStart, fogColorEnd;

	public void Init () {
		// Runs only once, so the stored poses are always the very first ones. Later calls to
		// Animate therefore rewind to that pose and not to wherever the objects were left.
		if (!haveInit) {
			skullObjectOrigPos = skullObject.transform.localPosition;
			skullObjectOrigRot = skullObject.transform.localRotation.eulerAngles;
			jawObjectOrigPos = jawObject.transform.localPosition;
			jawObjectOrigRot = jawObject.transform.localRotation.eulerAngles;
			bonesOrigPos = new Vector3[bones.Length];
			bonesOrigRot = new Vector3[bones.Length];
			for (int i = 0; i < bones.Length; i++) {
				bonesOrigPos [i] = bones[i].transform.localPosition;
				bonesOrigRot [i] = bones[i].transform.localRotation.eulerAngles;
			}
			haveInit = true;
		}
	}

	/// <summary>
	/// Needs Init to have run first, because the stored pose arrays are only created there.
	/// </summary>
	public void ResetObjects() {
		skullObject.transform.localPosition = skullObjectOrigPos;
		jawObject.transform.localPosition = jawObjectOrigPos;
		skullObject.transform.localRotation = Quaternion.Euler (skullObjectOrigRot);
		jawObject.transform.localRotation = Quaternion.Euler (jawObjectOrigRot);
		for (int i = 0; i < bones.Length; i++) {
			bones[i].transform.localPosition = bonesOrigPos [i];
			bones[i].transform.localRotation = Quaternion.Euler (bonesOrigRot [i]);
		}
		fog.Stop ();
	}

	void Update() {
		if (rotateBones) {
			for (int i = 0; i < bones.Length; i++) {
				// Adds to the current Euler angles each frame. For example, a 20°/s rate with
				// scale 1.25 and deltaTime 0.02 adds 0.5°. It turns child 0 so the bone's own
				// transform stays free for the position tweens.
				bones [i].transform.GetChild (0).localRotation = Quaternion.Euler (bones [i].transform.GetChild (0).localRotation.eulerAngles + boneRotation [i] * Time.deltaTime * boneRotationScale);
			}
		}
	}

	public Sequence Animate() {
		Init ();
		ResetObjects ();

		gameObject.SetActive (true);

		rotateBones = false;

		boneRotationScale = 0f;

		SetActiveBones (false);

		fog.startColor = fogColorStart;
		fog.Play ();

		Sequence showBones = DOTween.Sequence ();
		// Timeline: the camera snaps into place over 0–0.15 s and tilts over 0.15–0.65 s. After a
		// pause the skull lands over 1.4–3.4 s. The fog colour tween has zero duration, so the
		// colour switches at once at 0.15 s.
		showBones.Append (app.view.mainCameraView.transform.DOMove (app.model.cameraPuzzlePosition.position, 0.15f).SetEase (Ease.InOutQuad))
			.Join (app.view.mainCameraView.transform.DORotate (app.model.cameraPuzzlePosition.rotation.eulerAngles, 0.15f).SetEase (Ease.InOutQuad))
			.Append (app.view.mainCameraView.transform.DORotate (new Vector3(-45,0,0), 0.5f).SetEase (Ease.InOutQuad))
			.Join (DOTween.To (() => fog.startSpeed, x => fog.startSpeed = x, 0.2f, 0.5f))
			.Join (DOTween.To (() => fog.startColor, x => fog.startColor = x, fogColorEnd, 0f))
			.AppendInterval(0.75f) // ekstra interval før skulle lande
			.Append (skullObject.transform.DOLocalMove (Vector3.zero, 2f).SetEase (Ease.OutQuad)) // skulle lander
		.Insert (3.65f, skullObject.transform.DOLocalRotate (new Vector3(33.3f,0,0), 0.375f).SetEase (Ease.InOutQuad)) // skulle bøjer
			.Insert (3.4625f, skullObject.transform.DOScale (new Vector3(1.25f, 0.8f, 1.0f), 0.375f).SetEase (Ease.InOutQuad))
			.AppendCallback(delegate() { // spawn knogler
				// This callback fires at 4.025 s, the end of the skull tilt that was inserted at
				// 3.65 for 0.375 s, which is the latest tween so far.
				SetActiveBones (true);
			}) 
			.Append (skullObject.transform.DOLocalRotate (new Vector3(-13.3f,0,0), 0.5f).SetEase (Ease.InOutQuad)) // skulle tilbage overskydende
			.Join (jawObject.transform.DOLocalRotate (new Vector3(-56.7f,0,0), 0.5f).SetEase (Ease.InOutQuad)) // skulle tilbage overskydende
			.Join (jawObject.transform.DOLocalMove (new Vector3(0,-0.25f,-0.45f), 0.5f).SetEase (Ease.InOutQuad)) // skulle tilbage overskydende
			.Join (skullObject.transform.DOScale (new Vector3(0.8f, 1.25f, 1.0f), 0.5f).SetEase (Ease.InOutQuad))
			;

		// Joined to the recoil step, so every bone drops in Y during 4.025–4.525 s.
		for (int i = 0; i < bones.Length; i++) {
			showBones.Join (bones[i].transform.DOLocalMoveY (-0.66f, 0.5f).SetEase (Ease.InOutQuad));
		}

		showBones.Append (skullObject.transform.DOScale (Vector3.one, 1f).SetEase (Ease.InOutQuad)); // skulle tilbage overskydende

		// Staggered by 0.125 s per bone: bone 0 starts at 4.4 s, bone 1 at 4.525 s and bone 2 at
		// 4.65 s. Each bone also tweens the shared spin scale toward 1.25.
		for (int i = 0; i < bones.Length; i++) {
			showBones
				.Insert(4.25f + i * 0.125f + 0.15f, bones[i].transform.DOLocalMove (boneEndPositions[i], 1.25f).SetEase (Ease.InQuad)) // sæt bullets på plads
				.Insert(4.25f + i * 0.125f + 0.15f, DOTween.To(()=> boneRotationScale, x=> boneRotationScale = x, 1.25f, 1.25f).SetEase (Ease.InQuad)) // rotér bullets
				;
		}
		// Breath starts at 4.4 s, together with the first bone's flight.
		showBones
			.InsertCallback(4.4f, delegate() { // knoder laver lydlig
				breath.Play ();
			})
			.Insert(1.15f, fog.transform.DOLocalMove(new Vector3(0,0,-0.2f), 2f).SetEase (Ease.OutQuad))
			;

		// These camera moves are placed at absolute times: a slow pull-back from 0.15 s, a return
		// at 4.15 s and a final rotation from 5.6 s.
		showBones
			.Insert (0.15f, app.view.mainCameraView.transform.DOLocalMove (new Vector3(0, 3.35f, -5.25f), 3.75f).SetEase (Ease.InOutQuad)) 
			.Insert (5.6f, app.view.mainCameraView.transform.DORotate (app.model.cameraPuzzlePosition.rotation.eulerAngles, 0.5f).SetEase (Ease.InOutQuad))
			.Insert (4.15f, app.view.mainCameraView.transform.DOLocalMove (app.model.cameraPuzzlePosition.position, 0.25f).SetEase (Ease.InOutQuad))
			.AppendCallback(delegate() {
				gameObject.SetActive(false);
			})
			;
		
		return showBones;
	}

	public void SetActiveBones(bool _active) {
		// Fresh random rates on every call, and the same flag also turns the spinning in Update on
		// or off.
		boneRotation = new Vector3[bones.Length];
		for (int i = 0; i < bones.Length; i++) {
			bones [i].SetActive (_active);
			boneRotation [i] = new Vector3 (UnityEngine.Random.Range (-36f, 36f), UnityEngine.Random.Range (-36f, 36f), UnityEngine.Random.Range (-36f, 36f));
		}
		rotateBones = _active;
	}
}
