/*
 * Animates the shop clerk by switching six sprite objects, of which ChangeSprite leaves exactly
 * one active, alongside squash-and-stretch scale tweens. Idle, Wave and TipHat each end the
 * sequence held in animation with Kill(true) and store a new one, so one clip drives the transform
 * at a time. Start begins with Idle, and TipHat hands back to Idle when it finishes.
 */
using UnityEngine;
using DG.Tweening;

public class ShopClerkView : MonoBehaviour {

	public enum SpriteType {
		Idle1,
		Idle2,
		Hat1,
		Hat2,
		Wave1,
		Wave2
	}
	
	public GameObject idle1Object;
	public GameObject idle2Object;
	public GameObject hat1Object;
	public GameObject hat2Object;
	public GameObject wave1Object;
	public GameObject wave2Object;
	
	private Sequence animation;
	private Vector3 position;

	private void Start(){
		Idle ();
	}

	
	/// <summary>
	/// The strange guy at the shop does a small walking motion.
	/// </summary>
	public void Idle(){		
		// One loop lasts 3.3 s: a 0.95 s squash on Idle2, then a return to unit scale and a
		// smaller squash and return on Idle1. int.MaxValue loops keep it repeating.
		animation.Kill(true);
		
		animation = DOTween.Sequence();
		animation.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Idle2);
			}).Append(transform.DOScale(new Vector3(1.1f, 0.91f, 1.1f), 0.95f).SetEase(Ease.InOutQuad))
		.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Idle1);
		}).Append(transform.DOScale(new Vector3(1, 1,  1), 0.75f).SetEase(Ease.InOutQuad)
		).Append(transform.DOScale(new Vector3(1.025f, 0.98f, 1.025f), 0.85f).SetEase(Ease.InOutQuad)
		).Append(transform.DOScale(new Vector3(1, 1, 1), 0.75f).SetEase(Ease.InOutQuad)
		).SetLoops (int.MaxValue);
	}
	
	/// <summary>
	/// The strange guy waves his hand as if to say hi to the BOI.
	/// </summary>
	public void Wave(){
		animation.Kill(true);
		
		// A 0.15 s return to unit scale on Idle1 comes first, so the wave starts from rest
		// whatever pose the previous clip left.
		Sequence idleSequence = DOTween.Sequence();
		idleSequence.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Idle1);
		}).Append(transform.DOScale(new Vector3(1, 1,  1), 0.15f).SetEase(Ease.InOutQuad));
		
		// Each wave loop lasts 0.85 s and alternates Wave1 and Wave2.
		Sequence waveSequence = DOTween.Sequence();
		waveSequence.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Wave1);
			}).Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 0.45f).SetEase(Ease.InOutQuad))
		.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Wave2);
		}).Append(transform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.InOutQuad)
		).SetLoops (int.MaxValue);
		
		animation = DOTween.Sequence();
		animation.Append(idleSequence)
		.Append(waveSequence);
	}
	
	public void TipHat(){
		animation.Kill(true);

		// The hat tip runs 1.3 s through Hat1, Hat2 and Hat1 before handing over to Idle.
		animation = DOTween.Sequence();
		animation.Append(transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.2f).SetEase(Ease.InOutQuad)
			).AppendCallback(delegate() {
				ChangeSprite(SpriteType.Hat1);
			}).Append(transform.DOScale(new Vector3(1, 1, 1), 0.25f).SetEase(Ease.InOutQuad))
			.AppendCallback(delegate() {
					ChangeSprite(SpriteType.Hat2);
			}).Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 0.45f).SetEase(Ease.InOutQuad))
			.AppendCallback(delegate() {
					ChangeSprite(SpriteType.Hat1);
			}).Append(transform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.InOutQuad))
			.AppendCallback(delegate() {
				Idle ();
			});
	}

	public void ChangeSprite(SpriteType _sprite){
		idle1Object.SetActive(_sprite==SpriteType.Idle1);
		idle2Object.SetActive(_sprite==SpriteType.Idle2);
		hat1Object.SetActive(_sprite==SpriteType.Hat1);
		hat2Object.SetActive(_sprite==SpriteType.Hat2);
		wave1Object.SetActive(_sprite==SpriteType.Wave1);
		wave2Object.SetActive(_sprite==SpriteType.Wave2);
	}
}
