/*
 * Holds references for the debug room loading list: a details template, the parent transform for
 * entries and a list of created entries that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugLoadRoomCanvasView : MonoBehaviour
{
    public DebugRoomDetailsView roomDetailsTemplate;
    public Transform roomList;
    public List<DebugRoomDetailsView> roomDetails = new List<DebugRoomDetailsView>();
}
