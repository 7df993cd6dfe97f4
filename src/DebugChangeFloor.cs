/*
 * Sends a debug floor-change notification carrying this component and its floor number.
 */
using UnityEngine;

public class DebugChangeFloor : BumboElement {
    public int floor;

    public void UpdateFloor()
    {
        app.Notify("debug.change.floor", this);
    }
}
