/*
 * Sets up the scenery for the map model's current room. ChangeRoomBox shows the bone clue slot
 * picked from the room coordinates and activates the one box matching the room type. It then shows
 * that box's doors for the exits the model records, marks doors that lead to treasure rooms, and
 * resets them. OpenDoors later opens the doors of that same box, so ChangeRoomBox must run first.
 * ChangeFrame separately shows two randomly chosen camera frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxController : BumboElement
{
	/// <summary>
	/// The box activated by the last ChangeRoomBox call. It is null until then, and OpenDoors needs
	/// it to be set.
	/// </summary>
	private GameObject current_room;

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// A door is shown only when the current room's doors map has an exit in that direction; there
	/// is no south door. SetDoorType reads activeSelf, so the doors must be activated first.
	/// </summary>
	private void EnableTreasureDoors()
	{
		current_room.GetComponent<TreasureRoom>().doorNorth.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.N]);
		current_room.GetComponent<TreasureRoom>().doorEast.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.E]);
		current_room.GetComponent<TreasureRoom>().doorWest.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.W]);
		SetDoorType(current_room.GetComponent<TreasureRoom>().doorNorth, current_room.GetComponent<TreasureRoom>().doorEast, current_room.GetComponent<TreasureRoom>().doorWest);
	}

	private void EnableShopDoors()
	{
		current_room.GetComponent<ShopRoomView>().doorNorth.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.N]);
		current_room.GetComponent<ShopRoomView>().doorEast.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.E]);
		current_room.GetComponent<ShopRoomView>().doorWest.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.W]);
		SetDoorType(current_room.GetComponent<ShopRoomView>().doorNorth, current_room.GetComponent<ShopRoomView>().doorEast, current_room.GetComponent<ShopRoomView>().doorWest);
	}

	private void EnableEnemyDoors()
	{
		current_room.GetComponent<EnemyRoomView>().doorNorth.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.N]);
		current_room.GetComponent<EnemyRoomView>().doorEast.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.E]);
		current_room.GetComponent<EnemyRoomView>().doorWest.gameObject.SetActive(app.model.mapModel.currentRoom.doors[MapRoom.Direction.W]);
		SetDoorType(current_room.GetComponent<EnemyRoomView>().doorNorth, current_room.GetComponent<EnemyRoomView>().doorEast, current_room.GetComponent<EnemyRoomView>().doorWest);
	}

	/// <summary>
	/// Looks up the map cell behind each visible door: north is y+1, east is x+1 and west is x-1.
	/// The index is not bounds-checked, so a visible door must lead to a cell inside rooms.
	/// </summary>
	private void SetDoorType(DoorView _north, DoorView _east, DoorView _west)
	{
		if (_north.gameObject.activeSelf)
		{
			MapRoom.RoomType room = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y + 1].roomType;
			DoorView.DoorType doortype_n = DoorView.DoorType.Normal;
			// Only treasure neighbours get a distinct door; every other room type, shops included,
			// gets Normal.
			if (room == MapRoom.RoomType.Treasure)
				doortype_n = DoorView.DoorType.Treasure;
			_north.SetDoorType (doortype_n);
		}
		if (_east.gameObject.activeSelf)
		{
			MapRoom.RoomType room = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x + 1, app.model.mapModel.currentRoom.y].roomType;
			DoorView.DoorType doortype_e = DoorView.DoorType.Normal;
			if (room == MapRoom.RoomType.Treasure)
				doortype_e = DoorView.DoorType.Treasure;
			_east.SetDoorType (doortype_e);
		}
		if (_west.gameObject.activeSelf)
		{
			MapRoom.RoomType room = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x - 1, app.model.mapModel.currentRoom.y].roomType;
			DoorView.DoorType doortype_w = DoorView.DoorType.Normal;
			if (room == MapRoom.RoomType.Treasure)
				doortype_w = DoorView.DoorType.Treasure;
			_west.SetDoorType (doortype_w);
		}
	}

	public void ChangeRoomBox()
	{
		// Picks one clue slot from the sum of the coordinates. With 3 slots, room (2,4) gives 6 %
		// 3 = 0, so slot 0.
		int total = (app.model.mapModel.currentRoom.x + app.model.mapModel.currentRoom.y) % app.view.boneCluesInRoom.Length;

		for (short index = 0; index < app.view.boneCluesInRoom.Length; index++)
		{
			// All slots stay hidden when the room shows no clue. Otherwise only the chosen slot is
			// shown and given the winning bone index.
			if (!app.model.mapModel.currentRoom.showBoneClue || index != total)
				app.view.boneCluesInRoom[index].gameObject.SetActive(false);
			else
			{
				app.view.boneCluesInRoom [index].gameObject.SetActive (true);
				app.view.boneCluesInRoom [index].SetClue (app.model.boneGameModel.winningBoneIndex);
			}
		}

		// Each branch leaves exactly one of the six room boxes active and records it in
		// current_room.
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure)
		{
			app.view.boxes.enemyRoom1x5.SetActive (false);
			app.view.boxes.enemyRoom3x3.SetActive (false);
			app.view.boxes.enemyRoom5x3.SetActive (false);
			app.view.boxes.enemyRoom5x5.SetActive (false);
			app.view.boxes.treasureRoom.SetActive (true);
			app.view.boxes.shopRoom.SetActive (false);
			current_room = app.view.boxes.treasureRoom;
			
			EnableTreasureDoors ();
            // The doors are reset after activation, so the reused box starts each room with its
            // doors in their reset state.
            current_room.GetComponent<TreasureRoom>().doorNorth.ResetDoor();
            current_room.GetComponent<TreasureRoom>().doorEast.ResetDoor();
            current_room.GetComponent<TreasureRoom>().doorWest.ResetDoor();
        }
		else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Shop)
		{
			app.view.boxes.enemyRoom1x5.SetActive (false);
			app.view.boxes.enemyRoom3x3.SetActive (false);
			app.view.boxes.enemyRoom5x3.SetActive (false);
			app.view.boxes.enemyRoom5x5.SetActive (false);
			app.view.boxes.treasureRoom.SetActive (false);
			app.view.boxes.shopRoom.SetActive (true);
			current_room = app.view.boxes.shopRoom;
			EnableShopDoors ();
            current_room.GetComponent<ShopRoomView>().doorNorth.ResetDoor();
            current_room.GetComponent<ShopRoomView>().doorEast.ResetDoor();
            current_room.GetComponent<ShopRoomView>().doorWest.ResetDoor();
        }
		else
		{
			// Any room type other than treasure or shop uses the 3x3 enemy box. The 1x5, 5x3 and
			// 5x5 boxes are hidden in every branch of this method.
			app.view.boxes.enemyRoom1x5.SetActive (false);
			app.view.boxes.enemyRoom3x3.SetActive (true);
			app.view.boxes.enemyRoom5x3.SetActive (false);
			app.view.boxes.enemyRoom5x5.SetActive (false);
			app.view.boxes.treasureRoom.SetActive (false);
			app.view.boxes.shopRoom.SetActive (false);
			current_room = app.view.boxes.enemyRoom3x3;
			// The room light is set back to the default scheme before the doors are set up.
			current_room.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, 0, true);
			EnableEnemyDoors ();
            current_room.GetComponent<EnemyRoomView>().doorNorth.ResetDoor();
            current_room.GetComponent<EnemyRoomView>().doorEast.ResetDoor();
            current_room.GetComponent<EnemyRoomView>().doorWest.ResetDoor();
        }
	}

	/// <summary>
	/// Shows exactly two distinct camera frames and hides the rest. With fewer than two frames, the
	/// second draw indexes an empty list.
	/// </summary>
	public void ChangeFrame()
	{
		List<int> indexList = new List<int> ();

		//Fill the indexList with available positions
		for (short index = 0; index < app.view.cameraFrames.Length; index++)
			indexList.Add (index);

		//Randomly get two positions
		List<int> random_frame = new List<int> ();
		for (short index = 0; index < 2; index++)
		{
			int random_index = UnityEngine.Random.Range (0, indexList.Count);
			random_frame.Add (indexList [random_index]);
			// Removing the picked entry stops the second draw from repeating it. With 4 frames,
			// picking index 1 leaves [0,2,3] for the next draw.
			indexList.RemoveAt (random_index);
		}

		for (short index = 0; index < app.view.cameraFrames.Length; index++)
		{
			if (random_frame.IndexOf (index) >= 0)
				app.view.cameraFrames [index].SetActive (true);
			else
				app.view.cameraFrames [index].SetActive (false);
		}
	}

	/// <summary>
	/// Picks the view component by the model's current room type. That type must still match the
	/// box ChangeRoomBox activated, or GetComponent finds no such view. All three doors are opened
	/// whether or not they are shown.
	/// </summary>
	public void OpenDoors()
	{
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure) 
		{
			current_room.GetComponent<TreasureRoom>().doorNorth.OpenDoor();
			current_room.GetComponent<TreasureRoom>().doorEast.OpenDoor();
			current_room.GetComponent<TreasureRoom>().doorWest.OpenDoor();
		}
		else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Shop) 
		{
			current_room.GetComponent<ShopRoomView>().doorNorth.OpenDoor();
			current_room.GetComponent<ShopRoomView>().doorEast.OpenDoor();
			current_room.GetComponent<ShopRoomView>().doorWest.OpenDoor();
		}
		else 
		{
			current_room.GetComponent<EnemyRoomView>().doorNorth.OpenDoor();
			current_room.GetComponent<EnemyRoomView>().doorEast.OpenDoor();
			current_room.GetComponent<EnemyRoomView>().doorWest.OpenDoor();
		}
	}
}
