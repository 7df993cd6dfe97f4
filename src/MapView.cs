/*
 * Builds a grid of minimap tiles from the map model's size, then redraws them from room state.
 * Start clones the room template once per cell, plus hidden door tiles between neighbors.
 * UpdateMap must run after Start, since it indexes those rows by the same column and row numbers.
 * Rooms sit at [column, row] in the model, while the view lists are indexed row first. Door tiles
 * are switched on as rooms are visited and are not hidden again here.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapView : BumboElement
{
    public MapRoomView mapRoomViewTemplate;
    public GameObject mapIllustration;
    /// <summary>
    /// mapRoomRow[row][column] holds room tiles; mapDoorXRow[row][k] is the door between columns k
    /// and k+1, and mapDoorYRow[k][column] is the door between rows k and k+1.
    /// </summary>
    public List<MapRoomViewRow> mapRoomRow;
    public List<MapRoomViewRow> mapDoorXRow;
    public List<MapRoomViewRow> mapDoorYRow;

    void Start()
    {
        mapRoomRow = new List<MapRoomViewRow>();
        // The grid is offset by half its size: with 5 columns, x starts at -0.625 and columns step
        // 0.25 up to 0.375. Rows step by 0.22 the same way.
        float x = -((float)app.model.mapModel.mapSize.x / 2f) * 0.25f;
        float y = -((float)app.model.mapModel.mapSize.y / 2f) * 0.22f;
        for (short i = 0; i < app.model.mapModel.mapSize.y; i++)
        {
            MapRoomViewRow row = new MapRoomViewRow();
            MapRoomViewRow doorRowX = new MapRoomViewRow();
            MapRoomViewRow doorRowY = new MapRoomViewRow();
            for (short j = 0; j < app.model.mapModel.mapSize.x; j++)
            {
                row.mapRoomView.Add(Instantiate(mapRoomViewTemplate, mapIllustration.transform));
                row.mapRoomView[row.mapRoomView.Count - 1].gameObject.SetActive(true);
                row.mapRoomView[row.mapRoomView.Count - 1].transform.localRotation = Quaternion.Euler(Vector3.zero);
                row.mapRoomView[row.mapRoomView.Count - 1].transform.localPosition = new Vector3(x + (j * 0.25f), y + (i * 0.22f), 0);
                // The first column has no western neighbor, so each row gets one fewer horizontal
                // door than rooms.
                if (j > 0)
                {
                    doorRowX.mapRoomView.Add(Instantiate(mapRoomViewTemplate, mapIllustration.transform));
                    doorRowX.mapRoomView[doorRowX.mapRoomView.Count - 1].transform.localRotation = Quaternion.Euler(Vector3.zero);
                    // The door sits halfway between this cell and the one to its left, 0.125 back
                    // from the cell's x.
                    doorRowX.mapRoomView[doorRowX.mapRoomView.Count - 1].transform.localPosition = new Vector3(x + (j * 0.25f) - 0.125f, y + (i * 0.22f), 0);
                    doorRowX.mapRoomView[doorRowX.mapRoomView.Count - 1].SetRoomTexture(MapRoomView.MapRoomState.HorizontalDoor);
                    doorRowX.mapRoomView[doorRowX.mapRoomView.Count - 1].gameObject.SetActive(false);
                    doorRowX.mapRoomView[doorRowX.mapRoomView.Count - 1].name = "Door Horizontal";
                }
                if (i > 0)
                {
                    doorRowY.mapRoomView.Add(Instantiate(mapRoomViewTemplate, mapIllustration.transform));
                    doorRowY.mapRoomView[doorRowY.mapRoomView.Count - 1].transform.localRotation = Quaternion.Euler(Vector3.zero);
                    // Vertical doors sit 0.11 below the cell, halfway to the row beneath.
                    doorRowY.mapRoomView[doorRowY.mapRoomView.Count - 1].transform.localPosition = new Vector3(x + (j * 0.25f), y + (i * 0.22f) - 0.11f, 0);
                    doorRowY.mapRoomView[doorRowY.mapRoomView.Count - 1].SetRoomTexture(MapRoomView.MapRoomState.VerticalDoor);
                    doorRowY.mapRoomView[doorRowY.mapRoomView.Count - 1].gameObject.SetActive(false);
                    doorRowY.mapRoomView[doorRowY.mapRoomView.Count - 1].name = "Door Vertical";
                }
            }
            mapRoomRow.Add(row);
            mapDoorXRow.Add(doorRowX);
            // Row 0 has no row beneath it, so vertical door rows start at row 1, and mapDoorYRow[i
            // - 1] holds the doors under row i.
            if (i > 0)
            {
                mapDoorYRow.Add(doorRowY);
            }
        }
    }

    public void UpdateMap()
    {
        for (short j = 0; j < app.model.mapModel.mapSize.x; j++)
        {
            for (short i = 0; i < app.model.mapModel.mapSize.y; i++)
            {
                // Rooms not yet seen, and seen rooms of any type not listed below, keep the
                // NotARoom texture.
                MapRoomView.MapRoomState roomState = MapRoomView.MapRoomState.NotARoom;
                // These types share the plain visited and unvisited textures, while other types
                // get their own.
                bool emptyOrNormal = app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Empty ||
                    app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.EnemyEncounter ||
                    app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.BoneGame ||
                    app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Reward ||
                    app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Coin ||
                    app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Start;
                if (app.model.mapModel.rooms[j, i].seen)
                {
                    // The current room wins over every other state.
                    if (app.model.mapModel.rooms[j, i] == app.model.mapModel.currentRoom)
                    {
                        roomState = MapRoomView.MapRoomState.Current;
                    }
                    else if (emptyOrNormal && !app.model.mapModel.rooms[j, i].visited)
                    {
                        roomState = MapRoomView.MapRoomState.Unvisited;
                    }
                    else if (emptyOrNormal)
                    {
                        roomState = MapRoomView.MapRoomState.Visited;
                    }
                    else if (app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Shop)
                    {
                        roomState = MapRoomView.MapRoomState.Shop;
                    }
                    else if (app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Treasure)
                    {
                        roomState = MapRoomView.MapRoomState.Treasure;
                    }
                    else if (app.model.mapModel.rooms[j, i].roomType == MapRoom.RoomType.Boss)
                    {
                        roomState = MapRoomView.MapRoomState.Boss;
                    }
                }
                // Only visited rooms reveal doors, and each edge check keeps the index inside the
                // door rows.
                if (app.model.mapModel.rooms[j, i].visited)
                {
                    // A west door at column j is the horizontal door to its left, stored at index
                    // j - 1.
                    if (j > 0 && app.model.mapModel.rooms[j, i].doors[MapRoom.Direction.W])
                    {
                        mapDoorXRow[i].mapRoomView[j - 1].gameObject.SetActive(true);
                    }
                    if (j < app.model.mapModel.mapSize.x - 1 && app.model.mapModel.rooms[j, i].doors[MapRoom.Direction.E])
                    {
                        mapDoorXRow[i].mapRoomView[j].gameObject.SetActive(true);
                    }
                    // South means row i - 1, so this door lies between rows i - 1 and i; north
                    // uses the door between rows i and i + 1.
                    if (i > 0 && app.model.mapModel.rooms[j, i].doors[MapRoom.Direction.S])
                    {
                        mapDoorYRow[i - 1].mapRoomView[j].gameObject.SetActive(true);
                    }
                    if (i < app.model.mapModel.mapSize.y - 1 && app.model.mapModel.rooms[j, i].doors[MapRoom.Direction.N])
                    {
                        mapDoorYRow[i].mapRoomView[j].gameObject.SetActive(true);
                    }
                }
                mapRoomRow[i].mapRoomView[j].SetRoomTexture(roomState);
            }
        }
    }
}
