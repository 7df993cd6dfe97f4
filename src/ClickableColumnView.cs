/*
 * Lights a column's area light while the pointer hovers over it and fades it out on exit or click.
 * A click also posts a ChoseColumnEvent for this column and clears the column's faster flag on the
 * bowling arrow view.
 */
using UnityEngine;
using DG.Tweening;

public class ClickableColumnView : BumboElement
{
    public int column;
    public Light areaLight;
    Sequence lightTween;

    public BowlingArrowView bowlingArrowView;

    void OnMouseDown()
    {
        TurnOffLights();
        app.controller.eventsController.SetEvent(new ChoseColumnEvent(column));

        bowlingArrowView.faster[column] = false;
    }

    public void TurnOffLights() {
        lightTween.Kill(true);
        lightTween = DOTween.Sequence();
        lightTween
            .Append(DOTween.To(() => areaLight.intensity, x => areaLight.intensity = x, 0f, 0.2f).SetEase(Ease.OutQuad))
            .AppendCallback(() => { areaLight.gameObject.SetActive(false); });
    }

    void OnMouseEnter()
    {
        // Completing the old fade runs its callback that deactivates the light, so the light has
        // to be switched back on after this call.
        lightTween.Kill(true);
        areaLight.gameObject.SetActive(true);
        areaLight.intensity = 2.59f;
        bowlingArrowView.faster[column] = true;
    }

    void OnMouseExit()
    {
        lightTween.Kill(true);
        lightTween = DOTween.Sequence();
        lightTween
            .Append(DOTween.To(() => areaLight.intensity, x => areaLight.intensity = x, 0f, 0.25f).SetEase(Ease.OutQuad))
            .AppendCallback(() => { areaLight.gameObject.SetActive(false); });

        bowlingArrowView.faster[column] = false;
    }
}
