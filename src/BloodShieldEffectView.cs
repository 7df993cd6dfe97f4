/*
 * Animates a shield view. It pops in with a squash-and-stretch, then wobbles and bobs in endless
 * loops. On removal it plays a sound, squashes once and returns itself to the "Status Effects"
 * pool.
 */
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using System.Linq;

public class BloodShieldEffectView : BumboElement {
	private string tweenName;

	// Use this for initialization
	void Start () {
		// Builds a per-instance tween id from the name, a random number and the position, so that
		// killing by this id stops only this view's tagged tweens.
		this.tweenName = this.name + UnityEngine.Random.Range (0f, 1f) + this.transform.position.x + this.transform.position.y + this.transform.position.z;
	}

	public void Appear(bool _green = false) {
		DG.Tweening.DOTween.Kill(this.tweenName);

		// Start small
		transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 355));
		transform.localScale = new Vector3(1.4f, 0.1f, 1);

		Sequence tween = DOTween.Sequence();
		// Each step overshoots less than the one before (Y scale 1.25, 0.87, 1.075, then 1), so
		// the view settles on unit scale before the idle loop starts.
		tween.Append(transform.DOScale(new Vector3(0.8f, 1.25f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .Append(transform.DOScale(new Vector3(0.93f, 1.075f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .Append(transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InOutQuad))
			 .AppendCallback(() => {
				this.Animate();
			});
	}

	public void Disappear() {
		app.view.soundsView.Pop();
		DG.Tweening.DOTween.Kill(this.tweenName);

		Sequence tween = DOTween.Sequence();
		tween.Append(transform.DOScale(new Vector3(0.8f, 1.25f, 1), 0.2f).SetEase(Ease.InOutQuad))
			 .AppendCallback(() => {
				PoolManager.Pools["Status Effects"].Despawn(transform);
		});
	}

	public void Animate() {
		DG.Tweening.DOTween.Kill(this.tweenName);

		// Start small
		transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 355));

		// Wiggle!
		Sequence tween1 = DOTween.Sequence();
		// Scale and height change together: the view squashes to 0.87 while it sinks to world y 0,
		// then returns to unit scale at y 0.2, and this repeats with no practical end.
		tween1.Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1), 2.5f).SetEase(Ease.InOutQuad))
			.Join(transform.DOMoveY(0f, 2.5f).SetEase(Ease.InOutQuad))
			.Append(transform.DOScale(Vector3.one, 2f).SetEase(Ease.InOutQuad))
			.Join(transform.DOMoveY(0.2f, 2f).SetEase(Ease.InOutQuad))
			.SetLoops(int.MaxValue)
			.SetId(this.tweenName);

		Sequence tween2 = DOTween.Sequence();
		tween2.Append(transform.DORotate(new Vector3(0, 0, 365), 4.5f).SetEase(Ease.InOutQuad))
			 .Append(transform.DORotate(new Vector3(0, 0, 355), 4.5f).SetEase(Ease.InOutQuad))
			 .SetLoops(int.MaxValue)
			 .SetId(this.tweenName);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
