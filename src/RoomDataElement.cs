/*
 * Gives derived components an app shortcut, searched for in the scene on each access.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomDataElement : MonoBehaviour
{
    public RoomDataToCSVApplication app
    {
        get { return FindObjectOfType<RoomDataToCSVApplication>(); }
    }
}
