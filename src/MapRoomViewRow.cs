/*
 * Serializable row of map cell views, starting as an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MapRoomViewRow {
    public List<MapRoomView> mapRoomView;

    public MapRoomViewRow() {
        mapRoomView = new List<MapRoomView>();
    }
}
