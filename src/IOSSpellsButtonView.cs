/*
 * Toggles the side GUI: a tap hides it when shown, and shows it only while the current event is
 * IdleEvent.
 */
using UnityEngine;

public class IOSSpellsButtonView : BumboElement {
    public void OnMouseDown() {
        if (app.view.sideGUI.activeSelf) {
            app.controller.IOSHideGUI();
        }
        else if (app.model.bumboEvent.GetType().ToString() == "IdleEvent") {
            app.controller.IOSShowGUI();
        }
    }
}
