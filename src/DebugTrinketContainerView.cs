/*
 * Fill moves the trinket held by the add-trinket debug view's mouse into this slot, labels it with
 * the trinket model's name, and shows the exit and apply buttons instead of done. If the mouse
 * holds no trinket, the slot resets to None.
 */
using UnityEngine;

public class DebugTrinketContainerView : BumboElement {
    public TMPro.TextMeshProUGUI trinketNameLabel;
	public TrinketName trinketName;

    public void Fill() {
        if (app.view.addTrinketDebugView.mouse.trinketName != TrinketName.None) {
            app.view.addTrinketDebugView.mouse.child = null;
            trinketName = app.view.addTrinketDebugView.mouse.trinketName;
            // The mouse's trinket is cleared after copying, so each pick fills one slot only.
            app.view.addTrinketDebugView.mouse.trinketName = TrinketName.None;
            trinketNameLabel.text = app.model.trinketModel.trinkets[trinketName].trinketName.ToString();
            app.view.addTrinketDebugView.doneButton.gameObject.SetActive(false);
            app.view.addTrinketDebugView.exitButton.gameObject.SetActive(true);
            app.view.addTrinketDebugView.applyButton.gameObject.SetActive(true);
        } else {
            // Empty-handed clicks also drop the mouse's child and spell selection.
            app.view.addTrinketDebugView.mouse.child = null;
			trinketName = TrinketName.None;
            app.view.addTrinketDebugView.mouse.spellName = SpellName.None;
            trinketNameLabel.text = "None";
        }
    }
}
