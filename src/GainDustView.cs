/*
 * When its particle system stops, this highlights the object through ObjectHighlighter and plays a
 * follow-up dust effect. It then fades the highlight color to black over one second and switches
 * the highlight off.
 */
using DG.Tweening;
using UnityEngine;

public class GainDustView : MonoBehaviour
{
    public ObjectHighlighter objectHighlighter;
    public Color highlightColor;
    public ParticleSystem afterDust;

    Sequence tweenColor;  
    // Start is called before the first frame update
    void Start()
    {
        var main = GetComponent<ParticleSystem>().main;
        // The Callback stop action makes Unity call OnParticleSystemStopped when the system
        // finishes.
        main.stopAction = ParticleSystemStopAction.Callback;
    }

    void OnParticleSystemStopped()
    {
        // Kill(true) completes any fade still running first, so its Lowlight runs before the new
        // highlight starts.
        tweenColor.Kill(true);

        // Highlight Bumbo
        objectHighlighter.Highlight(highlightColor);
        
        afterDust.Play();

          tweenColor = DOTween.Sequence() //Used later to animate the highlight color of Bumbo
              .Append(DOTween.To(
                  () => objectHighlighter.highlightColor,
                  x => objectHighlighter.highlightColor = x,
                  Color.black,
                  1.0f)
                  .SetEase(Ease.OutQuad))
              .OnComplete(() => {
                  objectHighlighter.Lowlight();
              });
    }
}
