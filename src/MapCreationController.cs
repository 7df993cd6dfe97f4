/*
 * Builds the floor's grid of MapRoom cells in the shared map model and assigns each cell a role.
 * CreateMap handles the scripted cases: floor 0 gets a three-room tutorial row with one tutorial
 * layout, and higher floors get a fixed chain of six rooms plus enemy layouts read from a
 * per-floor data file. GenerateMap instead carves a random maze: a depth-first walk from a random
 * start, blocked by randomly avoided cells and recording each cell's step distance. It then marks
 * the farthest dead end as Boss and picks treasure and shop rooms from the other dead ends.
 * FillMapWithClosedRooms must run first to give every cell a room with no open doors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class MapCreationController : BumboElement
{
    private MapTestCanvas canvas;
    public int deadEndMin;
    private int roomCount = 1;
    public int mapCount;

    public float minimumMapCoverage;
    public int maxGenerations;

    private List<Vector2Int> deadEnds = new List<Vector2Int>();
    private List<Vector2Int> rooms = new List<Vector2Int>();

	public void CreateMap()
	{
		// Higher floors build a fixed chain: start (0,0), north to treasure (0,1), east to an
		// encounter (1,1), north to an encounter (1,2), east to treasure (2,2), then north to the
		// boss (2,3). mapSize must be at least 3 by 4.
		if(app.model.characterSheet.currentFloor > 0)
		{
			LoadRoomLayouts();
			app.model.mapModel.rooms = new MapRoom[app.model.mapModel.mapSize.x, app.model.mapModel.mapSize.y];
			FillMapWithClosedRooms();

			//start
			app.model.mapModel.rooms[0,0].roomType = MapRoom.RoomType.Start;
			app.model.mapModel.rooms[0,0].difficulty = 1;
			app.model.mapModel.rooms[0,0].cleared = false;
			app.model.mapModel.currentRoom = app.model.mapModel.rooms[0,0];
			// Doors are added one room at a time and are not mirrored onto the neighbour here.
			// Only the exit door and the west doors that are written explicitly exist.
			app.model.mapModel.rooms[0,0].AddDoor(MapRoom.Direction.N);
			app.model.mapModel.rooms[0,0].exitDirection = MapRoom.Direction.N;

			//first treasure room
			app.model.mapModel.rooms[0,1].roomType = MapRoom.RoomType.Treasure;
			app.model.mapModel.rooms[0,1].treasureNo = 1;
			if(app.model.characterSheet.currentFloor == 1)
			{
				app.model.mapModel.rooms[0,1].treasureRoomType = MapRoom.TreasureRoomType.Spell;
			}
			else if(app.model.characterSheet.currentFloor == 2)
			{
				app.model.mapModel.rooms[0,1].treasureRoomType = MapRoom.TreasureRoomType.Trinket;
			}
			else
			{
				app.model.mapModel.rooms[0,1].treasureRoomType = MapRoom.TreasureRoomType.Default;
			}
			app.model.mapModel.rooms[0,1].cleared = false;
			app.model.mapModel.rooms[0,1].AddDoor(MapRoom.Direction.E);
			app.model.mapModel.rooms[0,1].exitDirection = MapRoom.Direction.E;

			//first enemy encounter
			app.model.mapModel.rooms[1,1].roomType = MapRoom.RoomType.EnemyEncounter;
			app.model.mapModel.rooms[1,1].difficulty = 2;
			app.model.mapModel.rooms[1,1].cleared = false;
			app.model.mapModel.rooms[1,1].AddDoor(MapRoom.Direction.N);
			app.model.mapModel.rooms[1,1].exitDirection = MapRoom.Direction.N;
			app.model.mapModel.rooms[1,1].AddDoor(MapRoom.Direction.W);
			//second enemy encounter
			app.model.mapModel.rooms[1,2].roomType = MapRoom.RoomType.EnemyEncounter;
			app.model.mapModel.rooms[1,2].difficulty = 2;
			app.model.mapModel.rooms[1,2].cleared = false;
			app.model.mapModel.rooms[1,2].AddDoor(MapRoom.Direction.E);
			app.model.mapModel.rooms[1,2].exitDirection = MapRoom.Direction.E;

			//treasure area
			app.model.mapModel.rooms[2,2].roomType = MapRoom.RoomType.Treasure;
			app.model.mapModel.rooms[2,2].treasureNo = 2;
			app.model.mapModel.rooms[2,2].cleared = false;
			app.model.mapModel.rooms[2,2].AddDoor(MapRoom.Direction.N);
			app.model.mapModel.rooms[2,2].exitDirection = MapRoom.Direction.N;
			app.model.mapModel.rooms[2,2].AddDoor(MapRoom.Direction.W);
			//final room
			app.model.mapModel.rooms[2,3].roomType = MapRoom.RoomType.Boss;
			app.model.mapModel.rooms[2,3].cleared = false;
		}
		else //floor 0
		{
			// The layout dictionary is cleared first because Dictionary.Add throws when a key
			// already exists.
			app.model.mapModel.layouts.Clear();
			app.model.mapModel.layouts.Add("easy", new List<int>());
			app.model.mapModel.layouts.Add("normal", new List<int>());
			app.model.mapModel.layouts.Add("hard", new List<int>());
			// The tutorial has one layout with a single Tutorial enemy in the air grid. Index 0 is
			// added to all three difficulty lists, so every difficulty picks it.
			EnemyLayout layout1 = new EnemyLayout();
			layout1.groundEnemies = new List<List<EnemyName>>
				{
					new List<EnemyName> { EnemyName.None, EnemyName.None, EnemyName.None },
					new List<EnemyName> { EnemyName.None, EnemyName.None, EnemyName.None },
					new List<EnemyName> { EnemyName.None, EnemyName.None, EnemyName.None }
				};
			layout1.airEnemies = new List<List<EnemyName>>
				{
					new List<EnemyName> { EnemyName.None, EnemyName.Tutorial, EnemyName.None },
					new List<EnemyName> { EnemyName.None, EnemyName.None, EnemyName.None },
					new List<EnemyName> { EnemyName.None, EnemyName.None, EnemyName.None }
				};
			app.model.mapModel.roomData.Clear();
			app.model.mapModel.roomData.Add(layout1);
			app.model.mapModel.layouts["easy"].Add(0);
			app.model.mapModel.layouts["normal"].Add(0);
			app.model.mapModel.layouts["hard"].Add(0);
			app.model.mapModel.rooms = new MapRoom[app.model.mapModel.mapSize.x, app.model.mapModel.mapSize.y];
			FillMapWithClosedRooms();

			//start
			app.model.mapModel.rooms[2,2].roomType = MapRoom.RoomType.Start;
			app.model.mapModel.rooms[2,2].cleared = false;
			app.model.mapModel.rooms[2,2].AddDoor(MapRoom.Direction.E);
			app.model.mapModel.rooms[2,2].exitDirection = MapRoom.Direction.E;
			app.model.mapModel.currentRoom = app.model.mapModel.rooms[2,2];

			app.model.mapModel.rooms[3,2].roomType = MapRoom.RoomType.EnemyEncounter;
			app.model.mapModel.rooms[3,2].cleared = false;
			app.model.mapModel.rooms[3,2].AddDoor(MapRoom.Direction.E);
			app.model.mapModel.rooms[3,2].AddDoor(MapRoom.Direction.W);
			app.model.mapModel.rooms[3,2].exitDirection = MapRoom.Direction.E;

			app.model.mapModel.rooms[4,2].roomType = MapRoom.RoomType.EnemyEncounter;
			app.model.mapModel.rooms[4,2].cleared = false;
			app.model.mapModel.rooms[4,2].AddDoor(MapRoom.Direction.W);

			//no more combat rooms for floor 0
			app.model.mapModel.maxEnemyEncounters = 0;
		}
    }

    /// <summary>
    /// Returns the orthogonal cells within the grid that are still unvisited (distance -1) and not
    /// marked avoid, in the order west, east, then y-1 and y+1. An empty result means the walk
    /// cannot go further from this cell.
    /// </summary>
    public List<int[]> GetNeighbors(int _x, int _y)
    {
        List<int[]> neighbors = new List<int[]>();
        if (_x - 1 >= 0 && app.model.mapModel.rooms[_x - 1, _y].distance == -1 && !app.model.mapModel.rooms[_x - 1,_y].avoid)
        {
            neighbors.Add(new int[2] { _x - 1, _y });
        }
        if (_x + 1 < app.model.mapModel.mapSize.x && app.model.mapModel.rooms[_x + 1, _y].distance == -1 && !app.model.mapModel.rooms[_x + 1, _y].avoid)
        {
            neighbors.Add(new int[2] { _x + 1, _y });
        }
        if (_y - 1 >= 0 && app.model.mapModel.rooms[_x, _y - 1].distance == -1 && !app.model.mapModel.rooms[_x, _y - 1].avoid)
        {
            neighbors.Add(new int[2] { _x, _y - 1 });
        }
        if (_y + 1 < app.model.mapModel.mapSize.y && app.model.mapModel.rooms[_x, _y + 1].distance == -1 && !app.model.mapModel.rooms[_x, _y + 1].avoid)
        {
            neighbors.Add(new int[2] { _x, _y + 1 });
        }

        return neighbors;
    }

    /// <summary>
    /// Carves a random maze by depth-first walking from a random start cell. The walk advances to a
    /// random unvisited neighbour and opens doors on both sides. When it is stuck, it steps back to
    /// a cell one step closer until it is back at the start with no moves left. Each cell's
    /// distance holds its depth along the walk, which is later used to pick the boss room.
    /// </summary>
    public void GenerateMap()
    {
        app.model.mapModel.rooms = new MapRoom[app.model.mapModel.mapSize.x, app.model.mapModel.mapSize.y];
        FillMapWithClosedRooms();
        List<int[]> deadEnds = new List<int[]>();
        int[] furthestFromStartIndex = new int[2] { 0, 0 };
		int furthestFromStart = 0;
        List<int[]> treasureRooms = new List<int[]>();
        List<int[]> specialTreasureRooms = new List<int[]>();
		bool validMap = true;

        int[] currentRoom = new int[2] { Random.Range(0, app.model.mapModel.mapSize.x), Random.Range(0, app.model.mapModel.mapSize.y) };
        int currentRoomDistance = 0;

        app.model.mapModel.rooms[currentRoom[0], currentRoom[1]].roomType = MapRoom.RoomType.Start;
        app.model.mapModel.rooms[currentRoom[0], currentRoom[1]].cleared = true;
        app.model.mapModel.currentRoom = app.model.mapModel.rooms[currentRoom[0], currentRoom[1]];

        //add random avoids
        if (Random.Range(0f, 1f) < 0.5f)
        {
            for (int i = Random.Range(0,2); i < app.model.mapModel.mapSize.x; i = i + 2)
            {
                for (int j = 0; j < (int)(app.model.mapModel.mapSize.y*0.65f); j++)
                {
                    app.model.mapModel.rooms[i, Random.Range(0, app.model.mapModel.mapSize.y)].avoid = true;
                }
            }
        }
        else
        {
            for (int i = Random.Range(0, 2); i < app.model.mapModel.mapSize.y; i = i + 2)
            {
                for (int j = 0; j < (int)(app.model.mapModel.mapSize.x*0.65f); j++)
                {
                    app.model.mapModel.rooms[Random.Range(0, app.model.mapModel.mapSize.x), i].avoid = true;
                }
            }
        }

        List<int[]> neighbors = GetNeighbors(currentRoom[0], currentRoom[1]);

        // The loop ends only when the walk has backtracked to the start (distance 0) and the start
        // has no unvisited neighbours left.
        while (neighbors.Count != 0 || currentRoomDistance != 0)
        {
            bool deadEndPossible = false;
            // A cell gets its distance only the first time it is reached, so only a first visit
            // can count as a dead end. Cells reached again while backtracking keep their original
            // depth.
            if (app.model.mapModel.rooms[currentRoom[0],currentRoom[1]].distance == -1)
            {
                app.model.mapModel.rooms[currentRoom[0],currentRoom[1]].distance = currentRoomDistance;
                deadEndPossible = true;
            }

            if (neighbors.Count > 0)
            {
                int[] newRoom = neighbors[Random.Range(0, neighbors.Count)];

                // Doors are opened on both rooms so the passage can be used from either side. N
                // means y+1 and S means y-1.
                if (newRoom[0] < currentRoom[0])
                {
                    app.model.mapModel.rooms[currentRoom[0],currentRoom[1]].AddDoor(MapRoom.Direction.W);
                    app.model.mapModel.rooms[newRoom[0], newRoom[1]].AddDoor(MapRoom.Direction.E);
                }
                else if (newRoom[0] > currentRoom[0])
                {
                    app.model.mapModel.rooms[currentRoom[0], currentRoom[1]].AddDoor(MapRoom.Direction.E);
                    app.model.mapModel.rooms[newRoom[0], newRoom[1]].AddDoor(MapRoom.Direction.W);
                }

                if (newRoom[1] < currentRoom[1])
                {
                    app.model.mapModel.rooms[currentRoom[0], currentRoom[1]].AddDoor(MapRoom.Direction.S);
                    app.model.mapModel.rooms[newRoom[0], newRoom[1]].AddDoor(MapRoom.Direction.N);
                }
                else if (newRoom[1] > currentRoom[1])
                {
                    app.model.mapModel.rooms[currentRoom[0], currentRoom[1]].AddDoor(MapRoom.Direction.N);
                    app.model.mapModel.rooms[newRoom[0], newRoom[1]].AddDoor(MapRoom.Direction.S);
                }

                currentRoomDistance++;
                currentRoom = newRoom;
            }
            else
            {
                // A dead end is a cell with no way forward on its first visit. After each new one,
                // the two treasure rooms and the one shop are drawn again from all dead ends other
                // than the current farthest one, so only the choices made after the last dead end
                // remain.
                if (deadEndPossible)
                {
                    deadEnds.Add(new int[]{currentRoom[0], currentRoom[1]});
                    if (furthestFromStart < currentRoomDistance)
                    {
                        furthestFromStartIndex = new int[]{currentRoom[0], currentRoom[1]};
                        furthestFromStart = currentRoomDistance;
                    }

                    //get dead ends excluding furthest from start to select special treasure rooms
                    List<int[]> specialTreasureRoomOptions = new List<int[]>();
                    for (int i = 0; i < deadEnds.Count; i++)
                    {
                        if (deadEnds[i][0] != furthestFromStartIndex[0] || deadEnds[i][1] != furthestFromStartIndex[1])
                        {
                            specialTreasureRoomOptions.Add(deadEnds[i]);
                        }
                    }

                    //select random rooms from specialTreasureRoomOptions to be special treasure rooms
                    treasureRooms = new List<int[]>();
                    for (int i = 0; i < 2; i++)
                    {
                        if (specialTreasureRoomOptions.Count > 0)
                        {
                            int index = Random.Range(0, specialTreasureRoomOptions.Count);
                            treasureRooms.Add(specialTreasureRoomOptions[index]);
                            specialTreasureRoomOptions.RemoveAt(index);
                        }
                    }

					//select shop room
					specialTreasureRooms = new List<int[]>();
                    for (int i = 0; i < 1; i++)
                    {
                        if (specialTreasureRoomOptions.Count > 0)
                        {
                            int index = Random.Range(0, specialTreasureRoomOptions.Count);
                            specialTreasureRooms.Add(specialTreasureRoomOptions[index]);
                            specialTreasureRoomOptions.RemoveAt(index);
                        }
                    }
                }

                // Backtracking moves to the first adjacent cell, checking west, east, y-1 and y+1
                // in that order, whose distance is one less than the current depth, and then
                // lowers the depth by one.
                if (currentRoom[0] - 1 >= 0 && app.model.mapModel.rooms[currentRoom[0] - 1, currentRoom[1]].distance == currentRoomDistance - 1)
                {
                    currentRoom = new int[2] { currentRoom[0] - 1, currentRoom[1] };
                }
                else if (currentRoom[0] + 1 < app.model.mapModel.mapSize.x && app.model.mapModel.rooms[currentRoom[0] + 1, currentRoom[1]].distance == currentRoomDistance - 1)
                {
                    currentRoom = new int[2] { currentRoom[0] + 1, currentRoom[1] };
                }
                else if (currentRoom[1] - 1 >= 0 && app.model.mapModel.rooms[currentRoom[0], currentRoom[1] - 1].distance == currentRoomDistance - 1)
                {
                    currentRoom = new int[2] { currentRoom[0], currentRoom[1] - 1 };
                }
                else if (currentRoom[1] + 1 < app.model.mapModel.mapSize.y && app.model.mapModel.rooms[currentRoom[0], currentRoom[1] + 1].distance == currentRoomDistance - 1)
                {
                    currentRoom = new int[2] { currentRoom[0], currentRoom[1] + 1 };
                }

                currentRoomDistance--;
            }


            neighbors = GetNeighbors(currentRoom[0], currentRoom[1]);
        }
        
        // With fewer than two treasure candidates or no shop candidate, the whole map is generated
        // again. This call then skips assigning roles, because the new call rebuilds the rooms
        // array and assigns them itself.
        if(treasureRooms.Count < 2 || specialTreasureRooms.Count < 1)
		{
			GenerateMap();
			validMap = false;
		}

		if(validMap)
		{
			Debug.Log("dead ends: " + deadEnds.Count);

			// The dead end with the greatest depth becomes the boss room. If several share that
			// depth, the first one found wins.
			app.model.mapModel.rooms[furthestFromStartIndex[0],furthestFromStartIndex[1]].roomType = MapRoom.RoomType.Boss;
			for (int i = 0; i < treasureRooms.Count; i++)
			{
				app.model.mapModel.rooms[treasureRooms[i][0],treasureRooms[i][1]].roomType = MapRoom.RoomType.Treasure;
			}

			for (int i = 0; i < specialTreasureRooms.Count; i++)
			{
				app.model.mapModel.rooms[specialTreasureRooms[i][0],specialTreasureRooms[i][1]].roomType = MapRoom.RoomType.Shop;
			}

			// Encounters are spread in a staggered pattern: row i starts at column i%2 and steps
			// by (i%3)+1. Row 0 gives columns 0,1,2,…, row 1 gives 1,3,5,…, and row 2 gives
			// 0,3,6,…. Only cells still Default are changed.
			for (int i = 0; i < app.model.mapModel.mapSize.y; i ++)
			{
				int iStart = i % 2;
				for (int j = iStart; j < app.model.mapModel.mapSize.x; j += (i % 3) + 1)
				{
					if (app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Default)
					{
						app.model.mapModel.rooms[j, i].roomType = MapRoom.RoomType.EnemyEncounter;
					}
				}
			}

			// Dead ends left without a role also become encounters, so no dead end is an empty
			// room.
			for (int i = 0; i < deadEnds.Count; i++)
			{
				if (app.model.mapModel.rooms[deadEnds[i][0],deadEnds[i][1]].roomType == MapRoom.RoomType.Default)
				{
					app.model.mapModel.rooms[deadEnds[i][0],deadEnds[i][1]].roomType = MapRoom.RoomType.EnemyEncounter;
				}
			}
		}     
    }

    //path node scored by steps taken plus distance to target
    private class MapNode
    {
        public int x { get; set;}
        public int y { get; set;}
        public MapNode parent { get; set;}
        public int gCost { get; set;}
        public int fCost { get; set; }
        public int targetX { get; set; }
        public int targetY { get; set; }


        public MapNode(int _x, int _y, int _target_x, int _target_y)
        {
            x = _x;
            y = _y;
            // The root node starts with gCost 1, and each child adds 1 to its parent's gCost, so
            // gCost counts the nodes on the path including the root.
            gCost = 1;
            targetX = _target_x;
            targetY = _target_y;
            RecalculateFCost();
        }

        public MapNode(int _x, int _y, MapNode _parent, int _target_x, int _target_y)
        {
            x = _x;
            y = _y;
            targetX = _target_x;
            targetY = _target_y;
            ChangeParent(_parent);
        }

        //change parent and will recalculate gCost and fCost
        public void ChangeParent(MapNode _parent)
        {
            parent = _parent;
            gCost = 1 + parent.gCost;
            RecalculateFCost();
        }

        public void RecalculateFCost()
        {
            // For example, a node at (2,3) aiming at (5,1) with gCost 4 gets fCost 4 + 3 + 2 = 9.
            // A change of parent updates only this node, not nodes that already descend from it.
            fCost = gCost + ManhattanScore(x,y,targetX,targetY);
        }

        private int ManhattanScore(int node_1_x, int node_1_y, int node_2_x, int node_2_y)
        {
            return Mathf.Abs(node_1_x - node_2_x) + Mathf.Abs(node_1_y - node_2_y);
        }
    }

    private void FillMapWithClosedRooms()
    {
        for (short y = 0; y < app.model.mapModel.mapSize.y; y++)
        {
            for (short x = 0; x < app.model.mapModel.mapSize.x; x++)
            {
                // Each room gets its own new door dictionary with every direction closed, so
                // AddDoor on one room cannot change another room.
                Dictionary<MapRoom.Direction, bool> neighbor = new Dictionary<MapRoom.Direction, bool>() { {MapRoom.Direction.N, false},
                                                                                                            {MapRoom.Direction.W, false},
                                                                                                            {MapRoom.Direction.S, false},
                                                                                                            {MapRoom.Direction.E, false } };
                app.model.mapModel.rooms[x, y] = new MapRoom(x, y, neighbor);
            }
        }
    }

    public void LoadRoomLayouts()
    {
        BinaryFormatter bf = new BinaryFormatter();
        Debug.Log(Application.dataPath + "/layouts_floor_" + app.model.characterSheet.currentFloor + ".dat");
        // Layouts come from "layouts_floor_<floor>.dat" in Application.dataPath. If the file is
        // missing, the roomData already in the model is kept and indexed below.
        if (File.Exists(Application.dataPath + "/layouts_floor_" + app.model.characterSheet.currentFloor + ".dat"))
        {
            Debug.Log(Application.dataPath + "/layouts_floor_" + app.model.characterSheet.currentFloor + ".dat exists.");
            using (Stream st = File.Open(Application.dataPath + "/layouts_floor_" + app.model.characterSheet.currentFloor + ".dat", FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                LayoutSaveData layouts = (LayoutSaveData)bf.Deserialize(st);
                app.model.mapModel.roomData = layouts.rooms;
            }
        }
        
        app.model.mapModel.layouts.Clear();
        app.model.mapModel.layouts.Add("easy", new List<int>());
        app.model.mapModel.layouts.Add("normal", new List<int>());
        app.model.mapModel.layouts.Add("hard", new List<int>());
        // Layout indices are sorted by difficulty: 0 is easy, 1 is normal and 2 is hard, and any
        // other value is left out. Difficulties [1,0,2,1] give easy [1], normal [0,3] and hard
        // [2].
        for (short i = 0; i < app.model.mapModel.roomData.Count; i++)
        {
            switch(app.model.mapModel.roomData[i].difficulty)
            {
                case 0:
                    app.model.mapModel.layouts["easy"].Add(i);
                    break;
                case 1:
                    app.model.mapModel.layouts["normal"].Add(i);
                    break;
                case 2:
                    app.model.mapModel.layouts["hard"].Add(i);
                    break;
                default:
                    break;
            }
        }
    }
}
