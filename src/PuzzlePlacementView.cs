/*
 * Shows two markers while a block is dragged. StartDrag shows them with a squash pop,
 * MoveToPosition slides the position marker, and EndDrag reparents that marker, shrinks both and
 * hides them. StartDrag and EndDrag tag their sequences with this object's name, so each one kills
 * the other's unfinished sequence.
 */
using UnityEngine;
using DG.Tweening;

public class PuzzlePlacementView : BumboElement {
	public GameObject placementObject, positionObject;

	public void StartDrag() {
		placementObject.SetActive (true);
		positionObject.SetActive (true);

		placementObject.transform.localPosition = Vector3.zero;
		positionObject.transform.localPosition = Vector3.zero;

		// Stops any running EndDrag sequence whose callbacks would otherwise hide the markers just
		// shown.
		DOTween.Kill (name);

		Sequence mySequence = DOTween.Sequence ();
		mySequence.Append (placementObject.transform.DOScale (new Vector3 (1.1f, 0.5f, 1.1f), 0.15f).SetEase (Ease.InOutQuad))
			.Join(positionObject.transform.DOScale (new Vector3 (1.1f, 0.25f, 1.1f), 0.15f).SetEase (Ease.InOutQuad))
		.Append (placementObject.transform.DOScale (new Vector3 (1f, 0.5f, 1.1f), 0.15f).SetEase (Ease.InOutQuad))
		.Join(positionObject.transform.DOScale (new Vector3 (1.0f, 0.25f, 1.1f), 0.15f).SetEase (Ease.InOutQuad)).SetId (name);
	}

	public void EndDrag() {
		DOTween.Kill (name);

		// Moves the position marker back under this object. By Unity's rule for the parent
		// property, its world position is kept.
		positionObject.transform.parent = transform;

		Sequence mySequence = DOTween.Sequence ();
		mySequence.Append (placementObject.transform.DOScale (new Vector3 (1.1f, 0.5f, 1.1f), 0.15f).SetEase (Ease.InOutQuad))
			.Join(positionObject.transform.DOScale (new Vector3 (1.1f, 0.5f, 1.1f), 0.15f).SetEase (Ease.InOutQuad))
			.Append(placementObject.transform.DOScale (new Vector3 (0f, 0.5f, 0f), 0.15f).SetEase (Ease.InOutQuad))
			.Join(positionObject.transform.DOScale (new Vector3 (0f, 0.5f, 0f), 0.15f).SetEase (Ease.InOutQuad))
			.AppendCallback(delegate () {
				placementObject.SetActive(false);
			})
			.AppendCallback(delegate () {
				positionObject.SetActive(false);
			})
			.SetId (name);
	}

	public void MoveToPosition(float _deltax, float _deltay) {
		// Uses the id "block_move" rather than name, so Kill(name) leaves it running. Each call
		// starts a new 0.05 s tween without killing the previous one.
		positionObject.transform.DOLocalMove (new Vector3(_deltax, 0, _deltay), 0.05f).SetEase (Ease.InOutQuad).SetId ("block_move");
	}
}
