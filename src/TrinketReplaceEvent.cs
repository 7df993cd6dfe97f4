/*
 * Starts trinket replacement: outside iOS it shows the GUI and offsets the camera, then asks the
 * player to pick a trinket. In the gambling scene it also hides the camera arrows and, over 0.5 s,
 * dims fill and key lights to 0.2 while bringing the result light to 1;
 * TrinketChosenToReplaceEvent later restores them.
 */
using DG.Tweening;

public class TrinketReplaceEvent : BumboEvent
{
    public override void Execute()
    {
        if (!app.model.iOS)
        {
            app.controller.ShowGUI();
        }

        if (!app.model.iOS)
        {
            app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Offset, 0.5f);
        }

        app.controller.GUINotification("Pick A Trinket To Replace", GUINotificationView.NotifyType.Trinket, null,
            false);

        // Unity's object truth test is false for a null or destroyed view.
        if (app.view.gamblingView)
        {
            app.view.gamblingView.gamblingCameraView.HideArrows();
            app.controller.GUINotification("Pick A Trinket To Replace", GUINotificationView.NotifyType.Trinket, null,
                false);

            // Any light tween still running is killed so only this dimming sequence drives the
            // lights.
            app.model.gamblingModel.lightAnimation.Kill();
            app.model.gamblingModel.lightAnimation = DOTween.Sequence();
            app.model.gamblingModel.lightAnimation.Append(app.view.gamblingView.fillLight.DOIntensity(0.2f, 0.5f)
                .SetEase(Ease.InOutQuad)).Join(
                app.view.gamblingView.keyLight.DOIntensity(0.2f, 0.5f)
                    .SetEase(Ease.InOutQuad)).Join(
                app.view.gamblingView.resultLight.DOIntensity(1f, 0.5f)
                    .SetEase(Ease.InOutQuad));
        }
    }
}
