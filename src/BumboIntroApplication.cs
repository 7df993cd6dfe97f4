/*
 * Holds references to the intro scene's model, view and controller.
 */
using UnityEngine;

public class BumboIntroApplication : MonoBehaviour {

    public BumboIntroModel model;
    public BumboIntroView view;
    public BumboIntroController controller;

}
