/*
 * Clicking this object's collider notifies the app that shopping is finished.
 */
using UnityEngine;

public class ShopExitView : BumboElement
{
	private void OnMouseDown() {
		app.Notify("debug.done.shopping", this);
	}
}
