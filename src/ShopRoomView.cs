using UnityEngine;
using DG.Tweening;

/// <summary>
/// View for the shop container room. Not to be confused with the individual
/// <see cref="ShopItemView"/>s that are pooled within a shop room.
/// </summary>
public class ShopRoomView : BumboElement {

	/// <summary>
	/// The GameObject that stops two items occupying the same space in the room.
	/// </summary>
	public GameObject occupied;

	/// <summary>
	/// The model for the selling shelf.
	/// </summary>
	public Shop shop;

	/// <summary>
	/// GameObject for the shelf GameObject.
	/// </summary>
	public GameObject shelf;

	/// <summary>
	/// Front-facing door.
	/// </summary>
	public DoorView doorNorth;

	/// <summary>
	/// Right-facing door.
	/// </summary>
	public DoorView doorEast;

	/// <summary>
	/// Left-facing door.
	/// </summary>
	public DoorView doorWest;

	public void HideShelf () {
		// Scales the shelf flat on Y over 0.25 seconds, easing in.
		shelf.transform.DOScaleY (0f, 0.25f).SetEase (Ease.InQuad).OnComplete (delegate {
			// Deactivation waits for the tween to finish so the shrink stays visible.
			shelf.SetActive(false);
		});	
	}
}
