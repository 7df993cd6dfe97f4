/*
 * Base for stat trinkets: StartRoom does nothing, and AddMana adds to the mana slot indexed by a
 * block type.
 */
using UnityEngine;

[System.Serializable]
public class StatTrinket : TrinketElement {

    public StatTrinket() { }
    public void AddMana(Block.BlockType _mana, short _amount)
    {
        app.model.mana[(int)_mana] += _amount;
    }

    public override void StartRoom() { }
}
