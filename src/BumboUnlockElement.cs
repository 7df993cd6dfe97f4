/*
 * Base class for unlock scene components. The app property searches the scene for the
 * BumboUnlockApplication on every access, and OnNotification does nothing unless a subclass
 * overrides it.
 */
using UnityEngine;

public class BumboUnlockElement : MonoBehaviour
{
    public BumboUnlockApplication app
    {
        get { return FindObjectOfType<BumboUnlockApplication>(); }
    }
    public virtual void OnNotification(string _event_path, object _target, params object[] _data){ }
}
