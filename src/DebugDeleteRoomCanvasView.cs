/*
 * Debug room entry with two text labels; selecting it sends a room-deletion notification carrying
 * itself.
 */
using UnityEngine;

public class DebugDeleteRoomCanvasView : BumboElement {
    public int roomIndex;
    public TMPro.TextMeshProUGUI roomLabel;
    public TMPro.TextMeshProUGUI roomContents;

    public void SelectRoom() {
        app.Notify("debug.delete.room", this);
    }
}
