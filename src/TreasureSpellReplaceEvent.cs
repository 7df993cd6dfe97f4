/*
 * Event step for choosing a spell to replace: outside iOS it shows the GUI and offsets the camera,
 * then frames the camera and asks for a spell. NextEvent restores the full view, hides the GUI and
 * notifications, and moves on to TreasureChosenEvent.
 */
using DG.Tweening;

public class TreasureSpellReplaceEvent : BumboEvent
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

        // Move and rotate run together over 0.25 s to a fixed framing, on every platform including
        // iOS.
        app.view.mainCameraView.transform
            .DOMove(new UnityEngine.Vector3(0.12f, 0.64f, -4.72f), 0.25f).SetEase(Ease.InOutQuad);
        app.view.mainCameraView.transform
            .DORotate(new UnityEngine.Vector3(0.94f, 1.33f, 0.0f), 0.25f).SetEase(Ease.InOutQuad);

        app.controller.GUINotification("Pick A Spell To Replace", GUINotificationView.NotifyType.Spell, null,
            false);
    }

    public override BumboEvent NextEvent()
    {
        app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.5f);
        app.controller.HideGUI();
        app.controller.HideNotifications(false);

        return new TreasureChosenEvent();
    }
}
