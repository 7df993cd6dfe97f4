/*
 * Trinket counterpart of the debug spell canvas, holding the same kinds of references. Its prompt
 * labels keep the spell-based names chooseSpellLabel and chooseContainerLabel.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugAddTrinketCanvasView : BumboElement
{
    public DebugMouseView mouse;
    public GameObject chooseSpellLabel;
    public GameObject chooseContainerLabel;

    public DebugTrinketContainerView[] trinketContainers;
    public List<DebugTrinketView> trinketViews;
    public DebugTrinketView trinketViewTemplate;
    public Transform trinketsParent;

    public DebugButtonView doneButton;
    public DebugButtonView applyButton;
    public DebugButtonView exitButton;

    void Start()
    {
    }

    void Update()
    {
    }
}
