/*
 * Debug list entry holding a boss name and its label. Select sends itself, so the handler can read
 * bossName.
 */
using UnityEngine;

using TMPro;


public class DebugBossNameView : BumboElement {

	public TextMeshProUGUI text;

	public BossName bossName;

	public void Select() {
		app.Notify("debug.select.boss", this);
	}
}
