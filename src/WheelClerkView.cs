using UnityEngine;
using DG.Tweening;

/// <summary>
/// The clerk at the wheel: shows one of three sprite objects and squashes in tweens.
/// </summary>
public class WheelClerkView : MonoBehaviour
{
	public enum SpriteType
	{
		Idle,
		Spin,
		Celebrate
	}

	public GameObject idleObject;
	public GameObject spinObject;
	public GameObject celebrateObject;

	private Sequence animation;

	/// <summary>
	/// Leans in, throws the wheel round and settles back to idle.
	/// </summary>
	public void GrabWhellAndSpin()
	{
		animation.Kill(true);

		animation = DOTween.Sequence();
		animation.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Spin);
			}).Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 0.25f).SetEase(Ease.InOutQuad))
			.Append(transform.DOScale(new Vector3(0.9f, 1.1f, 0.9f), 0.2f).SetEase(Ease.OutQuad))
			.Append(transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InOutQuad))
			.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Idle);
			});
	}

	/// <summary>
	/// Three hops for the prize, then back to idle.
	/// </summary>
	public void Celebrate()
	{
		animation.Kill(true);

		animation = DOTween.Sequence();
		animation.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Celebrate);
			});
		for (short i = 0; i < 3; i++)
		{
			animation.Append(transform.DOScale(new Vector3(0.9f, 1.15f, 0.9f), 0.15f).SetEase(Ease.OutQuad))
				.Append(transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InQuad));
		}
		animation.AppendCallback(delegate() {
				ChangeSprite(SpriteType.Idle);
			});
	}

	/// <summary>
	/// Exactly one sprite object is left active.
	/// </summary>
	void ChangeSprite(SpriteType _sprite)
	{
		idleObject.SetActive(_sprite == SpriteType.Idle);
		spinObject.SetActive(_sprite == SpriteType.Spin);
		celebrateObject.SetActive(_sprite == SpriteType.Celebrate);
	}
}
