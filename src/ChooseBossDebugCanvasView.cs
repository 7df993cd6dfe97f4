/*
 * Holds references for the debug boss picker: a name template, the parent transform for name
 * entries, the list of those entries and an exit button.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChooseBossDebugCanvasView : BumboElement
{
    public Transform bossNameParent;
    public DebugBossNameView bossNameTemplate;
    public List<DebugBossNameView> bossNameViews;

    public DebugButtonView exitButton;
}
