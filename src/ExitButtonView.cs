/*
 * Clicking this object's collider ends the current event through the events controller.
 */
using UnityEngine;

public class ExitButtonView : BumboElement {

    void OnMouseDown()
    {
        app.controller.eventsController.EndEvent();
    }
}
