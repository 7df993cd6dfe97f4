/*
 * Animates an end-turn sign that drops in from above while its light fades up, and then accepts a
 * click. A click hides the sign and ends the current event. The box collider stays off while any
 * tween runs, so clicks only register once ShowSign's sequence completes.
 */
using UnityEngine;
using DG.Tweening;

public class EndTurnView : BumboElement {
    public GameObject sign;
    public Light light;
    Sequence animationSequence;
    public void ShowSign() {
        GetComponent<BoxCollider>().enabled = false;
        // Kill(true) completes any running hide, so its deactivate callback fires before SetActive
        // below turns the object back on.
        animationSequence.Kill(true);
        transform.position = new Vector3(transform.position.x, 3, transform.position.z);
        sign.transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        light.intensity = 0;
        animationSequence = DOTween.Sequence();
        animationSequence.Append(transform.DOMoveY(0.15f, 0.25f).SetEase(Ease.OutQuad))
            .Join(light.DOIntensity(1, 0.25f))
            .OnComplete(MakeClickable);
    }
    public void OnMouseDown() {
        HideSign();
        app.controller.eventsController.EndEvent();
    }
    public void HideSign() {
        if (gameObject.activeSelf) {
            animationSequence.Kill(true);
            GetComponent<BoxCollider>().enabled = false;
            animationSequence = DOTween.Sequence();
            animationSequence.Append(sign.transform.DOScale(new Vector3(2, 2, 0.5f), 0.25f).SetEase(Ease.InOutQuad))
                .Join(transform.DOMoveY(-0.166f, 0.25f).SetEase(Ease.OutQuad))
                .Append(sign.transform.DOScale(new Vector3(0.5f, 1, 2), 0.25f / 2).SetEase(Ease.InOutQuad))
                .Join(transform.DOMoveY(3, 0.25f).SetEase(Ease.OutQuad))
                .Join(light.DOIntensity(0, 0f)).AppendCallback(() => { gameObject.SetActive(false); });
        }
    }
    public void MakeClickable() {
        GetComponent<BoxCollider>().enabled = true;
    }
}
