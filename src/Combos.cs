/// <summary>
/// Defines one Combo subclass per combo kind, and each constructor sets the level, amount and block
/// type that later code reads. ChoseColumnEvent, for instance, picks its attack event from the Type
/// of the first queued combo. All but PoopCombo store the given amount unchanged.
/// </summary>
public class BoneCombo : Combo
{
    public BoneCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        Amount = _amount;
        Type = Block.BlockType.Bone;
    }
}
public class HeartCombo : Combo
{
    public HeartCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        Amount = _amount;
        Type = Block.BlockType.Heart;
    }
}
public class PoopCombo : Combo
{
    public PoopCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        // The trinket bonus is added once, at construction, so a base amount of 3 with a bonus of
        // 1 stores 4.
        Amount = _amount + app.controller.trinketController.PoopComboValue();
        Type = Block.BlockType.Poop;
    }

}
public class BoogerCombo : Combo
{
    public BoogerCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        Amount = _amount;
        Type = Block.BlockType.Booger;
    }
}
public class SnotRocketCombo : Combo
{
    public SnotRocketCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        Amount = _amount;
        // Reports the Booger type, so ChoseColumnEvent starts a BoogerAttackEvent for it.
        Type = Block.BlockType.Booger;
    }
}
public class ToothCombo : Combo
{
    public ToothCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        Amount = _amount;
        Type = Block.BlockType.Tooth;
    }
}
public class PeeCombo : Combo
{
    public PeeCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        Amount = _amount;
        Type = Block.BlockType.Pee;
    }
}
public class CurseCombo : Combo
{
    public CurseCombo(Combo.Level _level, int _amount)
    {
        ComboLevel = _level;
        Amount = _amount;
        Type = Block.BlockType.Curse;
    }
}
public class FlickCombo : Combo
{
    public FlickCombo( int _amount)
    {
        // Flick combos take no level argument and are always Small.
        ComboLevel =  Combo.Level.Small;
        Amount = _amount;
        Type = Block.BlockType.Flick;
    }
}

/// <summary>
/// The scene's combo display, found by type when the GUI is set up.
/// </summary>
public class Combos : UnityEngine.MonoBehaviour
{
}
