/*
 * A debug slot that takes whatever spell the mouse follower holds. If something is held, it moves
 * the icon into the slot, copies the spell name, clears the mouse, and swaps the done button for
 * exit and apply. If nothing is held, it empties the slot. In both cases the six cost entries are
 * reset to zero.
 */
using UnityEngine;

using TMPro;

public class DebugSpellContainerView : BumboElement {
    public TextMeshProUGUI spellNameLabel;
    public SpellName        spellName;
    public GameObject       spellIconParent;
    public GameObject       spellIcon;
    public short[]          spellCost = new short[6];

    public void Fill(){
        if (app.view.addSpellDebugView.mouse.child != null){
            // Clearing mouse.child hands the icon over to this slot, so a second Fill cannot take
            // the same object.
            spellIcon = app.view.addSpellDebugView.mouse.child;
            app.view.addSpellDebugView.mouse.child = null;

            spellName = app.view.addSpellDebugView.mouse.spellName;
            app.view.addSpellDebugView.mouse.spellName = SpellName.None;

            // The icon is reparented, then reset to local origin and unit scale, so it sits
            // centred in the slot whatever transform it had before.
            spellIcon.transform.parent = spellIconParent.transform;
            spellIcon.transform.localPosition = new Vector3(0, 0, 0);
            spellIcon.transform.localScale = new Vector3(1, 1, 1);
            spellNameLabel.text = app.model.spellModel.spells[spellName].spellName.ToString();

            spellCost = new short[6];

            app.view.addSpellDebugView.doneButton.gameObject.SetActive(false);
            app.view.addSpellDebugView.exitButton.gameObject.SetActive(true);
            app.view.addSpellDebugView.applyButton.gameObject.SetActive(true);

        } else {
            // With nothing held, the slot destroys its own icon and blanks its name and label.
            if ( spellIcon != null ){
                Destroy( spellIcon );
                spellIcon = null;
            }
            app.view.addSpellDebugView.mouse.child = null;
            spellName = SpellName.None;
            app.view.addSpellDebugView.mouse.spellName = SpellName.None;
            spellNameLabel.text = "None";
            spellCost = new short[6];
        }
    }
}
