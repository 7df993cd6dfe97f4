/*
 * Pops up a text label with a squash-and-stretch scale animation, holds it, then squashes it away
 * and hides it. Appear sets the text and chains straight into Disappear, so one Appear call runs
 * the whole show-and-hide cycle.
 */
#region

using DG.Tweening;
using TMPro;
using UnityEngine;

#endregion

public class GamblingBangView : MonoBehaviour
{
    public TextMeshPro textObject;
    public GameObject icon;

    public void Appear(string _text)
    {
        textObject.text = _text;
        // Starts flattened at z 0.1 so the pop grows from a thin sheet; Disappear ends on this
        // same scale.
        gameObject.transform.localScale = new Vector3(1.5f, 1f, 0.1f);
        gameObject.SetActive(true);

        var tween = DOTween.Sequence();
        tween.Append(transform.DOScale(new Vector3(0.67f, 1f, 1.5f), 0.2f).SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InOutQuad))
            .AppendCallback(() => { Disappear(); });
    }

    public void Disappear()
    {
        var tween = DOTween.Sequence();
        // The 2-second interval is how long the label stays visible at full size.
        tween.AppendInterval(2.0f)
            .Append(transform.DOScale(new Vector3(0.67f, 1f, 1.5f), 0.2f).SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(new Vector3(1.5f, 1f, 0.1f), 0.1f).SetEase(Ease.InOutQuad))
            .AppendCallback(() => { gameObject.SetActive(false); });
    }
}
