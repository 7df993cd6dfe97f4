/*
 * Slides the cast sign between a shown and a hidden local position, and fills it with queue icons.
 * One ShowSign lists the model's combos, with the first as a large icon and the rest as a row of
 * small ones. The other shows a single spell icon with its category material, texture offset and
 * damage. Icons are spawned from prefabs, parented here and destroyed on the next fill.
 * animationSequence is shared, so each show or hide completes the previous one first.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CastWhereView : BumboElement {


	private List<GameObject> icons;

	public void ShowSign() {

		animationSequence.Kill(true);

		Sequence showSequence = DOTween.Sequence();
		gameObject.SetActive(true);

		SetQueue();
		showSequence.Append(app.view.castWhereSignView.transform.DOLocalMove(new Vector3(0.0576f, 0.9691f, -4.0826f) , 0.5f).SetEase(Ease.OutQuad));
		
		animationSequence = showSequence;
	}

	public void ShowSign(SpellElement _spell) {
		animationSequence.Kill(true);

		Sequence showSequence = DOTween.Sequence();
		gameObject.SetActive(true);
		ClearQueue();
		// The rotation given at spawn is replaced by the localRotation set after parenting.
		icons.Add(Instantiate(app.view.spellQueueIconView.gameObject, Vector3.zero, Quaternion.Euler(new Vector3(315, 0, 180))).gameObject);
		Material[] mats = icons[0].transform.GetChild(0).GetComponent<MeshRenderer>().materials;
		// The first material slot takes the spell category's icon, and the texture offset picks
		// the spell's cell using IconPosition. The array is assigned back because materials
		// returns a copy.
		mats[0] = app.model.spellModel.Icon(_spell.Category, true);
		mats[0].SetTextureOffset("_MainTex", _spell.IconPosition);
		icons[0].transform.GetChild(0).GetComponent<MeshRenderer>().materials = mats;
		icons[0].GetComponent<ComboQueueIconView>().SetAmount(_spell.Damage());
		icons[0].transform.SetParent(transform);
		icons[0].transform.localPosition = new Vector3(-0.116f, -0.091f, -0.127f);
		icons[0].transform.localRotation = Quaternion.Euler(new Vector3(-135, 180, 0));
		icons[0].transform.localScale = new Vector3(0.6f, 1, 0.6f);
		icons[0].SetActive(true);

		showSequence.Append(app.view.castWhereSignView.transform.DOLocalMove(new Vector3(0.0576f, 0.9691f, -4.0826f) , 0.5f).SetEase(Ease.OutQuad));
		
		animationSequence = showSequence;
	}

	Sequence animationSequence;
	public Sequence HideSign() {
		animationSequence.Kill(true);

		Sequence hideSequence = DOTween.Sequence();
		// The hide is faster than the show (0.15s against 0.5s). The sign is deactivated only
		// after it reaches the hidden spot, and the sequence is returned so callers can wait on
		// it.
		hideSequence.Append(app.view.castWhereSignView.transform.DOLocalMove(new Vector3(0.137f, -0.148f, -4.653f) , 0.15f).SetEase(Ease.InQuad))
			.AppendCallback(() => app.view.castWhereSignView.SetActive(false));

		animationSequence = hideSequence;
		return hideSequence;
	}

	/// <summary>
	/// Creates the list on first use; both ShowSign overloads depend on this before they add icons.
	/// Otherwise it destroys every earlier icon, taking them from the front.
	/// </summary>
	void ClearQueue() {
		if (icons == null) {
			icons = new List<GameObject>();
		} else {
			while (icons.Count > 0) {
				Destroy(icons[0]);
				icons.RemoveAt(0);
			}
		}
	}

	public void SetQueue() {
		ClearQueue();

		// The first combo becomes the large featured icon beside the sign.
		if (app.model.combos.Count > 0) {
			int i = 0;
			icons.Add(Instantiate(GetIcon(app.model.combos[i]), Vector3.zero, Quaternion.Euler(new Vector3(315, 0, 180))).gameObject);
			icons[0].GetComponent<ComboQueueIconView>().SetAmount(app.model.combos[i].Amount);
			icons[0].transform.SetParent(transform);
			icons[0].transform.localPosition = new Vector3(-0.116f, -0.091f, -0.127f);
			icons[0].transform.localRotation = Quaternion.Euler(new Vector3(-135, 180, 0));
			icons[0].transform.localScale = new Vector3(0.6f, 1, 0.6f);
			icons[0].SetActive(true);
		}

		// The remaining combos go in a row spaced 0.2 apart: i=1 sits at x 0.5 and i=2 at x 0.7.
		// Here j equals i, because the first icon was already added.
		for (int i = 1; i < app.model.combos.Count; i++) {
			int tempI = i;
			icons.Add(Instantiate(GetIcon(app.model.combos[tempI]), Vector3.zero, Quaternion.Euler(new Vector3(315, 0, 180))).gameObject);
			int j = icons.Count - 1;
			icons[j].GetComponent<ComboQueueIconView>().SetAmount(app.model.combos[tempI].Amount);
			icons[j].transform.SetParent(transform);
			icons[j].transform.localPosition = new Vector3(0.3f+(0.2f*i), -0.13f, -0.1f);
			icons[j].transform.localRotation = Quaternion.Euler(new Vector3(-135, 180, 405));
			icons[j].transform.localScale = new Vector3(0.3f, 1, 0.3f);
			icons[j].SetActive(true);
		}

	}

	/// <summary>
	/// Picks a prefab by block type, using ComboLevel as the index into that type's array. Heart,
	/// Pee and any unmatched type return bone icons, and Flick ignores the level.
	/// </summary>
	GameObject GetIcon(Combo _combo) {
		switch (_combo.Type) {
		case Block.BlockType.Bone:
				return app.view.boneQueueIconViews[(int)_combo.ComboLevel].gameObject;
		case Block.BlockType.Booger:
			return app.view.boogerQueueIconViews[(int)_combo.ComboLevel].gameObject;
		case Block.BlockType.Heart:

			return app.view.boneQueueIconViews[(int)_combo.ComboLevel].gameObject;

		case Block.BlockType.Pee:

			return app.view.boneQueueIconViews[(int)_combo.ComboLevel].gameObject;
		case Block.BlockType.Poop:
			return app.view.poopQueueIconViews[(int)_combo.ComboLevel].gameObject;
		case Block.BlockType.Tooth:

			return app.view.toothQueueIconViews[(int)_combo.ComboLevel].gameObject;

		case Block.BlockType.Flick:

			return app.view.flickQueueIconView.gameObject;


		}
		return app.view.boneQueueIconViews[(int)_combo.ComboLevel].gameObject;
	}
}
