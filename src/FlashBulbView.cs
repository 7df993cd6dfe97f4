/*
 * Plays a short light flash that fades out and then hides itself.
 */
using DG.Tweening;
using UnityEngine;

public class FlashBulbView : MonoBehaviour
{
    public void Flash()
    {
        gameObject.SetActive(true);
        // Reset to full brightness, because a finished flash leaves the light at 0.
        gameObject.GetComponent<Light>().intensity = 1f;
        var tween = DOTween.Sequence();
        tween.Append(gameObject.GetComponent<Light>().DOIntensity(0, 0.25f).SetEase(Ease.InQuad))
            .OnComplete(() => { gameObject.SetActive(false); });
    }
}
