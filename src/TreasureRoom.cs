using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// View for the treasure room, which has a treasure chest (occaisionally)
/// and two items. These are set on <see cref="InitiateRoom"/>.
/// </summary>
public class TreasureRoom : BumboElement {

	/// <summary>
	/// The treasure chest in the room.
	/// </summary>
	public TreasureChest treasure;

	/// <summary>
	/// The pickup GameObject in the room.
	/// </summary>
	public GameObject pickup;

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

	/// <summary>
	/// The GameObject that stops two items occupying the same space in the room.
	/// </summary>
	public GameObject occupied;

	/// <summary>
	/// List of all pickup GameObjects in the room.
	/// </summary>
	List <GameObject> pickups = new List<GameObject> ();

	/// <summary>
	/// If a treasure chest is set to appear in the room.
	/// </summary>
	public bool treasureChest;

    /// <summary>
    /// Initiates the treasure room with two items chosen by the current floor.
    /// </summary>
	public void InitiateRoom () {
		// The chest's visibility follows treasureChest, which must be set before this call because
		// the pickup placement below reads it too.
		treasure.gameObject.SetActive (treasureChest);
		// Exclusion lists are filled as pickups are chosen so the second pickup cannot repeat the
		// first.
		List <SpellName> not_spells = new List<SpellName>();
		List <TrinketName> not_trinkets = new List<TrinketName>();
		// Clearing forgets earlier pickups for SetClickable only; it does not despawn or destroy
		// them.
		pickups.Clear ();

		// Floor 1 and any floor other than 2, 3 or 4 use the default case.
		switch (app.model.characterSheet.currentFloor) {
		default:
			// treasureNo picks one of two fixed category pairs per floor, e.g. floor 2, room 1
			// gives an Attack and a Defense spell.
			if (app.model.mapModel.currentRoom.treasureNo == 1) {
				not_spells = SetSpell(1, not_spells, SpellElement.SpellCategory.Puzzle);
				SetSpell (2, not_spells, SpellElement.SpellCategory.Defense);
			} else {
				not_spells = SetSpell(1, not_spells, SpellElement.SpellCategory.Use);
				SetSpell (2, not_spells, SpellElement.SpellCategory.Other);
			}
			break;
		case 2:
			if (app.model.mapModel.currentRoom.treasureNo == 1) {
				not_spells = SetSpell(1, not_spells, SpellElement.SpellCategory.Attack);
				SetSpell (2, not_spells, SpellElement.SpellCategory.Defense);
			} else {
				not_spells = SetSpell(1, not_spells, SpellElement.SpellCategory.Puzzle);
				SetSpell (2, not_spells, SpellElement.SpellCategory.Use);
			}
			break;
		case 3:
			if (app.model.mapModel.currentRoom.treasureNo == 1) {
				not_spells = SetSpell(1, not_spells, SpellElement.SpellCategory.Attack);
				SetSpell (2, not_spells, SpellElement.SpellCategory.Other);
			} else {
				not_spells = SetSpell(1, not_spells, SpellElement.SpellCategory.Puzzle);
				SetSpell (2, not_spells, SpellElement.SpellCategory.Use);
			}
			break;
		case 4:
			// On floor 4 each split is about one third: below 0.33 a spell and a trinket, below
			// 0.66 two trinkets, otherwise two spells.
			float rand = UnityEngine.Random.Range(0.0f, 1.0f);
			if(rand < 0.33f) {
				not_spells = SetSpell (1, not_spells);
				not_trinkets = SetTrinkets (2, not_trinkets);
			} else if (rand < 0.66f) {
				not_trinkets = SetTrinkets (1, not_trinkets);
				not_trinkets = SetTrinkets (2, not_trinkets);
			} else {
				not_spells = SetSpell (1, not_spells);
				not_spells = SetSpell (2, not_spells);
			}
			break;
		}
    }

	/// <summary>
	/// Wraps <see cref="GameObject.SendMessage"/> to set all the pickup GameObjects
	/// in the treasure room to either be clickable or not.
	/// </summary>
	/// <param name="_clickable">Boolean for attribute SetClickable.</param>
	public void SetClickable (bool _clickable) {
		// SendMessage needs a receiver named SetClickable on each pickup, or Unity logs an error
		// for that object.
		for (int i = 0; i < pickups.Count; i++) {
			pickups [i].SendMessage ("SetClickable", _clickable);
		}
    }

