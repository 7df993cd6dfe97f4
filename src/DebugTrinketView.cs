/*
 * Select broadcasts "debug.select.trinket" to the app, passing this entry.
 */
using UnityEngine;

public class DebugTrinketView : BumboElement {
	public TrinketName trinketName;
    public TMPro.TextMeshProUGUI text;
    public GameObject icon;
    public void Select() {
        app.Notify("debug.select.trinket", this);
    }
}
