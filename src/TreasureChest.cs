using UnityEngine;

/// <summary>
/// The treasure room's chest; the room shows or hides it by its treasureChest flag.
/// </summary>
public class TreasureChest : MonoBehaviour
{
}
