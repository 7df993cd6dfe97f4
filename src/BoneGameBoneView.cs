/*
 * Animates one pickable bone of the bone game. Drop puts it one unit above its rest position and
 * bounces it down after a random delay of up to 0.5 s. Update then sways its yaw with a sine wave
 * of random phase, speed and amplitude. A click sends the bone's object to the bone game
 * controller, and Hide lifts the bone two units and then turns off the first bone game view.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class BoneGameBoneView : BumboElement
{
	public Vector3 initialPosition;

	public int boneIndex;

	private float yRotation;

	private float initialTime;

	private float moveAmount = 1f;

	private float rotateSpeed = 1f;

	private void Update()
	{
		base.transform.rotation = Quaternion.Euler(new Vector3(0f, this.yRotation + Mathf.Sin((this.initialTime + Time.timeSinceLevelLoad) * this.rotateSpeed) * this.moveAmount, 0f));
	}

	private void OnMouseDown()
	{
		app.controller.boneGameController.OnNotification("bonegame.select", base.gameObject, new object[0]);
	}

	public void Hide()
	{
		TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveY(base.transform, this.initialPosition.y + 2f, 0.2f, false), Ease.InQuad), UnityEngine.Random.Range(0f, 0.15f)), () => {
			this.app.view.boneGames[0].TurnOffBoneGame();
			return;
		});
	}

	public void Drop()
	{
		this.yRotation = UnityEngine.Random.Range(0, 360);
		this.rotateSpeed = UnityEngine.Random.Range(0.5f, 3.5f);
		// A negative start offset shifts each bone's sine phase, so the bones do not sway in step.
		this.initialTime = 0f - UnityEngine.Random.Range(0f, 3.5f);
		this.moveAmount = UnityEngine.Random.Range(1f, 15f);
		base.transform.localPosition = this.initialPosition + new Vector3(0f, 1f, 0f);
		TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalMoveY(base.transform, this.initialPosition.y, 1.25f, false), Ease.OutBounce), UnityEngine.Random.Range(0f, 0.5f));
	}
}
