/*
 * Selecting this entry sends a "debug.select.spell" notification that carries this view.
 */
using UnityEngine;
using TMPro;

public class DebugSpellView : BumboElement {
    public SpellName spellName;
    public TextMeshProUGUI text;
    public GameObject icon;

    public void Select(){
        app.Notify("debug.select.spell", this);
    }
}
