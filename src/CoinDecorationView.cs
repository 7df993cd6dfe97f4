using UnityEngine;

/// <summary>
/// View for a coin lying on the map. Clicking it collects the coin
/// and resets the current room to a default room.
/// </summary>
public class CoinDecorationView : BumboElement {

	/// <summary>
	/// Index of the map coin removed on MouseDown.
	/// </summary>
	public int coinIndex;

	/// <summary>
	/// Raises the mouse down event, triggered when mouse click is raycast onto the GameObject's collider.
	/// </summary>
	void OnMouseDown () {
		// Order matters only in that the coin is removed from the map before it is credited, so
		// index coinIndex must still be valid here.
		app.controller.RemoveMapCoin (coinIndex);
		// Each map coin is worth exactly one coin.
		app.controller.ModifyCoins (1);
		// Downgrading the room to Default marks it as spent, so the coin is not offered again on a
		// later visit.
		app.model.mapModel.rooms [app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].roomType = MapRoom.RoomType.Default;
		// Deactivated rather than destroyed; the collider goes with it, so further clicks cannot
		// collect twice.
		gameObject.SetActive (false);
    }
}
