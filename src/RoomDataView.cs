/*
 * Holds the text where the controller shows status and errors.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomDataView : RoomDataElement
{
    public Text onScreenText;
}
