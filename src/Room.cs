/*
 * Holds one map room's position, door flags, type, visit state and enemy grids, plus the scene
 * object that shows it. createGameObject must run before offsetRooms or Center, since both move
 * that object.
 */
using UnityEngine;

[System.Serializable]
public class Room {
    public Vector2 position;
    public bool end;
    public bool n, e, s, w;

    public RoomType type;
    public enum RoomType { Default, Treasure, Secret, Boss, Casino };

    public GameObject gameObject;

    public int index;

    public int enemyLayout;

    private bool cleared;
    public bool Cleared {
        get { return cleared; }
        set { cleared = value; }
    }

    private bool visited;
    public bool Visited {
        get { return visited; }
        set { visited = value; }
    }

    private bool seen;
    public bool Seen {
        get { return seen; }
        set { seen = value; }
    }

    public EnemyName[,] groundEnemies;
    public EnemyName[,] airEnemies;

    public int width  = 3;
    public int depth = 3;
    
    /// <summary>
    /// Every door field starts at 666, and the constructor leaves it unchanged.
    /// </summary>
    public int doorNorth = 666;
    public int doorEast = 666;
    public int doorSouth = 666;
    public int doorWest = 666;
    
    public Room(float x, float y, bool _trap = false) {
        position = new Vector2(x, y);
    }

    /// <summary>
    /// Multiplies each coordinate rather than adding; a room at (2, 3) with offset (1.5, -1) ends
    /// at (3, -3), with z unchanged.
    /// </summary>
    public void offsetRooms(Vector2 offset) {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x * offset.x, gameObject.transform.position.y * offset.y, gameObject.transform.position.z);
    }

    // Centers rooms based on a vector2 representing the size of a room
    public void Center(Vector2 size) {
        // A size of (4, 2) moves the object 2 units left and 1 unit up.
        gameObject.transform.position = new Vector3(gameObject.transform.position.x - size.x / 2f, gameObject.transform.position.y + size.y / 2f, gameObject.transform.position.z); // centers the entire level
    }

    public void createGameObject() {
        // Loads the MapRoom prefab from a Resources folder and keeps the new instance as this
        // room's object.
        gameObject = Object.Instantiate(Resources.Load("MapRoom", typeof(GameObject))) as GameObject;
    }

    public void changeSize(int _width, int _depth) {
        width = _width;
        depth = _depth;
    }
}
