/*
 * Holds references to the intro's Bumbo, camera and paper views.
 */
using UnityEngine;

public class BumboIntroView : BumboIntroElement {
    public GameObject introBumboView;
    public GameObject introCameraView;
    public IntroPaperView introPaperView;
}
