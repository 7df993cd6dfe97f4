/*
 * Overwrites a chosen character-sheet trinket slot with the reward trinket, then returns the scene
 * to normal. In the gambling scene the reward index comes from the gambling model, and shop
 * prices, camera arrows, the clerk and the cup game are reset while the lights fade back; End runs
 * when that fade completes. Elsewhere End runs at once. NextEvent returns to gambling, or goes to
 * the treasure or boss-reward step by the current room type.
 */
#region

using DG.Tweening;
using UnityEngine;

#endregion

public class TrinketChosenToReplaceEvent : BumboEvent
{
    /// <summary>
    /// Slot in characterSheet.trinkets to overwrite, set by the constructor and used once in
    /// Execute.
    /// </summary>
    private int trinketIndex;

    public TrinketChosenToReplaceEvent(int _index)
    {
        trinketIndex = _index;
    }

    public override void Execute()
    {
        if (app.view.gamblingView != null)
        {
            // The reward is an index into trinketModel.trinkets, and the slot's previous trinket
            // is simply replaced.
            app.model.characterSheet.trinkets[trinketIndex] =
                app.model.trinketModel.trinkets[app.model.gamblingModel.trinketReward];
        }
        else
        {
            app.model.characterSheet.trinkets[trinketIndex] =
                app.model.trinketModel.trinkets[app.model.trinketReward];
        }

        // Runs after the swap so the trinket display shows the new one.
        app.controller.UpdateTrinkets();

        if (!app.model.iOS)
        {
            app.controller.HideGUI();
        }

        if (!app.model.iOS)
        {
            app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.5f);
        }

        if (app.view.gamblingView != null)
        {
            app.controller.gamblingController.shop.UpdatePrices();
            app.view.gamblingView.gamblingCameraView.ShowArrows();
            app.controller.HideNotifications(false);
            app.view.gamblingView.cupClerkView.AnimateIdle();
            app.controller.gamblingController.cupGamble.ReadyGame();

            // Killing the running light tween first stops it from fighting this one; the new
            // sequence raises fill and key lights to 1 and drops the result light to 0 together
            // over 0.25 s.
            app.model.gamblingModel.lightAnimation.Kill();
            app.model.gamblingModel.lightAnimation = DOTween.Sequence();
            app.model.gamblingModel.lightAnimation.Append(app.view.gamblingView.fillLight.DOIntensity(1f, 0.25f)
                .SetEase(Ease.InOutQuad)).Join(
                app.view.gamblingView.keyLight.DOIntensity(1f, 0.25f)
                    .SetEase(Ease.InOutQuad)).Join(
                app.view.gamblingView.resultLight.DOIntensity(0f, 0.25f)
                    .SetEase(Ease.InOutQuad)).AppendCallback(() => { End(); });
        }
        else
        {
            End();
        }
    }

    public override BumboEvent NextEvent()
    {
        if (app.view.gamblingView != null)
        {
            return new GamblingEvent();
        }

        app.controller.HideNotifications(false);

        // Any room not of Treasure type leads to GrabBossRewardEvent.
        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure)
        {
            return new TreasureChosenEvent();
        }

        return new GrabBossRewardEvent();
    }
}
