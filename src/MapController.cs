/*
 * Sets the map model's current room. Also provides a helper that lists a room's grid neighbours
 * inside the map whose count in a per-cell grid is still below 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapController : BumboElement 
{
	private Dictionary <string,Dictionary <string, List <int>>> layouts = new Dictionary<string, Dictionary<string, List<int>>>();

	public MapController ()
	{
	}

	public void BuildLevel()
	{
	}

	/// <summary>
	/// Checks up, down, right and left, in that order, on a grid indexed [x][y]. A room at (0,0) on
	/// a 3x3 map can only yield (0,1) and (1,0), each kept only while its count is below 2.
	/// </summary>
	private List <Vector2> possibleDirections (Room room, List <List<int>> available_realestate)
	{
		List<Vector2> available = new List<Vector2> ();
		if ((room.position.y + 1) < app.model.mapModel.mapSize.y)
			if (available_realestate [(int)room.position.x][(int)room.position.y + 1] < 2)
				available.Add (new Vector2 ((int)room.position.x, (int)room.position.y + 1));
		if ((room.position.y - 1) >= 0)
			if (available_realestate [(int)room.position.x][(int)room.position.y - 1] < 2)
				available.Add (new Vector2 ((int)room.position.x, (int)room.position.y - 1));
		if ((room.position.x + 1) < app.model.mapModel.mapSize.x)
			if (available_realestate [(int)room.position.x + 1][(int)room.position.y] < 2)
				available.Add (new Vector2 ((int)room.position.x + 1, (int)room.position.y));
		if ((room.position.x - 1) >= 0)
			if (available_realestate [(int)room.position.x - 1][(int)room.position.y] < 2)
				available.Add (new Vector2 ((int)room.position.x - 1, (int)room.position.y));
		return available;
	}

	public void SetCurrentRoom(MapRoom _room)
	{
		app.model.mapModel.currentRoom = _room;
	}
}
