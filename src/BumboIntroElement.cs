/*
 * Base for intro components, giving them the scene's application object.
 */
using UnityEngine;

public class BumboIntroElement : MonoBehaviour
{
    public BumboIntroApplication app
    {
        // Searches the scene on every access; nothing is cached.
        get { return GameObject.FindObjectOfType<BumboIntroApplication>(); }
    }

    public virtual void OnNotification(string _event_path, object _target, params object[] _data)
    {

    }

}
