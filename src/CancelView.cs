/*
 * Spell cancel button. Show slides it down into view; a click sends "cancel.spell" and slides it
 * back up, and the object is deactivated once it is hidden. Update keeps it rocking about Y, 7.5
 * degrees either side of 22.44.
 */
using UnityEngine;
using DG.Tweening;

public class CancelView : BumboElement {


	public Sequence animationSequence;

	public enum Where {
		OverSpells,
		NextToSpells
	}

	void OnMouseDown() {
		app.Notify("cancel.spell", this);
		Hide();
	}

	void Update() {
		transform.localRotation = Quaternion.Euler(0,22.44f + (Mathf.Cos(Time.timeSinceLevelLoad) * 7.5f),0);
	}

	public void Show(Where _where = Where.OverSpells) {
		// Completing a pending hide runs its deactivating OnComplete, so SetActive(true) has to
		// come after this line.
		animationSequence.Kill(true);
		gameObject.SetActive(true);
		animationSequence = DOTween.Sequence();

		animationSequence.Append(transform.DOLocalMoveY(-0.44f,0.5f).SetEase(Ease.InOutQuad));
		// Only Y is animated; the horizontal spot is set at once from _where.
		if (_where == Where.OverSpells) {
			transform.localPosition = new Vector3(0.933f, transform.localPosition.y, transform.localPosition.z);
		} else {
			transform.localPosition = new Vector3(0.25f, transform.localPosition.y, transform.localPosition.z);
		}
	}

	public void SetColliderActive(bool _active) {
		print("setting collider " + _active);
		GetComponent<BoxCollider>().enabled = _active;
	}

	public void Hide() {
		// The collider is turned off first so that clicks during the slide-out cannot send the
		// notification again.
		SetColliderActive(false);

		animationSequence.Kill(true);
		animationSequence = DOTween.Sequence();

		animationSequence.Append(transform.DOLocalMoveY(0.75f, 0.25f).SetEase(Ease.InOutQuad)).OnComplete(()=> 
		{
			gameObject.SetActive(false);
		});
	}
}
