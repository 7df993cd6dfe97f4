/*
 * Character description sign. It lifts out of view to y 2.9, swaps to the chosen character's text,
 * and drops back to y 1.534 only if that character is unlocked; otherwise it stays up.
 */
using UnityEngine;
using DG.Tweening;

public class CharDescView : BumboElement {

	public GameObject[] text;

	public SelectCharacterView selectCharacterView;

	Sequence animation;

	public void ChangeText(CharacterSheet.BumboType _type) {
		animation.Kill(true);
		animation = DOTween.Sequence();
		// The text is swapped in a callback at the top of the lift, so the change happens out of
		// sight.
		animation.Append(transform.DOLocalMoveY(2.9f, 0.2f).SetEase(Ease.InOutQuad)).AppendCallback(()=> {
			UpdateText(_type);
		});
		if (selectCharacterView.BumboIsUnlocked(_type))
			animation.Append(transform.DOLocalMoveY(1.534f, 0.2f).SetEase(Ease.InOutQuad));
		
	}

	void UpdateText(CharacterSheet.BumboType _type) {

		for (int i = 0; i < text.Length; i++) {
			// text is indexed by the enum value, and only the matching entry stays active.
			text[i].SetActive(i == (int)_type);
		}
	}
	public void HideSign() {
		animation.Kill(true);
		animation = DOTween.Sequence();
		animation.Append(transform.DOLocalMoveY(2.9f, 0.2f).SetEase(Ease.InOutQuad));
	}
}
