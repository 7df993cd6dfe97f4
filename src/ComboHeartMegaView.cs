/*
 * Plays a pop-in, hover and pop-out scale animation on this object while drifting it upward, then
 * deactivates it. FullHeart plays the animation alone, and SoulHeart starts the child soul heart
 * flattened and grows it on a delay of 0.25 seconds. The main bounce settles at 0.55s, holds until
 * 1.8s and collapses by 2.15s.
 */
using UnityEngine;
using DG.Tweening;

public class ComboHeartMegaView : MonoBehaviour
{
    public GameObject soulHeartObject;
    
    /// <summary>
    /// Hides the soul heart first, so a heart left visible by an earlier SoulHeart call is not
    /// shown.
    /// </summary>
    public void FullHeart()
    {
        soulHeartObject.SetActive(false);
        AppearSequence();
    }
    
    public void SoulHeart()
    {
        soulHeartObject.SetActive(true);
        // The child starts flattened to zero height so it stays invisible until its inserted
        // tweens run.
        soulHeartObject.transform.localScale = new Vector3(1.5f, 0f, 1.5f);
        var tweenSequence = AppearSequence();
        // These tweens repeat the parent's bounce shifted by 0.25s: 0.25+0.35=0.6, 0.6+0.15=0.75,
        // and the settle ends at 0.8s, within the parent's 2.15s run.
        tweenSequence.Insert(0.25f, soulHeartObject.transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.35f).SetEase(Ease.InOutQuad));
        tweenSequence.Insert(0.6f, soulHeartObject.transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 0.15f).SetEase(Ease.InOutQuad));
        tweenSequence.Insert(0.75f, soulHeartObject.transform.DOScale(Vector3.one, 0.05f).SetEase(Ease.InOutQuad));
    }
    
    public Sequence AppearSequence()
    {
        gameObject.SetActive(true);
        
        transform.localPosition = new Vector3(0f, 0.957f, -3.948f);
        
        transform.localScale = new Vector3(1.5f, 0f, 1.5f);

        Sequence tweenSequence = DOTween.Sequence();

        tweenSequence.Append(transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.35f).SetEase(Ease.InOutQuad));
        tweenSequence.Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 0.15f).SetEase(Ease.InOutQuad));
        tweenSequence.Append(transform.DOScale(Vector3.one, 0.05f).SetEase(Ease.InOutQuad));
        tweenSequence.AppendInterval(1.25f);
        tweenSequence.Append(transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.25f).SetEase(Ease.InOutQuad));
        tweenSequence.Append(transform.DOScale(new Vector3(1.5f, 0f, 1.5f), 0.1f).SetEase(Ease.InOutQuad));
        // Inserting at time 0 runs the 2.1s move alongside the scale tweens instead of after them.
        tweenSequence.Insert(0f, transform.DOLocalMove(new Vector3(0f, 1.365f, -4.38f), 2.1f).SetEase(Ease.InQuad));
        // Runs after the collapse reaches zero height, so the object disappears only once it is
        // flat.
        tweenSequence.AppendCallback(() =>
        {
            gameObject.SetActive(false);
        });

        return tweenSequence;
    }
}
