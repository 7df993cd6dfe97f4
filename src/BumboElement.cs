/*
 * Base for components that reach the shared BumboApplication through app, which looks up the
 * object tagged Application on first use or whenever the cached reference is null.
 */
using UnityEngine;
using System.Attributes;

public class BumboElement : MonoBehaviour 
{

    private BumboApplication bumboApp;
    private bool bumboAppFound = false;
    public BumboApplication app 
    {
        get 
        {
            if (!bumboAppFound || this.bumboApp == null)
            {
                bumboAppFound = true;
                GameObject _GO = GameObject.FindGameObjectWithTag("Application");
                if (_GO != null)
                {
                    this.bumboApp = _GO.GetComponent<BumboApplication>();
                }
            }
            return this.bumboApp;
        }
        set 
        {
            bumboAppFound = true;
            this.bumboApp = value;
        }
    }

    
    /// <summary>
    /// Ignores notifications by default; subclasses override it to react to
    /// BumboApplication.Notify.
    /// </summary>
    public virtual void OnNotification(string _event_path, object _target, params object[] _data)
    {
        //To be overriden
    }

}
