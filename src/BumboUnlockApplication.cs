/*
 * Links the unlock scene's view and controller. Notify forwards a notification name to the
 * controller with a null target and null data.
 */
using UnityEngine;

public class BumboUnlockApplication : MonoBehaviour
{
    public BumboUnlockView view;
    public BumboUnlockController controller;

    public void Notify(string _notification)
    {
        controller.OnNotification(_notification, null, null);
    }
}
