/*
 * Whenever the object is enabled, fades its light up and back down over 1.25 seconds and then
 * deactivates it, so enabling it again replays the flash.
 */
using UnityEngine;
using DG.Tweening;

public class LightFlashView : MonoBehaviour
{
    Sequence animationTween;
    
    private void OnEnable()
    {
        var light = GetComponent<Light>();
        // Ends any flash still running before intensity is reset and a new sequence starts.
        animationTween.Kill(true);
        light.intensity = 0f;
        animationTween = DOTween.Sequence();
        animationTween.AppendInterval(0.25f).Append(light.DOIntensity(1f, 0.25f).SetEase(Ease.InOutQuad)).AppendInterval(0.5f).Append(light.DOIntensity(0f, 0.25f).SetEase(Ease.InOutQuad)).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
