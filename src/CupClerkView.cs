/*
 * Drives the clerk's squash-and-stretch animations with DOTween and shows one of six sprite
 * objects at a time. A single stored sequence holds the current animation, and each Animate method
 * kills it before building a new one. AnimateShuffle paces the cup game by calling Shuffle once
 * per beat. When it ends, FinishedShuffle resets the cups, makes them clickable and restarts the
 * idle loop.
 */
using UnityEngine;
using DG.Tweening;

public class CupClerkView : GamblingElement {
	public enum Sprite {
		Idle1, Idle2, Happy1, Happy2, Sad1, Sad2
	}

	public GameObject idle1Object, idle2Object, happy1Object, happy2Object, sad1Object, sad2Object;
	public GameObject spriteObject;
	public CupFlyView fly1, fly2;
	/// <summary>
	/// Killed with complete=true at the start of every Animate method, so the old animation jumps
	/// to its end state instead of fighting the new one for the same transform.
	/// </summary>
	private Sequence animation; 

	private void Start () {
		AnimateIdle();
	}

	public void AnimateIdle () {
		animation.Kill(true);
		Sequence appear = DOTween.Sequence();
		appear
			.Append(spriteObject.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InOutQuad))
			.AppendCallback(() => {
				ChangeSprite(Sprite.Idle1);
			});

		// One loop lasts 2.75 s: 1.25 s squashing, then 1.5 s back to one. The callbacks flip to
		// Idle2 at 0.625 s and back to Idle1 at 2.0 s, halfway through each half.
		Sequence idle = DOTween.Sequence();
		idle
			.Append(spriteObject.transform.DOScale(new Vector3(1.1f, 0.91f, 1.1f), 1.25f).SetEase(Ease.InOutQuad))
			.Append(spriteObject.transform.DOScale(Vector3.one, 1.5f).SetEase(Ease.InOutQuad))
			.InsertCallback(1.25f / 2f, () => {
				ChangeSprite(Sprite.Idle2);
			})
			.InsertCallback(1.25f + 1.5f / 2f, () => {
				ChangeSprite(Sprite.Idle1);
			})
			.SetLoops(int.MaxValue);

		animation = DOTween.Sequence();
		animation
			.Append(appear)
			.Append(idle);
	}

	public void AnimateShuffle () {
		animation.Kill(true);
		animation = DOTween.Sequence();
		animation
			.Append(spriteObject.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InOutQuad))
			.Join(spriteObject.transform.DOScale(new Vector3(1.1f, 0.91f, 1.1f), 0.25f).SetEase(Ease.InOutQuad));

		// Beats speed up: speed is 0.5 at i = 0 and 0.0797 at i = 9, then a flat 0.033 for the
		// last five. A beat lasts 1.086 * speed (0.543 s at 0.5), while the cups get speed * 0.9
		// (0.45 s), so each swap ends before the next Shuffle call. speed is declared inside the
		// loop, so each callback captures its own value.
		for (int i = 0; i < 15; i ++) {
			float speed = 0.5f;
			if (i < 10) {
				speed = speed - i * 0.0467f;
			} else {
				speed = 3.3f/100f;
			}
			animation
				.AppendCallback(() => {controller.cupGamble.Shuffle(speed * 0.9f);})
				.AppendCallback(() => {ChangeSprite(Sprite.Happy1);})
				.Append(spriteObject.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.373f * speed).SetEase(Ease.InOutQuad))
				.Append(spriteObject.transform.DOScale(new Vector3(1.1f, 0.91f, 1.1f), 0.17f * speed).SetEase(Ease.InOutQuad))
			.AppendCallback(() => {ChangeSprite(Sprite.Happy2);})
			.Append(spriteObject.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.373f * speed).SetEase(Ease.InOutQuad))
			.Append(spriteObject.transform.DOScale(new Vector3(1.1f, 0.91f, 1.1f), 0.17f * speed).SetEase(Ease.InOutQuad));
		}

		animation.OnComplete(()=>{FinishedShuffle();});
	}

	public void AnimateDisappointed () {
		animation.Kill(true);
		animation = DOTween.Sequence();
		animation
			.Append(spriteObject.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad))
			.Append(spriteObject.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 2f * 250/1000f/4f).SetEase(Ease.InOutQuad))
			.AppendCallback(()=>{
				ChangeSprite(Sprite.Sad2);
			})
			.Append(spriteObject.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.25f).SetEase(Ease.InOutQuad));
	}

	public void AnimateHappy () {
		animation.Kill(true);
		animation = DOTween.Sequence();
		animation
			.Append(spriteObject.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad))
			.Append(spriteObject.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 2f * 250/1000f/4f).SetEase(Ease.InOutQuad))
			.AppendCallback(()=>{
				ChangeSprite(Sprite.Happy2);
			})
			.Append(spriteObject.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.25f).SetEase(Ease.InOutQuad));
	}

	public void AnimatePutDown () {
		animation.Kill(true);
		animation = DOTween.Sequence();
		animation
			.Append(spriteObject.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 2f * 250/1000f/4f).SetEase(Ease.InOutQuad))
			.AppendCallback(()=> {
				// AnimateIdle kills this sequence first, so the idle loop takes over right after
				// the 0.125 s squash.
				AnimateIdle();
			});
	}
	
	private void FinishedShuffle () {
        controller.cupGamble.ResetCups();
        controller.cupGamble.MakeSkullsClickable();
		AnimateIdle();
	}

	/// <summary>
	/// Exactly one of the six objects stays active. The flies get the same value and fold it into
	/// three moods.
	/// </summary>
	public void ChangeSprite (Sprite _sprite) {
		idle1Object.SetActive(_sprite == Sprite.Idle1);
		idle2Object.SetActive(_sprite == Sprite.Idle2);
		happy1Object.SetActive(_sprite == Sprite.Happy1);
		happy2Object.SetActive(_sprite == Sprite.Happy2);
		sad1Object.SetActive(_sprite == Sprite.Sad1);
		sad2Object.SetActive(_sprite == Sprite.Sad2);

		fly1.ChangeSpriteType(_sprite);
		fly2.ChangeSpriteType(_sprite);
	}
}
