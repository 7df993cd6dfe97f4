/*
 * Plays a death presentation: both lights fade from zero to intensity 1 over three seconds while
 * the object bobs on y, sways on x, rocks about z, and the two wing objects flap, each motion as
 * its own sequence looping int.MaxValue times.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class BumboDeadView : BumboElement
{
    public TextMeshPro coinCount;
    public TextMeshPro time;
    
    public GameObject leftWing;
    public GameObject rightWing;
    public Light keyLight;
    public Light fillLight;

    public void ShowDeath()
    {
        // Zeroing first makes both fades start from dark whatever intensity the lights had before.
        keyLight.intensity = 0;
        fillLight.intensity = 0;

        DOTween.To(() => keyLight.intensity, x => keyLight.intensity = x, 1, 3);
        DOTween.To(() => fillLight.intensity, x => fillLight.intensity = x, 1, 3);

        // Each half takes 3.33 s, so one bob between y 9.1 and 8.9 lasts 6.66 s; the sway below
        // lasts 15.54 s and the rock 11.1 s.
        Sequence wingUp = DOTween.Sequence();
        wingUp.Append(transform.DOMoveY(9.1f, 3.330f).SetEase(Ease.InOutQuad))
        .Append(transform.DOMoveY(8.9f, 3.330f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

        Sequence wingLeft = DOTween.Sequence();
        wingLeft.Append(transform.DOMoveX(0.1f, 7.77f).SetEase(Ease.InOutQuad))
        .Append(transform.DOMoveX(-0.1f, 7.77f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

        Sequence wingRotate = DOTween.Sequence();
        // Targets of 360.5 and 359.5 degrees rock the object half a degree either side of upright.
        wingRotate.Append(transform.transform.DOLocalRotate(new Vector3(0, 0, 360.5f), 5.55f).SetEase(Ease.InOutQuad))
        .Append(transform.transform.DOLocalRotate(new Vector3(0, 0, 359.5f), 5.55f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

        Sequence flap = DOTween.Sequence();
        // Join runs each right-wing rotation alongside the left one, so one flap cycle is two 0.15
        // s steps, 0.3 s in all.
        flap.Append(leftWing.transform.DOLocalRotate(new Vector3(-90, 0, 10), 0.15f).SetEase(Ease.InOutQuad))
            .Join(rightWing.transform.DOLocalRotate(new Vector3(-90, 0, -8.5f), 0.15f).SetEase(Ease.InOutQuad))
        .Append(leftWing.transform.DOLocalRotate(new Vector3(-90, 0, -6.66f), 0.15f).SetEase(Ease.InOutQuad))
            .Join(rightWing.transform.DOLocalRotate(new Vector3(-90, 0, 6.66f), 0.15f).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);
    }

}
