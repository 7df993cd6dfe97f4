/*
 * Holds references for the debug spell editing canvas: a mouse view, two prompt labels, spell
 * containers, a template and a list of spell entries under spellsParent, and done, apply and exit
 * buttons. Start and Update are empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugAddSpellCanvasView : BumboElement
{
    public DebugMouseView mouse;
    public GameObject chooseSpellLabel;
    public GameObject chooseContainerLabel;

    public DebugSpellContainerView[] spellContainers;
    public List<DebugSpellView> spellViews;
    public DebugSpellView spellViewTemplate;
    public Transform spellsParent;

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
