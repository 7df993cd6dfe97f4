/*
 * Shows one of a Bumbo type's starting trinkets on the character select screen. On Start it spawns
 * a trinket pickup from Resources under this object, centred and turned 180 degrees about Y, and
 * gives it the trinket at trinketIndex in that type's starting trinkets.
 */
using UnityEngine;

/// <summary>
/// Displays a trinket that Bumbo's have by default
/// </summary>
public class BumboSelectTrinketView : MonoBehaviour
{
    public CharacterSheet.BumboType bumboType;
    public int trinketIndex;
    public CharacterSheet characterSheet;
    public TrinketModel trinketModel;

    void Start()
    {
        TrinketPickupView trinket_pickup = (Instantiate(Resources.Load("Pickups/Trinket Pickup")) as GameObject).GetComponent<TrinketPickupView>();
        trinket_pickup.transform.parent = transform;
        trinket_pickup.transform.localPosition = Vector3.zero;
        trinket_pickup.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

        trinket_pickup.SetTrinket(characterSheet.bumboList[(int)bumboType].startingTrinkets[trinketIndex], trinketModel);
    }
}
