/*
 * Plays the reveal that opens a cup game: it picks a random valid trinket, places it under the
 * middle cup, shows it while that cup is lifted and hides it as the cup comes down, then starts
 * the clerk's shuffle. NextEvent restores the camera arrows and moves on to the general gambling
 * event.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class CupGameEvent : BumboEvent {

    public override void Execute() {
        app.view.gamblingView.gamblingCameraView.HideArrows();
        List<TrinketName> validTrinkets = new List<TrinketName>();
        validTrinkets.AddRange(app.model.trinketModel.validTrinkets.ToArray());
        GameObject reward = null;
        // Needs at least one valid trinket; the integer Random.Range excludes its upper bound, so
        // any element can be picked.
        app.model.gamblingModel.trinketReward = validTrinkets[Random.Range(0, validTrinkets.Count)];
        reward = app.controller.gamblingController.cupGamble.SetTrinket(app.model.gamblingModel.trinketReward, 1);
        // Starts at zero height so the reveal grows it: a 0.25 s wait, 0.25 s to tall, then 0.125
        // s back to full size.
        reward.transform.localScale = new Vector3(1f, 0f, 1f);
        app.view.gamblingView.cupClerkView.AnimateHappy();
        Sequence revealWin = DOTween.Sequence();
        revealWin
            .AppendInterval(0.25f)
            .Append(reward.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 2f * 250/1000f/2f).SetEase(Ease.InOutQuad))
            .Append(reward.transform.DOScale(Vector3.one, 2f * 250/1000f/4f).SetEase(Ease.InOutQuad));

        Sequence liftCup = DOTween.Sequence();
        liftCup
            .Append(app.controller.gamblingController.cupGamble.cups[1].GetComponent<SkullCup>().LiftCup())
            .AppendInterval(1.25f);
        // Measured before the put-down steps are appended, so it marks the lift plus 1.25 s. The
        // trinket squashes at that moment and shrinks to zero height 0.25 s later, while the cup
        // comes down.
        float timeToPutDown = liftCup.Duration();
        liftCup
            .AppendInterval(0.25f)
            .Append(app.controller.gamblingController.cupGamble.cups[1].GetComponent<SkullCup>().PutDownCup())
            .Insert(timeToPutDown, reward.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 2f * 250/1000f/2f).SetEase(Ease.InOutQuad))
            .Insert(timeToPutDown + 0.25f, reward.transform.DOScale(new Vector3(1.25f, 0f, 1.25f), 2f * 250/1000f/4f).SetEase(Ease.InOutQuad))
            .AppendCallback(() => {
                Object.Destroy(reward);
            })
            .AppendCallback(() => {
                app.view.gamblingView.cupClerkView.AnimateShuffle();
            });
    }

    public override BumboEvent NextEvent() {
        app.view.gamblingView.gamblingCameraView.ShowArrows();
        return new GamblingEvent();
    }
}
