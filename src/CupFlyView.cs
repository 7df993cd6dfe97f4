/*
 * Animates a fly by flipping between two frames of its current mood; the clerk sets the mood, and
 * a coroutine started in Start alternates the frames every switchTime seconds.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class CupFlyView : BumboElement {
	public enum SpriteType {
		Idle, Happy, Sad
	}

	public GameObject idle1Object, idle2Object, happy1Object, happy2Object, sad1Object, sad2Object;
	private SpriteType spriteType;
	public float switchTime;

	public void Start () {
		spriteType = SpriteType.Idle;
		StartCoroutine(ChangeSprite());
	}	

	/// <summary>
	/// Idle1 and Idle2 map to Idle, Happy1 and Happy2 to Happy, and every other value to Sad. The
	/// visible frame changes only on the coroutine's next tick.
	/// </summary>
	public void ChangeSpriteType (CupClerkView.Sprite _sprite) {
		if (_sprite == CupClerkView.Sprite.Idle1 || _sprite == CupClerkView.Sprite.Idle2) {
			spriteType = SpriteType.Idle;
		} else if (_sprite == CupClerkView.Sprite.Happy1 || _sprite == CupClerkView.Sprite.Happy2) {
			spriteType = SpriteType.Happy;
		} else {
            spriteType = SpriteType.Sad;
        }
	}

	private IEnumerator ChangeSprite () {
		while (true) {
			yield return new WaitForSeconds(switchTime);
			// Frame 1 of the current mood turns on unless it is already on, in which case frame 2
			// does, and every other mood's objects turn off. For example, after a switch from Idle
			// to Happy, happy1 is off, so happy1 shows.
			bool idle1_active = (spriteType == SpriteType.Idle && idle1Object.activeSelf == false);
			bool idle2_active = (spriteType == SpriteType.Idle && idle1Object.activeSelf == true);

			bool happy1_active = (spriteType == SpriteType.Happy && happy1Object.activeSelf == false);
			bool happy2_active = (spriteType == SpriteType.Happy && happy1Object.activeSelf == true);

			bool sad1_active = (spriteType == SpriteType.Sad && sad1Object.activeSelf == false);
			bool sad2_active = (spriteType == SpriteType.Sad && sad1Object.activeSelf == true);

			idle1Object.SetActive(idle1_active);
			idle2Object.SetActive(idle2_active);

			happy1Object.SetActive(happy1_active);
			happy2Object.SetActive(happy2_active);

			sad1Object.SetActive(sad1_active);
			sad2Object.SetActive(sad2_active);
		}
	}
}
