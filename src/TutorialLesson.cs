/*
 * Base for tutorial steps. Subclasses override Notify and GetDialog and reach the game through
 * app, which finds BumboApplication once and caches it.
 */
using UnityEngine;

public class TutorialLesson {
    public BumboApplication bumboApplication; 
    public virtual void Notify(string _notification) {}
    public virtual string GetDialog() {
        return string.Empty;
    }
    public BumboApplication app {
        get {
            if(bumboApplication == null) {
                bumboApplication = GameObject.FindObjectOfType<BumboApplication>();
            }
            return bumboApplication;
        }
    }
}
