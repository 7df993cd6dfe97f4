/*
 * Gives gambling components lazy, cached access to the scene's GamblingModel, GamblingView and
 * GamblingController.
 */
using UnityEngine;

public class GamblingElement : BumboElement {
    private GamblingModel Model;
    private GamblingView View;
    private GamblingController Controller;
    [HideInInspector] public bool gamblingViewFound = false;
    [HideInInspector] public bool gamblingModelFound = false;
    [HideInInspector] public bool gamblingControllerFound = false;

    public GamblingModel model {
        get {
            // The flag is set before the search, so each lookup runs once per component; a null
            // result stays cached and is never retried.
            if (!gamblingModelFound) {
                gamblingModelFound = true;
                Model = FindObjectOfType<GamblingModel>();
            }
            return Model;
        }
    }

    public GamblingView view {
        get {
            if (!gamblingViewFound) {
                gamblingViewFound = true;
                View = FindObjectOfType<GamblingView>();
            }
            return View;

        }
    }

    public GamblingController controller {
        get {
            if (!gamblingControllerFound) {
                gamblingControllerFound = true;
                Controller = FindObjectOfType<GamblingController>();
            }
            return Controller;

        }
    }
}
