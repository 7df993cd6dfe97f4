/*
 * Slides a notification panel from localPositionStart to localPositionTarget with text and an
 * optional spell or trinket icon. By default it slides the panel back and disables it after a 1.25
 * s hold. Every show or hide kills the shared dotween sequence first, so a new call replaces any
 * motion in progress.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

#pragma warning disable 0414  // private field assigned but not used.
#pragma warning disable 0219  // variable assigned but not used.

public class GUINotificationView : BumboElement {
	public enum NotifyType {
		Enemies,
		General,
		Puzzle,
		Spell,
        Trinket,
        Stats
	}

	public TextMeshPro text;
	public Vector3 localPositionStart;
	public Vector3 localPositionTarget;
	public GameObject gameIcon;

	Sequence dotween;

	public void ShowNotification(string _text, SpellElement _spell,
        bool _hide = true) {
		// The icon is shown only when a spell is given, so a null spell gives a text-only notice.
		gameIcon.SetActive(_spell != null);
		if (_spell != null) {
			Material[] materials = gameIcon.GetComponent<MeshRenderer>().materials;
			// Slot 0 takes the category's icon material, and the texture offset then selects this
			// spell's cell.
			materials[0] = app.model.spellModel.Icon(_spell.Category, true);
			materials[0].SetTextureOffset("_MainTex", _spell.IconPosition);
			gameIcon.GetComponent<MeshRenderer>().materials = materials;
		}

		text.text = _text;
		transform.localPosition = localPositionStart;
		gameObject.SetActive(true);

		// Killing the old sequence stops its pending hide callback from disabling this new
		// notification.
		dotween.Kill();
		dotween = DOTween.Sequence();

		dotween.Append(transform.DOLocalMove(localPositionTarget, 0.25f).SetEase(Ease.OutQuad));
		// With _hide false, the panel stays at the target until HideNotification is called.
		if (_hide) {
			dotween.AppendInterval(1.25f)
				.Append(transform.DOLocalMove(localPositionStart, 0.15f).SetEase(Ease.InQuad))
				.AppendCallback(() => gameObject.SetActive(false));
		}
	}

    public void ShowNotification(string _text, TrinketElement _trinket,
        bool _hide = true) {
        gameIcon.SetActive(_trinket != null);
        if (_trinket != null) {
            Material[] materials = gameIcon.GetComponent<MeshRenderer>().materials;
            // Trinket icons come in pages per category. texturePage picks the material, and the
            // offset picks the cell.
            materials[0] = app.model.trinketModel.Icon(_trinket.Category, true)[_trinket.texturePage];
            materials[0].SetTextureOffset("_MainTex", _trinket.IconPosition);
            gameIcon.GetComponent<MeshRenderer>().materials = materials;
        }

        text.text = _text;
        transform.localPosition = localPositionStart;
        gameObject.SetActive(true);

        dotween.Kill();
        dotween = DOTween.Sequence();

        dotween.Append(transform.DOLocalMove(localPositionTarget, 0.25f).SetEase(Ease.OutQuad));
        if (_hide) {
            dotween.AppendInterval(1.25f)
                .Append(transform.DOLocalMove(localPositionStart, 0.15f).SetEase(Ease.InQuad))
                .AppendCallback(() => gameObject.SetActive(false));
        }
    }

    public void HideNotification(bool _animate = true) {
        dotween.Kill();

        // An inactive panel needs no hide, and the kill above has already stopped any pending
        // callback.
        if (gameObject.activeSelf) {
            if (_animate) {
                dotween = DOTween.Sequence();
                dotween.Append(transform.DOLocalMove(localPositionStart, 0.15f).SetEase(Ease.InQuad))
                .AppendCallback(() => gameObject.SetActive(false));
            }
            else {
                gameObject.SetActive(false);
            }
        }
    }
}
