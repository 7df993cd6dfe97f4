/*
 * Animates combo signs and a queue of combo icons using DOTween. AddIconToQueue adds an icon to
 * the row held in the combo queue view's icons list and re-centres the row. CastCombo moves and
 * tilts the row so the newest icon stands out. UpdateQueue pops icons off the end one at a time,
 * and AnimateResetQueue clears the whole row. ResetQueue puts the row back at the origin.
 * ShowCombo plays a one-off sign animation at a combo's centre and flashes the health or moves
 * view for Heart and Pee combos.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SignController : BumboElement{
	Vector3 comboQueueViewOrigin = new Vector3 (0f, 0.5f, -3.5f);
	float gap = 0.8f;
	public SignController(){}

	public void CastCombo(float _time){
		// The parent shifts by half the row width so the row stays centred. With 3 icons and a gap
		// of 0.8, that is x = -0.8.
		app.view.comboQueueView.transform.DOMove (new Vector3 ((float)(app.view.comboQueueView.icons.Count - 1) * (-gap/2f), 1.15f, -4.222f), _time);
		app.view.comboQueueView.transform.DORotate (new Vector3 (45, 0, 0), _time);
		// With 3 icons the offset is -0.8, so the earlier icons go to local x -0.8 and 0. The last
		// icon is sent to x 0, raised to 1.2 and stretched below.
		float offset = (float)(app.view.comboQueueView.icons.Count - 1) / -2f * gap;
		for (short i = 0; i < app.view.comboQueueView.icons.Count; i++) {
			float scale = i == app.view.comboQueueView.icons.Count - 1 ? 1.2f : 1f;
			if (i == app.view.comboQueueView.icons.Count - 1) {
				app.view.comboQueueView.icons [i].transform.DOLocalMove (new Vector3 (0, scale, -4.152f), _time);
			} else {
				app.view.comboQueueView.icons [i].transform.DOLocalMove ( new Vector3( gap * i + offset, scale, -4.152f), _time);
			}
		}
		if (app.view.comboQueueView.icons.Count > 0) {
			app.view.comboQueueView.icons [app.view.comboQueueView.icons.Count - 1].transform.DOScale (new Vector3 (0.65f, 4.0f, 0.65f), _time);
		}
	}

	public void UpdateQueue(){
		if (app.view.comboQueueView.icons.Count > 0) {
			// The icon leaves the list at once, so later layout and pops ignore it. The GameObject
			// itself is destroyed only after its squash animation ends.
			GameObject icon = app.view.comboQueueView.icons [app.view.comboQueueView.icons.Count - 1];
			app.view.comboQueueView.icons.RemoveAt (app.view.comboQueueView.icons.Count - 1);
			DG.Tweening.Sequence newSeq = DOTween.Sequence ();
			newSeq.Append (icon.transform.DOScale (new Vector3 (0.35f, 1f, 0.15f), 0.5f/8f).SetEase(Ease.InOutQuad)).Append(icon.transform.DOScale (new Vector3 (1f * 1.5f, 1f, 0f), 0.250f/2.0f).SetEase(Ease.InQuad)).AppendCallback (() => {
				Destroy (icon);
			});
		}
	}

	public void ResetQueue(){
		// This snaps back without animation. The y and z of this origin match the 0.5 and -3.5
		// that AddIconToQueue uses for icon positions.
		app.view.comboQueueView.transform.position = comboQueueViewOrigin;
		app.view.comboQueueView.transform.rotation = Quaternion.Euler(Vector3.zero);
	}

	public void ShowCombo(ComboSignElement _sign, Vector3 _combo_center){
		if (_sign.Type == Block.BlockType.Heart) {
			app.view.healthFlashView.transform.position = new Vector3 (_combo_center.x, app.view.healthFlashView.transform.position.y, _combo_center.z+1);
			app.view.healthFlashView.gameObject.SetActive (true);
		} else if(_sign.Type == Block.BlockType.Pee){
			app.view.movesFlashView.transform.position = new Vector3 (_combo_center.x, app.view.movesFlashView.transform.position.y, _combo_center.z+1);
			app.view.movesFlashView.gameObject.SetActive (true);
		}
		_sign.sign.SetActive (true);
		// The centre is lifted and pulled toward the camera. The later tweens return to this
		// shifted point, not to the caller's value.
		_combo_center += new Vector3 (0f, 0.5f, -0.25f);
		app.view.signView.transform.position = _combo_center;
		app.view.signView.transform.rotation = Quaternion.Euler (new Vector3 (45f, 0, 0));
		app.view.signView.transform.localScale = new Vector3 (0.05f, 0.05f, 0.05f);
		app.view.signView.transform.localPosition -= new Vector3 (0, 0.5f, 0);

		// heart_pos lies one unit above the sign's lowered start, so the first step rises while
		// stretching wide and flat.
		Vector3 heart_pos = app.view.signView.transform.localPosition + new Vector3(0, 1f, 0);
		float timeScale = 1f;
		DG.Tweening.Sequence newSeq = DOTween.Sequence ();
		// Each appended step lasts 0.125s, so the five scale steps end at 0.625s. The Insert at
		// 0.575s overlaps the last one, and its joined nudge 0.25 to the right also starts at
		// 0.575s. The closing slide of 5 units left starts at about 0.7s, and the callback then
		// hides the sign.
		newSeq.Append(app.view.signView.transform.DOScale( new Vector3(0.9f, 0.25f, 0.9f),0.125f*timeScale).SetEase(Ease.InOutQuad)).Join(app.view.signView.transform.DOLocalMove(heart_pos, 0.125f*timeScale).SetEase(Ease.InOutQuad))
			.Append(app.view.signView.transform.DOScale (new Vector3 (0.5f, 0.7f, 0.5f), 0.125f*timeScale).SetEase(Ease.InOutQuad)).Join(app.view.signView.transform.DOMove(_combo_center,0.125f*timeScale).SetEase(Ease.InOutQuad))
			.Append(app.view.signView.transform.DOScale(new Vector3(0.65f, 0.55f, 0.65f), 0.125f*timeScale).SetEase(Ease.InOutQuad))
			.Append(app.view.signView.transform.DOScale(new Vector3(0.575f, 0.625f, 0.575f), 0.125f*timeScale).SetEase(Ease.InOutQuad))
			.Append(app.view.signView.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.125f*timeScale).SetEase(Ease.InQuad)).Insert(0.575f*timeScale, app.view.signView.transform.DOScale(new Vector3(0.5f, 0.7f, 0.5f*timeScale), 0.125f).SetEase(Ease.InOutQuad)).Join (app.view.signView.transform.DOMove (_combo_center + new Vector3 (0.25f, 0, 0), 0.125f*timeScale).SetEase (Ease.InOutQuad))
			.Append (app.view.signView.transform.DOMove (_combo_center + new Vector3 (-5f, 0, 0), 0.25f*timeScale).SetEase(Ease.InQuad)).Join(app.view.signView.transform.DOScale( new Vector3(0.9f, 0.25f, 0.9f),0.125f*timeScale).SetEase(Ease.InQuad))
			
			.AppendCallback (() => {
			_sign.sign.SetActive (false);
		});
	}

	public void AddIconToQueue(ComboSignElement _sign){
		// Heart and Pee combos never get a queue icon, but their sign is still hidden below.
		if (_sign.Type != Block.BlockType.Pee && _sign.Type != Block.BlockType.Heart) {
			GameObject icon = GameObject.Instantiate (_sign.sign.GetComponent<ComboSignView>().icon, Vector3.zero, Quaternion.Euler(new Vector3(315, 0 , 180)));
			icon.name = "Combo Sign";
			// The offset uses the count before the add. With 2 icons it is -0.8, so they sit at
			// -0.8 and 0 and the new icon at 0.8.
			float offset = (float)app.view.comboQueueView.icons.Count / -2f * gap;
			for (short i = 0; i < app.view.comboQueueView.icons.Count; i++) {
				app.view.comboQueueView.icons [i].transform.position = new Vector3 (gap * i + offset, 0.5f, -3.5f);
			}
			icon.transform.position = new Vector3 (gap * app.view.comboQueueView.icons.Count + offset, 0.5f, -3.5f);
			app.view.comboQueueView.icons.Add (icon);
			DG.Tweening.Sequence newSeq = DOTween.Sequence ();
			newSeq.Append (icon.transform.DOScale(new Vector3(1.25f, 1.25f, 0.35f), 0.25f/2.0f).SetEase(Ease.InOutQuad))
				.Append(icon.transform.DOScale(new Vector3(0.4f, 1f, 0.75f), 0.25f/2.0f).SetEase(Ease.InOutQuad)).Append(icon.transform.DOScale(new Vector3(0.5f, 1f, 0.5f), 0.25f/2.0f).SetEase(Ease.InQuad));
		}
		_sign.sign.SetActive (false);

	}

	public void AnimateResetQueue(){		
		DG.Tweening.Sequence newSeq2 = DOTween.Sequence ();
		DG.Tweening.Sequence newSeq = DOTween.Sequence ();
		for (short i = 0; i < app.view.comboQueueView.icons.Count; i++) {
			GameObject icon = app.view.comboQueueView.icons [i];
			// Each icon's shrink is appended to a single sequence, so icons vanish one after
			// another, about 0.19s each. Every lambda captures its own icon local.
			newSeq.Append (icon.transform.DOScale (new Vector3 (0.35f, 1f, 0.15f), 0.5f/8f).SetEase(Ease.InOutQuad)).Append(icon.transform.DOScale (new Vector3 (1f * 1.5f, 1f, 0f), 0.250f/2.0f).SetEase(Ease.InQuad)).AppendCallback (() => {
				Destroy (icon);
			});
		}
		newSeq2.Insert (0f, newSeq);
		// The list is cleared at 0.19s, near the first icon's destroy. Later icons are still
		// destroyed by their own callbacks even though the list no longer holds them.
		newSeq2.InsertCallback (0.19f, () => {
			app.view.comboQueueView.icons.Clear();
		});
	}

}
