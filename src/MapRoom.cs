/*
 * Holds one cell of a grid map: its coordinates, an open/closed flag for each compass door with a
 * running count of open doors, its room type and enemy grids, and flags for being cleared, visited
 * and seen. One constructor builds a room from a door dictionary and counts its open doors. The
 * other copies the position and doors of an existing room and resets the rest. AddDoor and
 * RemoveDoor change a door flag and adjust the count to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MapRoom
{
    #region Fields

    /// <summary>
    /// Both constructors read all four direction keys, so a dictionary missing any of them makes
    /// construction throw KeyNotFoundException.
    /// </summary>
    public Dictionary<Direction, bool> doors;
    public enum Direction
    {
        N, E, S, W
    }

    public enum RoomType
    {
        Default,
        Start,
        EnemyEncounter,
        BoneGame,
        Coin,
        Reward,
        Treasure,
        Shop,
        Boss,
        Entry,
        Empty
    }

    public enum TreasureRoomType
    {
        Default,
        Trinket,
        Spell
    }

    /// <summary>
    /// Field initializers run before either constructor body, so both enemy grids are created 3 by
    /// 3 unless these defaults change.
    /// </summary>
    public int width = 3;
    public int depth = 3;
    public bool avoid;
    public int difficulty;
    public Direction exitDirection;
    public int distance = -1;
    public int treasureNo;

    #endregion
    /// <summary>
    /// Door flags go into a new dictionary, so later door edits on either room leave the other
    /// unchanged; enemy grids start empty and the state flags reset.
    /// </summary>
    public MapRoom(MapRoom _map_room)
    {
        x = _map_room.x;
        y = _map_room.y;
        doorCount = _map_room.doorCount;
        doors = new Dictionary<Direction, bool>
        {
            { Direction.N, _map_room.doors[Direction.N] },
            { Direction.E, _map_room.doors[Direction.E] },
            { Direction.S, _map_room.doors[Direction.S] },
            { Direction.W, _map_room.doors[Direction.W] }
        };
        groundEnemies = new EnemyName[width, depth];
        airEnemies = new EnemyName[width, depth];
        cleared = false;
        visited = false;
        seen = false;
        showBoneClue = false;
        avoid = false;
        distance = -1;
    }

    public MapRoom(int _x, int _y, Dictionary<Direction, bool> _doors)
    {
        x = _x;
        y = _y;
        // The caller's dictionary is stored by reference, so later changes to it by the caller
        // show up here without updating doorCount.
        doors = _doors;
        // Counts the open doors, e.g. N and S true with E and W false gives 2.
        doorCount = (doors[Direction.N] ? 1 : 0) +
                   (doors[Direction.E] ? 1 : 0) +
                   (doors[Direction.S] ? 1 : 0) +
                   (doors[Direction.W] ? 1 : 0);
        groundEnemies = new EnemyName[width, depth];
        airEnemies = new EnemyName[width, depth];
        cleared = false;
        visited = false;
        seen = false;
        avoid = false;
        distance = -1;
    }

    #region Properties

    public int doorCount { get; set; }
    public int x { get; set; }
    public int y { get; set; }
    public RoomType roomType { get; set; }
    public TreasureRoomType treasureRoomType { get; set; }
    public bool cleared { get; set; }
    public bool visited { get; set; }
    public bool seen { get; set; }
    public int enemyLayout { get; set; }
    public EnemyName[,] groundEnemies { get; set; }
    public EnemyName[,] airEnemies { get; set; }
    public bool showBoneClue { get; set; }
    public bool[] coins { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// doorCount rises on every call, even when that door was already open, so it matches the open
    /// doors only while callers add closed doors.
    /// </summary>
    public void AddDoor(Direction _door_direction)
    {
        doors[_door_direction] = true;
        doorCount++;
    }

    /// <summary>
    /// A repeat call on a closed door still lowers doorCount, and it can go below zero.
    /// </summary>
    public void RemoveDoor(Direction _door_direction)
    {
        doors[_door_direction] = false;
        doorCount--;
    }

    #endregion
}
