/*
 * Animates a fog view and keeps each sequence it starts in a list, so the next animation can stop
 * the earlier ones first. Appear bounces the view in and then hands off to the idle wobble. Quiver
 * plays a shrunken version of that wobble. Disappear squashes the view and returns it to the
 * "Status Effects" pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using PathologicalGames;

public class FogEffectView : MonoBehaviour {
	public GameObject numberObject;
	private string tweenName;
	private List<Sequence> animation;

	public int x;
	public int y;

	// Use this for initialization
	void Start () {
		this.tweenName = this.name + UnityEngine.Random.Range (0f, 1f) + this.transform.position.x + this.transform.position.y + this.transform.position.z;
	}

	public void KillAnimations() {
		if (this.animation == null) {
			this.animation = new List<Sequence>();
		}
		for(int i = 0; i < this.animation.Count; i++) {
			// Kill(true) completes each sequence before killing it, so its end values are applied
			// instead of being left mid-tween.
			this.animation[i].Kill(true);
		}
	}

	public void Appear(bool _green = false) {
		this.KillAnimations();

		// Start small
		transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 355));
		transform.localScale = new Vector3(1.4f, 0.1f, 1);
		// Resets the child's texture offset to zero, so each appearance starts from the same
		// texture position.
		transform.GetChild(0).GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));

		Sequence tween = DOTween.Sequence();
		tween.Append(transform.DOScale(new Vector3(0.8f, 1.25f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .Append(transform.DOScale(new Vector3(0.93f, 1.075f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .Append(transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InOutQuad))
			 .AppendCallback(() => {
				this.Animate();
			});

		this.animation.Add(tween);
	}

	public void Disappear() {
		this.KillAnimations();
		Sequence tween = DOTween.Sequence();
		tween.Append(transform.DOScale(new Vector3(0.8f, 1.25f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .AppendCallback(() => {
				PoolManager.Pools["Status Effects"].Despawn(transform);
			});
		this.animation.Add(tween);
	}

	public void Animate() {
		this.KillAnimations();
		// Start small
		transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 355));

		// Wiggle!
		Sequence tween1 = DOTween.Sequence();
		// Two loops run side by side: this one bobs and squashes over 4.5 seconds per cycle, while
		// the rotation loop below swings between 355 and 365 degrees over 9 seconds.
		tween1.Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1), 2.5f).SetEase(Ease.InOutQuad))
			.Join(transform.DOMoveY(0f, 2.5f).SetEase(Ease.InOutQuad))
			.Append(transform.DOScale(Vector3.one, 2f).SetEase(Ease.InOutQuad))
			.Join(transform.DOMoveY(0.2f, 2f).SetEase(Ease.InOutQuad))
			.SetLoops(int.MaxValue)
			.SetId(this.tweenName);
		this.animation.Add(tween1);

		Sequence tween2 = DOTween.Sequence();
		tween2.Append(transform.DORotate(new Vector3(0, 0, 365), 4.5f).SetEase(Ease.InOutQuad))
			  .Append(transform.DORotate(new Vector3(0, 0, 355), 4.5f).SetEase(Ease.InOutQuad))
			  .SetLoops(int.MaxValue)
			  .SetId(this.tweenName);
		this.animation.Add(tween2);
	}

	public void Quiver() {
		this.KillAnimations();
		// Start small
		transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 355));

		// Wiggle!
		Sequence tween0 = DOTween.Sequence();
		// First moves the view in 0.15 seconds to a 0.75 base scale, height 0.2 and the 355 degree
		// tilt, so the loops start from a known pose.
		tween0.Append(transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.15f).SetEase(Ease.InOutQuad))
			 .Join(transform.DOMoveY(0.2f, 0.15f).SetEase(Ease.InOutQuad))
			 .Join(transform.DORotate(new Vector3(0, 0, 355), 0.15f).SetEase(Ease.InOutQuad));

		Sequence tween1 = DOTween.Sequence();
		// The squash target is the normal one times 0.75: 1.15 x 0.75 = 0.8625 and 0.87 x 0.75 =
		// 0.6525, so the whole wobble runs at three-quarter size.
		tween1.Append(transform.DOScale(new Vector3(0.8625f, 0.6525f, 1), 2.5f).SetEase(Ease.InOutQuad))
			.Join(transform.DOMoveY(0f, 2.5f).SetEase(Ease.InOutQuad))
			.Append(transform.DOScale(new Vector3(0.75f, 0.75f, 1), 2f).SetEase(Ease.InOutQuad))
			.Join(transform.DOMoveY(0.2f, 2f).SetEase(Ease.InOutQuad))
			.SetLoops(int.MaxValue)
			.SetId(this.tweenName);

		Sequence tween2 = DOTween.Sequence();
		tween2.Append(transform.DORotate(new Vector3(0, 0, 365), 4.5f).SetEase(Ease.InOutQuad))
			  .Append(transform.DORotate(new Vector3(0, 0, 355), 4.5f).SetEase(Ease.InOutQuad))
			  .SetLoops(int.MaxValue)
			  .SetId(this.tweenName);

		Sequence tween3 = DOTween.Sequence();
		// The intro plays first, then the scale and rotation loops start together; only this
		// parent sequence goes into the list, so KillAnimations stops the nested ones through it.
		tween3.Append(tween0).Append(tween1).Join(tween2);
		this.animation.Add(tween3);
	}

	public void UpdateNumber(int _level) {
	}
}
