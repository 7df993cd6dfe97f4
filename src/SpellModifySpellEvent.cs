/*
 * Readies a spell-modify step: outside iOS it shows the GUI and offsets the camera, then places a
 * cancel control next to the spells; its next step resets the camera.
 */
using UnityEngine;

public class SpellModifySpellEvent : BumboEvent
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

        app.view.GUICamera.GetComponent<GUISide>().cancelView.Show(CancelView.Where.NextToSpells);
        // Enabling the collider lets the cancel control receive clicks.
        app.view.GUICamera.GetComponent<GUISide>().cancelView.SetColliderActive(true);
    }

    public override BumboEvent NextEvent()
    {
        app.controller.HideNotifications(false);

        return new ResetCameraEvent();
    }
}