	/// <summary>
	/// Pools a spell pickup with a unique spell sprite, set to one of the two displaying pedestals
	/// dependant on _item_number. _not_spells is passed through to <see cref="SpellPickup.SetSpell(List{SpellName})"/> 
	/// and is appended with the chosen spell's SpellName.
	/// </summary>
	/// <returns>The updated not_spells.</returns>
	/// <param name="_item_number">Indicator for which pedestal to pool the spell at.</param>
	/// <param name="_not_spells">Not spell list.</param>
	List <SpellName> SetSpell (int _item_number, List <SpellName> _not_spells) {
		SpellPickup temp = PathologicalGames.PoolManager.Pools ["Spells"].Spawn ("Spell Pickup").GetComponent<SpellPickup>();
		// Item 1 always takes the first pedestal; item 2 is placed on the second only when no
		// chest is present.
		if (_item_number == 1) {
			temp.transform.position = new Vector3 (0.6937464f, 0.5f, -3.25763f);
			temp.transform.rotation = Quaternion.Euler (new Vector3 (0f, -142.53f, 0f));
		} else if (!treasureChest) {
			temp.transform.position = new Vector3 (-0.48f, 0.5f, -3.29f);
			temp.transform.rotation = Quaternion.Euler (new Vector3 (0f, 134f, 0f));
		}

		// An empty list goes through the overload with no exclusions.
		if (_not_spells.Count == 0) {
			_not_spells.Add (temp.SetSpell ());
		} else {
			_not_spells.Add (temp.SetSpell (_not_spells));
		}
		// Treasure room items are free.
		temp.SetPrice (0);

		// Item 2 is spawned and recorded even when hidden, so it still counts in pickups and in
		// the exclusion list.
		if (_item_number == 1 || !treasureChest) {
			temp.gameObject.SetActive (true);
		} else {
			temp.gameObject.SetActive (false);
		}

		// Pickups start unclickable; SetClickable turns them on later.
		temp.clickable = false;
		pickups.Add (temp.gameObject);
		return _not_spells;
	}

    /// <summary>
    /// Same as SetSpell above, with the random choice limited to one spell category.
    /// </summary>
    List <SpellName> SetSpell(int _item_number, List <SpellName> _not_spells, SpellElement.SpellCategory _category) {
		SpellPickup temp = PathologicalGames.PoolManager.Pools ["Spells"].Spawn ("Spell Pickup").GetComponent<SpellPickup>();
		if (_item_number == 1) {
			temp.transform.position = new Vector3 (0.6937464f, 0.5f, -3.25763f);
			temp.transform.rotation = Quaternion.Euler (new Vector3 (0f, -142.53f, 0f));
		} else if (!treasureChest) {
			temp.transform.position = new Vector3 (-0.48f, 0.5f, -3.29f);
			temp.transform.rotation = Quaternion.Euler (new Vector3 (0f, 134f, 0f));
		}

		if (_not_spells.Count == 0) {
			_not_spells.Add (temp.SetSpell (_category));
		} else {
			_not_spells.Add (temp.SetSpell (_category, _not_spells));
		}
		temp.SetPrice (0);

		if (_item_number == 1 || !treasureChest) {
			temp.gameObject.SetActive (true);
		} else {
			temp.gameObject.SetActive (false);
		}

		temp.clickable = false;
		pickups.Add (temp.gameObject);
		return _not_spells;
    }

	/// <summary>
	/// Instantiates a <i>Trinket Pickup</i> with a unique trinket sprite,
	/// set to one of the two displaying pedestals dependant on <c>_item_number</c>. <c>_not_trinkets</c> is
	/// passed through to <see cref="TrinketPickupView.SetTrinket(List{TrinketName}, int)"/> and is appended
	/// with the chosen trinket's name.
	/// </summary>
	/// <returns>The updated not_trinkets.</returns>
	/// <param name="_item_number">Indicator for which pedestal to place the trinket at.</param>
	/// <param name="_not_trinkets">Not trinket list.</param>
	List <TrinketName> SetTrinkets (int _item_number, List <TrinketName> _not_trinkets) {
		// Trinkets are instantiated from Resources rather than taken from the pool used for
		// spells.
		GameObject _temp = GameObject.Instantiate (Resources.Load ("Pickups/Trinket Pickup") as GameObject);
		if (_item_number == 1) {
			_temp.transform.position = new Vector3 (0.6937464f, 0.5f, -3.25763f);
			_temp.transform.rotation = Quaternion.Euler (new Vector3 (0f, -142.53f, 0f));
		} else if (!treasureChest) {
			_temp.transform.position = new Vector3 (-0.48f, 0.5f, -3.29f);
			_temp.transform.rotation = Quaternion.Euler (new Vector3 (0f, 134f, 0f));
		}

		// The trinket picker gets the exclusion list directly, even when empty, and returns the
		// chosen name.
		_not_trinkets.Add (_temp.GetComponent<TrinketPickupView> ().SetTrinket(_not_trinkets, 0));
		// SetPrice is sent by message, so the pickup prefab must have a receiver for it.
		_temp.SendMessage ("SetPrice", 0);

		if (_item_number == 1 || !treasureChest) {
			_temp.SetActive (true);
		} else {
			_temp.SetActive (false);
		}

		_temp.GetComponent<TrinketPickupView> ().clickable = false;
		pickups.Add (_temp);
		return _not_trinkets;
    }
}
