/*
 * Shows one of a Bumbo type's starting spells on the character select screen. On Start it spawns a
 * spell pickup from Resources as a child at zero local offset, turned 180 degrees about Y. It then
 * reads the entry at spellIndex from that type's starting spells in characterSheet and passes it
 * to the pickup along with its costs.
 */
using UnityEngine;

/// <summary>
/// Displays a spell that Bumbo's have by default
/// </summary>
public class BumboSelectSpellView : MonoBehaviour
{
    public CharacterSheet.BumboType bumboType;
    public int spellIndex;
    public CharacterSheet characterSheet;
    public SpellModel spellModel;

    void Start()
    {
        SpellPickup spell_pickup = (Instantiate(Resources.Load("Pickups/Spell Pickup")) as GameObject).GetComponent<SpellPickup>();
        spell_pickup.transform.parent = transform;
        spell_pickup.transform.localPosition = Vector3.zero;
        spell_pickup.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

        StartingSpell start_spell = characterSheet.bumboList[(int)bumboType].startingSpells[spellIndex];
        // The costs go in the order bone, a fixed 0, poop, booger, tooth, pee. Each int is cast to
        // short, so any cost outside short's range would wrap.
        spell_pickup.SetSpell(start_spell.spell,
            new short[]
            {
                (short)start_spell.boneCost,
                0,
                (short)start_spell.poopCost,
                (short)start_spell.boogerCost,
                (short)start_spell.toothCost,
                (short)start_spell.peeCost
            },
            spellModel);
    }
}
