/*
 * Debug enemy entry; selecting it notifies the app with itself and its enemy name.
 */
using UnityEngine;

public class DebugEnemyView : BumboElement {
    public EnemyName enemyName;
    public GameObject icon;

    public void Select() {
        app.Notify("debug.select.enemy", this);
    }
}
