/*
 * Debug room editing canvas that holds a mouse view, ground and air labels and three buttons. On
 * Start it hides the done button and shows the apply and exit buttons.
 */
using UnityEngine;

public class DebugRoomCanvasView : BumboElement
{
    public DebugMouseView mouse;
    public GameObject groundLabel;
    public GameObject airLabel;

    public DebugButtonView doneButton;
    public DebugButtonView applyButton;
    public DebugButtonView exitButton;

    void Start()
    {
        doneButton.gameObject.SetActive(false);
        applyButton.gameObject.SetActive(true);
        exitButton.gameObject.SetActive(true);
    }
}
