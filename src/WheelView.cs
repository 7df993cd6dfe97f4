/*
 * Drives the gambling wheel's idle sway, the spin that lands on a given slice, and the lighting
 * that goes with each. Idle and Spin each kill and rebuild both the wheel sequence and the light
 * sequence held on the model, so calling one cancels what the other started. Spin returns its
 * sequence so that callers can chain onto it.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class WheelView : GamblingElement
{
    public GameObject[] statSlices, coinSlices;
    public GameObject wheelObject;

    public CoinView coinView;

    public GameObject registerObject;
    public WheelClerkView wheelClerkView;

    public GamblingBubbleView gamblingBubbleView;

    public Light fillLight, keyLight, resultLight;
    public GamblingCameraView gamblingCameraView;

    public GamblingController gamblingController;

    public Material[] coinMaterials;

    public enum WheelSlices
    {
        Coin1,
        Coin5,
        Coin10,
        Coin15,
        Coin20,
        Dexterity,
        PuzzleDamage,
        Luck,
        ItemDamage,
        Health
    }

    /// <summary>
    /// animation holds the running wheel sway so that Spin can stop it before it rotates the wheel.
    /// </summary>
    private Sequence animation, lightAnimation;

    void Start()
    {
        Idle();
    }

    public void Idle()
    {
        // Killing first stops a pending spin fade from overriding the idle light levels.
        model.lightAnimation.Kill();
        model.lightAnimation = DOTween.Sequence();

        model.lightAnimation.Append(fillLight.DOIntensity(1, 0.5f).SetEase(Ease.InOutQuad))
            .Join(keyLight.DOIntensity(1, 0.5f).SetEase(Ease.InOutQuad))
            .Join(resultLight.DOIntensity(0, 0.5f).SetEase(Ease.InOutQuad));

        this.animation.Kill();
        this.animation = DOTween.Sequence();
        Sequence loop1 = DOTween.Sequence();
        Sequence loop2 = DOTween.Sequence();

        // loop1 eases from the current yaw to 3 degrees below it. loop2 then sways between 3
        // degrees above and 3 below that yaw, with the targets fixed when this runs, and repeats
        // int.MaxValue times.
        loop1.Append(wheelObject.transform.DOLocalRotate(new Vector3(0, wheelObject.transform.localRotation.eulerAngles.y % 360 - 3, 0), 3.33f, RotateMode.Fast).SetEase(Ease.InOutQuad));
        loop2.Append(wheelObject.transform.DOLocalRotate(new Vector3(0, wheelObject.transform.localRotation.eulerAngles.y % 360 + 3, 0), 4.33f).SetEase(Ease.InOutQuad)).Append(wheelObject.transform.DOLocalRotate(new Vector3(0, wheelObject.transform.localRotation.eulerAngles.y % 360 - 3, 0), 3.33f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);
        this.animation.Append(loop1).Append(loop2);
    }

    public Sequence Spin(int _slice, bool _pay)
    {
        this.animation.Kill();
        // Re-applies only the yaw reduced modulo 360, so the FastBeyond360 spin starts from a
        // bounded angle.
        wheelObject.transform.localRotation = Quaternion.Euler(new Vector3(0, wheelObject.transform.localRotation.eulerAngles.y % 360, 0));

        Sequence x = DOTween.Sequence();

        // When paying, everything else waits for the duration that the register's Pay(15) returns.
        if (_pay)
            x.AppendInterval(this.view.wheelRegisterView.Pay(15));

        model.lightAnimation.Kill();
        model.lightAnimation = DOTween.Sequence();

        // The lights dim and the result light rises 1.5 seconds after the payment wait, while the
        // wheel is spinning.
        model.lightAnimation.AppendInterval(x.Duration() + 1.5f)
            .Append(fillLight.DOIntensity(0.2f, 1.5f).SetEase(Ease.InOutQuad))
            .Join(keyLight.DOIntensity(0.2f, 1.5f).SetEase(Ease.InOutQuad))
            .Join(resultLight.DOIntensity(1, 1.5f).SetEase(Ease.InOutQuad));

        float duration = x.Duration();

        // Insert offsets count from duration, the end of the payment wait, which is 0 without
        // payment. The wheel's target yaw is 2880 (eight turns) plus 60 per slice plus 30; slice 2
        // gives 2880+120+30 = 3030 degrees, eased out over 4.75 seconds.
        x.AppendCallback(() =>
        {
            wheelClerkView.GrabWhellAndSpin();
        })
        .AppendInterval(0.5f)
        .Append(gameObject.transform.DOScale(new Vector3(1.25f, 1.25f, 0.8f), 0.25f).SetEase(Ease.OutQuad))
        .Append(gameObject.transform.DOScale(new Vector3(0.8f, 0.8f, 1.25f), 0.25f).SetEase(Ease.InOutQuad))
        .Append(gameObject.transform.DOScale(Vector3.one, 0.125f).SetEase(Ease.InOutQuad))
        .Insert(duration, gameObject.transform.DOLocalRotate(new Vector3(-77.277f, 110.416f, -89.914f), 0.35f).SetEase(Ease.InOutQuad))
        .Insert(duration + 0.35f, gameObject.transform.DOLocalRotate(new Vector3(-67.162f, -69.455f, 89.951f), 0.50f).SetEase(Ease.InOutQuad))
        .Insert(duration + 1, gameObject.transform.DOLocalRotate(new Vector3(-89.981f, 20.5f, 0f), 0.25f).SetEase(Ease.InOutQuad))
        .Insert(duration + 0.45f, wheelObject.transform.DOLocalRotate(new Vector3(0, 2880 + (_slice * 60) + 30, 0), 4.75f, RotateMode.FastBeyond360).SetEase(Ease.OutQuad))
        .Insert(duration + 0.45f, gamblingCameraView.transform.DOMove(new Vector3(0.035f, 0.97f, -4.441f), 4).SetEase(Ease.InOutQuad))
        .Insert(duration + 0.45f, gamblingCameraView.transform.DORotate(new Vector3(-9.929f, 12.858f, 0f), 4).SetEase(Ease.InOutQuad));

        return x;
    }

    /// <summary>
    /// Both arguments are ignored; the method only returns the wheel and lights to idle.
    /// </summary>
    public void ReplaceSlice(WheelSpin.WheelResult _slice, int _level)
    {
        Idle();
    }


}
