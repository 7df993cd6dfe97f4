/*
 * Picks a map cell's tile from a texture atlas according to its room state, writing the offset and
 * a tint into the cell's material, then shrinks the cell and mirrors it for odd offsets. Each
 * state owns a list of candidate atlas offsets. The caller's offset plus a small random shift
 * chooses one entry, so neighbouring cells can show different tiles.
 */
using UnityEngine;

public class MapRoomView : BumboElement {
    public enum MapRoomState {
        NotARoom, Current, Unvisited, Visited, Treasure, Shop, Boss, HorizontalDoor, VerticalDoor
    }

    /// <summary>
    /// Atlas origin, used by NotARoom through the default branch.
    /// </summary>
    private Vector2 textureNoRoom = new Vector2(0.0f, 0.0f);

    /// <summary>
    /// Candidate offsets for plain rooms, in steps of one eighth; Unvisited and Visited both draw
    /// from this list and differ only in alpha.
    /// </summary>
    private Vector2[] textureRoom = {
      new Vector2(0.375f, -0.500f), new Vector2(0.500f, -0.125f), new Vector2(0.500f, -0.250f), new Vector2(0.500f, -0.375f),
      new Vector2(0.500f, -0.500f), new Vector2(0.625f, -0.125f), new Vector2(0.625f, -0.250f), new Vector2(0.625f, -0.375f),
      new Vector2(0.750f, -0.125f), new Vector2(0.750f, -0.250f)
    };
    private Vector2[] textureCurrentRoom = {
      new Vector2(0.125f, -0.375f), new Vector2(0.125f, -0.500f), new Vector2(0.250f, -0.375f), new Vector2(0.250f, -0.500f),
      new Vector2(0.375f, -0.375f)
    };
    private Vector2[] textureTreasureRoom = {
      new Vector2(0.000f, -0.875f), new Vector2(0.125f, -0.750f), new Vector2(0.125f, -0.875f), new Vector2(0.250f, -0.625f),
      new Vector2(0.250f, -0.875f), new Vector2(0.250f, -0.875f), new Vector2(0.375f, -0.625f), new Vector2(0.375f, -0.875f),
      new Vector2(0.375f, -0.875f), new Vector2(0.500f, -0.625f)
    };
    private Vector2[] textureShopRoom = {
      new Vector2(0.000f, -0.625f), new Vector2(0.000f, -0.750f), new Vector2(0.625f, -0.500f), new Vector2(0.750f, -0.375f),
      new Vector2(0.750f, -0.500f), new Vector2(0.875f, -0.125f), new Vector2(0.875f, -0.250f), new Vector2(0.875f, -0.375f),
      new Vector2(0.875f, -0.500f)
    };
    private Vector2[] textureBossRoom = {
      new Vector2(0.000f, -0.125f), new Vector2(0.000f, -0.250f), new Vector2(0.000f, -0.375f), new Vector2(0.000f, -0.500f),
      new Vector2(0.125f, -0.125f), new Vector2(0.125f, -0.250f), new Vector2(0.250f, -0.125f), new Vector2(0.250f, -0.250f),
      new Vector2(0.375f, -0.125f), new Vector2(0.375f, -0.250f)
    };
    /// <summary>
    /// Doors have a single tile, so any index taken modulo 1 is zero.
    /// </summary>
    private Vector2[] textureDoorHorizontal = {
      new Vector2(0.750f, -0.000f)
    };
    private Vector2[] textureDoorVertical = {
      new Vector2(0.875f, -0.000f)
    };

    /// <summary>
    /// _offset both seeds the tile choice and, by parity, decides the mirroring; repeated calls
    /// with the same offset can still give different tiles because of the random shift.
    /// </summary>
    public void SetRoomTexture(MapRoomState _state, int _offset = 0) {
        switch (_state) {
            default:
                // Reading material gives this renderer its own instance, so changes touch only
                // this cell; this branch sets no colour, so any tint from an earlier call stays.
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureNoRoom);
                break;
            case MapRoomState.Unvisited:
                // Starts at the middle of the list, adds _offset and a shift of -1, 0 or 1 (int
                // Random.Range excludes the upper bound), then wraps. With 10 entries and _offset
                // 3, 3 + 5 + shift gives 7, 8 or 9. For a nonnegative _offset, half the length
                // absorbs the -1; with a one-entry list, -1 % 1 is still 0.
                int UnvisitedOffset = (_offset + textureRoom.Length / 2 + Random.Range(-1, 2)) % textureRoom.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureRoom[UnvisitedOffset]);
                // Alpha 0.2 fades unvisited rooms; each other listed state sets full opacity.
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
                break;
            case MapRoomState.Visited:
                int VisitedOffset = (_offset + textureRoom.Length / 2 + Random.Range(-1, 2)) % textureRoom.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureRoom[VisitedOffset]);
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case MapRoomState.Current:
                int CurrentOffset = (_offset + textureCurrentRoom.Length / 2 + Random.Range(-1, 2)) % textureCurrentRoom.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureCurrentRoom[CurrentOffset]);
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case MapRoomState.Boss:
                int BossOffset = (_offset + textureBossRoom.Length / 2 + Random.Range(-1, 2)) % textureBossRoom.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureBossRoom[BossOffset]);
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case MapRoomState.Shop:
                int ShopOffset = (_offset + textureShopRoom.Length / 2 + Random.Range(-1, 2)) % textureShopRoom.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureShopRoom[ShopOffset]);
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case MapRoomState.Treasure:
                int TreasureOffset = (_offset + textureTreasureRoom.Length / 2 + Random.Range(-1, 2)) % textureTreasureRoom.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureTreasureRoom[TreasureOffset]);
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case MapRoomState.HorizontalDoor:
                int HorizontalDoorOffset = (_offset + textureDoorHorizontal.Length / 2 + Random.Range(-1, 2)) % textureDoorHorizontal.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureDoorHorizontal[HorizontalDoorOffset]);
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case MapRoomState.VerticalDoor:
                int VerticalDoorOffset = (_offset + textureDoorVertical.Length / 2 + Random.Range(-1, 2)) % textureDoorVertical.Length;
                GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", textureDoorVertical[VerticalDoorOffset]);
                GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
        }

        // Base scale is 0.25 on every axis; an odd _offset negates X to mirror the tile, so
        // _offset 3 gives (-0.25, 0.25, 0.25).
        gameObject.transform.localScale = new Vector3(0.5f * 0.5f * (_offset % 2 == 1 ? -1 : 1), 0.5f * 0.5f, 0.5f * 0.5f);
    }
}
