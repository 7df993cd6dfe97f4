using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings and state for the generated floor: grid size, encounter limits, the room grid and enemy
/// layouts.
/// </summary>
public class MapModel : BumboElement
{

    public Vector2Int mapSize;
    public int maxSize;

    //the number of ways a room is accessible
    public int minDeadEnds;

    //percent of rooms that will be enemy rooms
    public float enemyEncounterRatio;


    [HideInInspector]
    public int maxEnemyEncounters;
    public int enemyEncounters { get; set; }

    public MapRoom currentRoom;
    /// <summary>
    /// A 2D grid of rooms; currentRoom is the room the player is in.
    /// </summary>
    public MapRoom[,] rooms;

    public Dictionary<string, List<int>> layouts = new Dictionary<string, List<int>>();

    public List<EnemyLayout> roomData = new List<EnemyLayout>();

    //overrides random map creation at the start of a floor
    public bool overrideFirstRoom;
    /// <summary>
    /// Used only when overrideFirstRoom is true.
    /// </summary>
    public MapRoom.RoomType firstRoomType;

    public EnemyLayout currentRoomEnemyLayout;

    public MapModel()
    {

    }
}
