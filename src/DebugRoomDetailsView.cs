/*
 * Debug room entry whose selection sends a room-selection notification carrying its index and
 * labels.
 */
using UnityEngine;
using TMPro;

public class DebugRoomDetailsView : BumboElement {
    public int roomIndex;
    public TextMeshProUGUI roomLabel;
    public TextMeshProUGUI roomContents;

    public void SelectRoom() {
        app.Notify("debug.select.room", this);
    }
}
