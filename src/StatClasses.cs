/*
 * Defines concrete trinkets. Each one is a small subclass of StatTrinket, SpecialTrinket or
 * SpellModTrinket whose constructor sets its identity, display name, icon position and category,
 * and which overrides one or a few hooks. Passive trinkets only return a constant, a flag or a
 * fraction from a query hook such as ExtraCoins, WildTileOnKill or AddToDex, and their callers
 * decide how to use it. Active trinkets act inside event hooks such as StartRound, StartRoom,
 * OnHurt, RewardKill or EndRound by writing to app.model and calling app.controller. Most mana
 * grants fill a six-slot short array indexed by a cast block or mana type, may scale it by
 * trinketController.EffectMultiplier(), and then call UpdateMana, ShowManaGain and SetActiveSpells
 * in that order. TurtleShellTrinket and BloodBagTrinket keep per-instance state that their room
 * and round hooks clear.
 */
using System.Collections.Generic;
using UnityEngine;

#region MANA

[System.Serializable]
public class ToiletSeatTrinket : StatTrinket
{
    /// <summary>
    /// Like every constructor here, it only sets descriptive fields; the trinket's behaviour lives
    /// entirely in its overrides.
    /// </summary>
    public ToiletSeatTrinket()
    {
        trinketName = TrinketName.ToiletSeat;
        Name = "获得黄魔力";
        IconPosition = new Vector2(0, 1);
        Category = TrinketCategory.Stat;
    }

    public override void StartRound()
    {
        // At each round start, grants Pee-type mana equal to the trinket controller's current
        // effect multiplier, narrowed to short for AddMana; with a multiplier of 2, two Pee mana
        // are added.
        AddMana(Block.BlockType.Pee, (short)app.controller.trinketController.EffectMultiplier());
    }
}

[System.Serializable]
public class TurdyTrinket : StatTrinket
{
    public TurdyTrinket()
    {
        trinketName = TrinketName.Turdy;
        Name = "获得棕魔力";
        IconPosition = new Vector2(1, 1);
        Category = TrinketCategory.Stat;
    }

    public override void StartRound()
    {
        // Same pattern as ToiletSeatTrinket, but the mana goes to Block.BlockType.Poop.
        AddMana(Block.BlockType.Poop, (short)app.controller.trinketController.EffectMultiplier());
    }
}

[System.Serializable]
public class ChickenBoneTrinket : StatTrinket
{
    public ChickenBoneTrinket()
    {
        trinketName = TrinketName.ChickenBone;
        Name = "获得白魔力";
        IconPosition = new Vector2(2, 1);
        Category = TrinketCategory.Stat;
    }

    public override void StartRound()
    {
        // Same pattern as ToiletSeatTrinket, but the mana goes to Block.BlockType.Bone.
        AddMana(Block.BlockType.Bone, (short)app.controller.trinketController.EffectMultiplier());
    }
}

[System.Serializable]
public class FalseTeethTrinket : StatTrinket
{
    public FalseTeethTrinket()
    {
        trinketName = TrinketName.FalseTeeth;
        Name = "获得灰魔力";
        IconPosition = new Vector2(3, 1);
        Category = TrinketCategory.Stat;
    }

    public override void StartRound()
    {
        // Same pattern as ToiletSeatTrinket, but the mana goes to Block.BlockType.Tooth.
        AddMana(Block.BlockType.Tooth, (short)app.controller.trinketController.EffectMultiplier());
    }
}

[System.Serializable]
public class UsedTissueTrinket : StatTrinket
{
    public UsedTissueTrinket()
    {
        trinketName = TrinketName.UsedTissue;
        Name = "获得绿魔力";
        IconPosition = new Vector2(4, 1);
        Category = TrinketCategory.Stat;
    }

    public override void StartRound()
    {
        // Same pattern as ToiletSeatTrinket, but the mana goes to Block.BlockType.Booger.
        AddMana(Block.BlockType.Booger, (short)app.controller.trinketController.EffectMultiplier());
    }
}

#endregion

#region PUZZLE

[System.Serializable]
public class RibTrinket : StatTrinket
{
    public RibTrinket()
    {
        trinketName = TrinketName.Rib;
        Name = "More White Tiles";
        IconPosition = new Vector2(2, 0);
        Category = TrinketCategory.Puzzle;
    }

    /// <summary>
    /// Returns extra starting tiles per slot in a fresh six-slot array. Slots left unset stay 0, so
    /// only one tile kind gains tiles.
    /// </summary>
    public override int[] StartingBlocks()
    {
        int[] _add = new int[6];
        // Unity's integer Random.Range excludes its upper bound, so slot 0 receives 2, 3 or 4 and
        // never 5.
        _add[ 0 ] = Random.Range( 2, 5 );
        return _add;
    }
}

[System.Serializable]
public class HeartLocketTrinket : StatTrinket
{
    public HeartLocketTrinket()
    {
        trinketName = TrinketName.HeartLocket;
        Name = "More Red Tiles";
        IconPosition = new Vector2(0, 0);
        Category = TrinketCategory.Puzzle;
    }

    public override int[] StartingBlocks()
    {
        int[] _add = new int[6];
        // Same shape as RibTrinket, but the 2–4 bonus goes to slot 1.
        _add[ 1 ] = Random.Range( 2, 5 );

        return _add;
    }
}

[System.Serializable]
public class PlungerTrinket : StatTrinket
{
    public PlungerTrinket()
    {
        trinketName = TrinketName.Plunger;
        Name = "More Brown Tiles";
        IconPosition = new Vector2(1, 0);
        Category = TrinketCategory.Puzzle;
    }

    public override int[] StartingBlocks()
    {
        int[] _add = new int[6];
        // Same shape as RibTrinket, but the 2–4 bonus goes to slot 2.
        _add[ 2 ] = Random.Range( 2, 5 );

        return _add;
    }
}

[System.Serializable]
public class NoseGoblinTrinket : StatTrinket
{
    public NoseGoblinTrinket()
    {
        trinketName = TrinketName.NoseGoblin;
        Name = "More Green Tiles";
        IconPosition = new Vector2(3, 0);
        Category = TrinketCategory.Puzzle;
    }

    public override int[] StartingBlocks()
    {
        int[] _add = new int[6];
        // Same shape as RibTrinket, but the 2–4 bonus goes to slot 3.
        _add[ 3 ] = Random.Range( 2, 5 );
        return _add;
    }
}

[System.Serializable]
public class OldToothTrinket : StatTrinket
{
    public OldToothTrinket()
    {
        trinketName = TrinketName.OldTooth;
        Name = "More Grey Tiles";
        IconPosition = new Vector2(4, 0);
        Category = TrinketCategory.Puzzle;
    }

    public override int[] StartingBlocks()
    {
        int[] _add = new int[6];
        // Same shape as RibTrinket, but the 2–4 bonus goes to slot 4.
        _add[ 4 ] = Random.Range( 2, 5 );
        return _add;
    }
}

[System.Serializable]
public class SampleTrinket : StatTrinket
{
    public SampleTrinket()
    {
        trinketName = TrinketName.Sample;
        Name = "More Yellow Tiles";
        IconPosition = new Vector2(5, 0);
        Category = TrinketCategory.Puzzle;
    }

    public override int[] StartingBlocks()
    {
        int[] _add = new int[6];
	// Same shape as RibTrinket, but the 2–4 bonus goes to slot 5.
	_add[ 5 ] = Random.Range( 2, 5 );
        return _add;
    }
}

[System.Serializable]
public class CoinPurseTrinket : StatTrinket
{
    public CoinPurseTrinket()
    {
        trinketName = TrinketName.CoinPurse;
        Name = "More Coin Rewards";
        IconPosition = new Vector2(0, 1);
        Category = TrinketCategory.Puzzle;
    }

    public override int ExtraCoins()
    {
        // A flat 1 that is not scaled by the effect multiplier here; any scaling is up to the
        // caller.
        return 1;
    }
}

[System.Serializable]
public class PuzzlePieceTrinket : StatTrinket
{
    public PuzzlePieceTrinket()
    {
        trinketName = TrinketName.PuzzlePiece;
        Name = "Wilds Give More Mana";
        IconPosition = new Vector2(1, 1);
        Category = TrinketCategory.Puzzle;
    }

    public override short[] ManaOnWild()
    {
        // A new array of six ones is built on every call, so a caller that edits the result does
        // not change later calls.
        return new short[]{1,1,1,1,1,1};
    }
}

[System.Serializable]
public class ThreeDollarBillTrinket : StatTrinket
{
    public ThreeDollarBillTrinket()
    {
        trinketName = TrinketName.ThreeDollarBill;
        Name = "Start With A Wild";
        IconPosition = new Vector2(2, 1);
        Category = TrinketCategory.Puzzle;
    }

    public override int AddWildOnStart()
    {
        // Returns a count of 1, not a flag; the caller reads it as a number.
        return 1;
    }
}

[System.Serializable]
public class RatHeartTrinket : StatTrinket
{
    public RatHeartTrinket()
    {
        trinketName = TrinketName.RatHeart;
        Name = "May Gain Soul Hearts";
        IconPosition = new Vector2(5, 1);
        Category = TrinketCategory.Puzzle;
    }

    public override void StartRoom()
    {
        // Random.Range(0f, 1f) is compared with < 0.25f, so each room start succeeds about one
        // time in four, and each room rolls again independently.
        if (UnityEngine.Random.Range(0f, 1f) < 0.25f)
        {
            // On success, passes (0, 0.5f) to modifyHealth on the HealthController component
            // attached to the hearts view object.
            app.view.hearts.GetComponent<HealthController>().modifyHealth(0, 0.5f);
        }
    }
}

[System.Serializable]
public class MagnetTrinket : StatTrinket
{
    public MagnetTrinket()
    {
        trinketName = TrinketName.Magnet;
        Name = "May Gain More Coins";
        IconPosition = new Vector2(0, 2);
        Category = TrinketCategory.Puzzle;
    }

    public override float DoubleReward()
    {
        // Returns a fraction near one third rather than an amount; the caller decides how it is
        // rolled or applied.
        return 0.3333f;
    }
}

[System.Serializable]
public class PinkyTrinket : StatTrinket
{
    public PinkyTrinket()
    {
        trinketName = TrinketName.Pinky;
        Name = "May Gain Wilds On Kills";
        IconPosition = new Vector2(0, 3);
        Category = TrinketCategory.Puzzle;
    }

    public override float WildTileOnKill()
    {
        // Same one-third fraction as MagnetTrinket, read through the WildTileOnKill hook.
        return 0.3333f;
    }
}

[System.Serializable]
public class EggBeaterTrinket : StatTrinket
{
    public EggBeaterTrinket()
    {
        trinketName = TrinketName.EggBeater;
        Name = "Kills Reroll Board";
        IconPosition = new Vector2(5, 2);
        Category = TrinketCategory.Puzzle;
    }

    public override bool ShuffleOnKill()
    {
        return true;
    }
}

[System.Serializable]
public class WhiteCandleTrinket : StatTrinket
{
    public WhiteCandleTrinket()
    {
        trinketName = TrinketName.WhiteCandle;
        Name = "Remove Curse Tiles";
        IconPosition = new Vector2(4, 2);
        Category = TrinketCategory.Puzzle;
    }

    public override float RemoveCurseOnRoundStart()
    {
        // Returns the float 1 rather than a bool, so the caller treats it as a numeric value.
        return 1;
    }
}

[System.Serializable]
public class ButterBeanTrinket : StatTrinket
{
    public ButterBeanTrinket()
    {
        trinketName = TrinketName.ButterBean;
        Name = "Knockback Enemies";
        IconPosition = new Vector2(3, 2);
        Category = TrinketCategory.Puzzle;
    }

    public override bool TootAtRoomStart()
    {
        return true;
    }
}

#endregion

#region SPECIAL

[System.Serializable]
public class NineVoltTrinket : SpecialTrinket
{
    public NineVoltTrinket()
    {
        trinketName = TrinketName.NineVolt;
        Name = "items may gain charges";
        IconPosition = new Vector2(0, 0);
        Category = TrinketCategory.Special;
    }

    public override float RechargeOnSpell()
    {
        // A fraction of 0.25 returned from the RechargeOnSpell hook; this class applies no roll of
        // its own.
        return 0.25f;
    }
}

[System.Serializable]
public class GoodieBagTrinket : SpecialTrinket
{
    public GoodieBagTrinket()
    {
        trinketName = TrinketName.GoodieBag;
        Name = "Goodie Bag";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Special;
    }

    /// <summary>
    /// Runs at every room start and gives a fixed mana grant before play begins.
    /// </summary>
    public override void StartRoom()
    {
        List<ManaType> selections = new List<ManaType>
            { ManaType.Bone, ManaType.Booger, ManaType.Pee, ManaType.Poop, ManaType.Tooth };
        short[] _addMana = new short[6];

        for (int i = 0; i < selections.Count; i++)
        {
            // Each listed type is assigned 2, not incremented, so every listed slot gets exactly 2
            // no matter the effect multiplier. Any array slot that no listed ManaType maps to
            // stays 0.
            _addMana[ (int)selections[ i ] ] =  2 ;
        }

        // The mana is updated before the gain is shown and before the spells are refreshed, so the
        // refresh sees the new totals. SmallBoxTrinket and the other mana trinkets use the same
        // order.
        app.controller.UpdateMana(_addMana, false);
        app.controller.ShowManaGain();
        app.controller.SetActiveSpells(true, true);
    }
}

[System.Serializable]
public class FractureTrinket : SpecialTrinket
{
    public FractureTrinket()
    {
        trinketName = TrinketName.Fracture;
        Name = "Free Bone Throw";
        IconPosition = new Vector2(4, 1);
        Category = TrinketCategory.Special;
    }

    public override bool BoneAtRoomStart()
    {
        return true;
    }
}

[System.Serializable]
public class GooberTrinket : SpecialTrinket
{
    public GooberTrinket()
    {
        trinketName = TrinketName.Goober;
        Name = "Free Booger Throw";
        IconPosition = new Vector2(5, 1);
        Category = TrinketCategory.Special;
    }

    public override bool BoogerAtRoomStart()
    {
        return true;
    }
}

[System.Serializable]
public class ColostomyBagTrinket : SpecialTrinket
{
    public ColostomyBagTrinket()
    {
        trinketName = TrinketName.ColostomyBag;
        Name = "Free Poop Throw";
        IconPosition = new Vector2(0, 2);
        Category = TrinketCategory.Special;
    }

    public override bool PoopAtRoomStart()
    {
        return true;
    }
}

[System.Serializable]
public class StrayBarbTrinket : SpecialTrinket
{
    public StrayBarbTrinket()
    {
        trinketName = TrinketName.StrayBarb;
        Name = "Enemies May Take Damage";
        IconPosition = new Vector2(1, 2);
        Category = TrinketCategory.Special;
    }

    public override float ChanceForCounterAttack()
    {
        // A 0.1 fraction; the counter-attack roll itself happens in the caller.
        return 0.1f;
    }
}

[System.Serializable]
public class FeatherTrinket : SpecialTrinket
{
    public FeatherTrinket()
    {
        trinketName = TrinketName.Feather;
        Name = "Free Spell at Low HP";
        IconPosition = new Vector2(2, 2);
        Category = TrinketCategory.Special;
    }

    /// <summary>
    /// Gathers every spell that is not ready, gives one of them at random a free cast through
    /// CostOverride, and then refreshes spell activity.
    /// </summary>
    public override void AtHalfHeart()
    {
        List<SpellElement> _cheapSpells = new List<SpellElement>();

        for (short i = 0; i < app.model.characterSheet.spells.Count; i++)
        {
            // Only spells that report not ready are candidates, so a spell that can already be
            // cast never takes the free cast.
            if (!app.model.characterSheet.spells[i].IsReady())
            {
                _cheapSpells.Add(app.model.characterSheet.spells[i]);
            }
        }

        if (_cheapSpells.Count > 0)
        {
            //activate spell
            int _tempNum = Random.Range(0, _cheapSpells.Count);
            _cheapSpells[_tempNum].CostOverride = true;
        }

        // Runs even when no spell was chosen, so the spell UI is refreshed in both cases.
        app.controller.SetActiveSpells(true, true);
    }
}

[System.Serializable]
public class CurioTrinket : SpecialTrinket
{
    public CurioTrinket()
    {
        trinketName = TrinketName.Curio;
        Name = "Doubles Trinket Effects";
        IconPosition = new Vector2(2, 3);
        Category = TrinketCategory.Special;
    }

    public override int EffectMultiplier()
    {
        // Returns 1 from the EffectMultiplier hook. How this combines into
        // trinketController.EffectMultiplier(), which the other trinkets read, is decided by the
        // controller.
        return 1;
    }
}

[System.Serializable]
public class SwallowedPennyTrinket : SpecialTrinket
{
    public SwallowedPennyTrinket()
    {
        trinketName = TrinketName.SwallowedPenny;
        Name = "Gain $ on HP Loss";
        IconPosition = new Vector2(5, 0);
        Category = TrinketCategory.Special;
        texturePage = 1;
    }

    public override float CoinOnHurt()
    {
        // Like several Special trinkets, this class also sets texturePage = 1, which together with
        // IconPosition picks its icon; icon positions repeat across trinkets.
        return 0.25f;
    }
}

[System.Serializable]
public class BlackMagicTrinket : SpecialTrinket
{
    public BlackMagicTrinket()
    {
        trinketName = TrinketName.BlackMagic;
        Name = "Attack with Curse Tiles";
        IconPosition = new Vector2(4, 0);
        Category = TrinketCategory.Special;
        texturePage = 1;
    }

    public override float HurtAllOnCurseMatch()
    {
        // Returns 3 as a float from the HurtAllOnCurseMatch hook; the caller decides how it is
        // used.
        return 3;
    }
}

[System.Serializable]
public class PinkBowTrinket : SpecialTrinket
{
    public PinkBowTrinket()
    {
        trinketName = TrinketName.PinkBow;
        Name = "Gain Soul Hearts";
        IconPosition = new Vector2(2, 0);
        Category = TrinketCategory.Special;
        texturePage = 1;
    }

    public override void EndChapter()
    {
        // At each chapter end, adds soul hearts equal to the effect multiplier, then UpdateHearts
        // redraws the hearts view to show the new total.
        app.model.characterSheet.soulHearts += app.controller.trinketController.EffectMultiplier();
        app.view.hearts.GetComponent<HealthController>().UpdateHearts();
    }
}

[System.Serializable]
public class BlackCandleTrinket : SpecialTrinket
{
    public BlackCandleTrinket()
    {
        trinketName = TrinketName.BlackCandle;
        Name = "Curse Tiles Don't Damage";
        IconPosition = new Vector2(1, 0);
        Category = TrinketCategory.Special;
        texturePage = 1;
    }

    public override bool NurfCurse()
    {
        // A plain flag; the caller decides what it suppresses.
        return true;
    }
}

[System.Serializable]
public class IBSTrinket : SpecialTrinket
{
    public IBSTrinket()
    {
        trinketName = TrinketName.IBS;
        Name = "Bigger Poops!";
        IconPosition = new Vector2(2, 0);
        Category = TrinketCategory.Special;
        texturePage = 1;
    }

    public override int PoopComboValue()
    {
        // Returns 1 for the caller to add to poop combos.
        return 1;
    }
}

[System.Serializable]
public class OneUpTrinket : SpecialTrinket
{
    public OneUpTrinket()
    {
        trinketName = TrinketName.OneUp;
        Name = "1up!";
        IconPosition = new Vector2(0, 0);
        Category = TrinketCategory.Special;
        texturePage = 1;
    }

    public override bool InsteadOfDeath()
    {
        // Restores hit points and soul hearts to the character's base values, redraws the hearts,
        // and returns true so the caller knows this trinket handled the death.
        app.model.characterSheet.hitPoints = app.model.characterSheet.bumboBaseInfo.hitPoints;
        app.model.characterSheet.soulHearts = app.model.characterSheet.bumboBaseInfo.soulHearts;
        app.view.hearts.GetComponent<HealthController>().UpdateHearts();
        return true;
    }
}

#endregion

#region ROOM

[System.Serializable]
public class CurvedHornTrinket : StatTrinket
{
    /// <summary>
    /// Sets only descriptive fields and overrides no hook, so the trinket adds no behaviour of its
    /// own.
    /// </summary>
    public CurvedHornTrinket()
    {
        trinketName = TrinketName.CurvedHorn;
        Name = "Chance of Damage Up";
        IconPosition = new Vector2(0, 0);
        Category = TrinketCategory.Stat;
    }
}

[System.Serializable]
public class TurtleShellTrinket : StatTrinket
{
    /// <summary>
    /// The number of hurt events this round, counted at 0.5 each. It is reset at room start and at
    /// round start.
    /// </summary>
    float damageTaken;

    public TurtleShellTrinket()
    {
        trinketName = TrinketName.TurtleShell;
        Name = "Take Less Damage";
        IconPosition = new Vector2(1, 0);
        Category = TrinketCategory.Stat;
        damageTaken = 0;
    }

    public override void StartRoom()
    {
        damageTaken = 0;
    }

    public override void StartRound()
    {
        damageTaken = 0;
    }

    public override void OnHurt()
    {
        // Adds a fixed 0.5 per OnHurt call, whatever the real damage was.
        damageTaken += 0.5f;
    }

    public override bool Invulnerable()
    {
        // After two OnHurt calls in the same round, damageTaken reaches 1.0 (0.5 + 0.5) and the
        // trinket reports invulnerable until the next round or room reset. After a single hurt
        // (0.5) it does not.
        if (damageTaken >= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

[System.Serializable]
public class WetDiaperTrinket : StatTrinket
{
    public WetDiaperTrinket()
    {
        trinketName = TrinketName.WetDiaper;
        Name = "May Gain Bonus Movement";
        IconPosition = new Vector2(2, 3);
        Category = TrinketCategory.Stat;
    }

    public override float ExtraMoveChance()
    {
        // A 0.25 fraction; the roll for the extra move happens in the caller.
        return 0.25f;
    }
}

[System.Serializable]
public class NorovirusTrinket : StatTrinket
{
    public NorovirusTrinket()
    {
        trinketName = TrinketName.Norovirus;
        Name = "Poops Hurt Enemies!";
        IconPosition = new Vector2(3, 3);
        Category = TrinketCategory.Stat;
    }

    public override int PoopDamage()
    {
        // Returns 1 for the caller to use as poop damage.
        return 1;
    }
}

[System.Serializable]
public class HoofTrinket : StatTrinket
{
    public HoofTrinket()
    {
        trinketName = TrinketName.Hoof;
        Name = "+1 Movement 1st Turn";
        IconPosition = new Vector2(3, 0);
        Category = TrinketCategory.Stat;
    }

    public override int AddToDex()
    {
        // Depends on app.model.firstTurn, so the +1 applies only while that flag is set and gives
        // 0 on every later turn.
        if (app.model.firstTurn)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}

[System.Serializable]
public class CloverTrinket : StatTrinket
{
    public CloverTrinket()
    {
        trinketName = TrinketName.Clover;
        Name = "+1 Luck";
        IconPosition = new Vector2(4, 0);
        Category = TrinketCategory.Stat;
    }

    public override int AddToLuck()
    {
        return 1;
    }
}

[System.Serializable]
public class BreakfastTrinket : StatTrinket
{
    public BreakfastTrinket()
    {
        trinketName = TrinketName.Breakfast;
        Name = "Heal on 1st Turn";
        IconPosition = new Vector2(2, 0);
        Category = TrinketCategory.Stat;
    }

    public override float AddToHealth()
    {
        // Gives 0.5 health while app.model.firstTurn is set and 0 otherwise; the caller applies
        // the amount.
        if (app.model.firstTurn)
        {
            return 0.5f;
        }
        else
        {
            return 0;
        }
    }
}

[System.Serializable]
public class AAABatteryTrinket : StatTrinket
{
    public AAABatteryTrinket()
    {
        trinketName = TrinketName.AAABattery;
        Name = "May Gain Movement";
        IconPosition = new Vector2(5, 1);
        Category = TrinketCategory.Stat;
    }

    public override int AddToDex()
    {
        // Rolls again on every call with about a 10% chance, so two calls in the same turn can
        // return different values.
        if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}

[System.Serializable]
public class SmallBoxTrinket : StatTrinket
{
    public SmallBoxTrinket()
    {
        trinketName = TrinketName.SmallBox;
        Name = "Start with Mana";
        IconPosition = new Vector2(0, 2);
        Category = TrinketCategory.Stat;
    }

    /// <summary>
    /// Grants one mana to each of three distinct types drawn at random from the five listed types,
    /// at every room start. The grant is not scaled by the effect multiplier.
    /// </summary>
    public override void StartRoom()
    {
        List<ManaType> selections = new List<ManaType> 
            { ManaType.Bone, ManaType.Booger, ManaType.Pee, ManaType.Poop, ManaType.Tooth };
        short[] _addMana = new short[ 6 ];

        // Removes random entries until three remain. From five entries, exactly two are removed,
        // for example Booger and Tooth, which leaves Bone, Pee and Poop.
        while ( selections.Count > 3 )
        {
            int _tempNum = Random.Range( 0, selections.Count );
            selections.RemoveAt( _tempNum );
        }


        for ( int i = 0; i < selections.Count; i++ )
        {
            // Each remaining type appears only once, so each of the three chosen slots ends at 1.
            _addMana[ (int)selections[ i ] ]++;
        }

        app.controller.UpdateMana( _addMana, false );
        app.controller.ShowManaGain();
        app.controller.SetActiveSpells( true, true );
    }
}

[System.Serializable]
public class TargetTrinket : StatTrinket
{
    public TargetTrinket()
    {
        trinketName = TrinketName.Target;
        Name = "提高暴击率";
        IconPosition = new Vector2(1, 3);
        Category = TrinketCategory.Stat;
    }

    /// <summary>
    /// A 0.15 crit bonus, given as a fraction.
    /// </summary>
    public override float AddToCrit()
    {
        return 0.15f;
    }
}

[System.Serializable]
public class SilverSkullTrinket : StatTrinket
{
    public SilverSkullTrinket()
    {
        trinketName = TrinketName.SilverSkull;
        Name = "击杀获得魔力";
        IconPosition = new Vector2(5, 2);
        Category = TrinketCategory.Stat;
    }

    /// <summary>
    /// On each rewarded kill, adds one mana to a random type that is still below 9.
    /// </summary>
    public override void RewardKill()
    {
        List<Block.BlockType> _open = new List<Block.BlockType>();
        for( int i = 0; i < 6; i++ )
        {
            // Only slots of app.model.mana below 9 are candidates. For example, {9,3,9,9,9,9}
            // leaves only index 1, so that slot gets the mana.
            if( app.model.mana[ i ] < 9 )
            {
                _open.Add( (Block.BlockType) i );
            }
        }

        short[] _mana = new short[6];
        if( _open.Count > 0 )
        {
            // The chosen block type is cast back to its integer index, so all six slots 0–5 can be
            // picked, not only the five listed mana types used elsewhere.
            _mana[ (int)_open[ UnityEngine.Random.Range( 0, _open.Count ) ] ]++;
        }
        
        // Called even when every slot is at 9 or more; in that case an all-zero array is passed
        // and no mana is gained.
        app.controller.UpdateMana( _mana, false );
        app.controller.ShowManaGain();
        app.controller.SetActiveSpells( true, true );
    }
}

[System.Serializable]
public class ArteryTrinket : StatTrinket
{
    public ArteryTrinket()
    {
        trinketName = TrinketName.Artery;
        Name = "击杀有几率治疗";
        IconPosition = new Vector2(0, 3);
        Category = TrinketCategory.Stat;
    }

    public override float ChanceOfGainingHealthFromKill()
    {
        // A 0.1 fraction; the roll for healing happens in the caller.
        return 0.1f;
    }
}

[System.Serializable]
public class BloodBagTrinket : StatTrinket
{
    /// <summary>
    /// Set by OnHurt and consumed at the next StartRound. Several hurts before then still give only
    /// one bonus.
    /// </summary>
    private bool activated;
    public BloodBagTrinket()
    {
        trinketName = TrinketName.BloodBag;
        Name = "受伤时伤害+1！";
        IconPosition = new Vector2(0, 5);
        Category = TrinketCategory.Special;

        activated = false;
    }
    public override void OnHurt()
    {
        activated = true;
    }

    public override void StartRoom()
    {
        // Clears any bonus still pending at room start, so a hurt that no round start has yet
        // consumed does not carry into the new room.
        activated = false;
    }

    public override void StartRound()
    {
        // The flag is cleared before the bonus is applied, so each hurt period grants its bonus
        // only once.
        if( activated )
        {
            activated = false;
            // Adds one room damage point per loop pass. With an effect multiplier of 2 the loop
            // runs twice, giving +2 damage for the rest of the room.
            for( int i = 0; i < app.controller.trinketController.EffectMultiplier(); i++ )
            {
                app.model.characterSheet.bumboRoomModifiers.damage++;
            }

            // Stats and spell damage are recomputed before ShowDamageUp, so the displayed values
            // already include the bonus.
            app.controller.UpdateStats();
            app.controller.UpdateSpellDamage();

            app.controller.ShowDamageUp();
        }
    }

    public override void EndRound()
    {
    }
}

[System.Serializable]
public class StoutHiddenTrinket : StatTrinket
{
    public StoutHiddenTrinket()
    {
        trinketName = TrinketName.StoutHiddenTrinket;
        Name = "Bag Of Feast And Famine";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Stat;
    }

    /// <summary>
    /// At each round end, shows the drain and then replaces the whole model mana array with six
    /// zeros, so all mana is lost.
    /// </summary>
    public override void EndRound()
    {
        app.controller.ShowManaDrain();
        app.model.mana = new short[6];

        // This UpdateMana overload takes only a bool and is called after the array has been
        // replaced, so it works from the zeroed totals.
        app.controller.UpdateMana( true );
    }

    public override int ManaMultiplier()
    {
        // Returns 1 from the ManaMultiplier hook; the caller decides how the value combines.
        return 1;
    }
}

[System.Serializable]
public class PainfulBagTrinket : StatTrinket
{
    public PainfulBagTrinket()
    {
        trinketName = TrinketName.PainfulBag;
        Name = "Painful Bag";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Stat;
    }

    public override void OnHurt()
    {
        // Every hurt raises the room damage modifier by exactly 1, with no effect multiplier, so
        // three hurts in a room give +3.
        app.model.characterSheet.bumboRoomModifiers.damage++;
        app.controller.ShowDamageUp();
    }

    public override void EndRoom()
    {
    }
}

[System.Serializable]
public class BraveHiddenTrinket : StatTrinket
{
    public BraveHiddenTrinket()
    {
        trinketName = TrinketName.BraveHiddenTrinket;
        Name = "Last Breath Bag";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Stat;
    }

    public override int AddToPuzzleDamage()
    {
        // Tiered bonus based on current hit points: at 1 or less it is +2, at more than 1 up to 2
        // it is +1, and above 2 it is 0. For example, 0.5 HP gives 2, 2 HP gives 1 and 3 HP gives
        // 0.
        if( app.model.characterSheet.hitPoints <= 1 )
        {
            return 2;
        }
        else
        if( app.model.characterSheet.hitPoints <= 2 )
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    public override int AddToSpellDamage()
    {
        // Uses the same thresholds as AddToPuzzleDamage, so puzzle and spell damage always get the
        // same bonus.
        if( app.model.characterSheet.hitPoints <= 1 )
        {
            return 2;
        }
        else
        if( app.model.characterSheet.hitPoints <= 2 )
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    public override void HealthChange( float _change )
    {
        // Logs the current hit points and the change to the Unity console on every call.
        MonoBehaviour.print( "Health Change- health:" + app.model.characterSheet.hitPoints + " change:" + _change );
        // Because && binds tighter than ||, this is true when the change drops health across
        // either tier boundary. For 3 with −1 it ends at 2 and the damage-up shows; for 2 with
        // −0.5 it ends at 1.5, crosses neither boundary, and nothing shows.
        if( app.model.characterSheet.hitPoints > 1 && 
            app.model.characterSheet.hitPoints + _change <= 1 ||
            app.model.characterSheet.hitPoints > 2 && 
            app.model.characterSheet.hitPoints + _change <= 2)
        {
            app.controller.ShowDamageUp();
        }
    }
}

[System.Serializable]
public class BagOfLeechesTrinket : StatTrinket
{
    public BagOfLeechesTrinket()
    {
        trinketName = TrinketName.BagOfLeeches;
        Name = "Bag of Leeches";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Stat;
    }

    /// <summary>
    /// On each enemy hit, grants one mana in every one of the six slots, scaled by the effect
    /// multiplier.
    /// </summary>
    public override void OnEnemyHit()
    {
        short[] _mana = new short[6] { 1, 1, 1, 1, 1, 1 };

        for( short i = 0; i < 6; i++ )
        {
            // Each slot becomes 1 × multiplier narrowed to short; with a multiplier of 2, all six
            // slots gain 2.
            _mana[ i ] = (short)( _mana[ i ] * app.controller.trinketController.EffectMultiplier() );
        }

        app.controller.UpdateMana( _mana, false );
        app.controller.ShowManaGain();
        app.controller.SetActiveSpells( true, true );
    }
}

[System.Serializable]
public class NimbleHiddenTrinket : StatTrinket
{
    public NimbleHiddenTrinket()
    {
        trinketName = TrinketName.NimbleHiddenTrinket;
        Name = "Soggy Puzzle Piece";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Stat;
    }

    public override void OnEnemyPuzzleHit()
    {
        // Same grant as BagOfLeechesTrinket, but triggered by puzzle hits on enemies through
        // OnEnemyPuzzleHit.
        short[] _mana = new short[6] { 1, 1, 1, 1, 1, 1 };

        for( short i = 0; i < 6; i++ )
        {
            _mana[ i ] = (short)( _mana[ i ] * app.controller.trinketController.EffectMultiplier() );
        }

        app.controller.UpdateMana( _mana, false );
        app.controller.ShowManaGain();
        app.controller.SetActiveSpells( true, true );
    }
}

[System.Serializable]
public class BagOSuckingTrinket : StatTrinket
{
    public BagOSuckingTrinket()
    {
        trinketName = TrinketName.BagOSucking;
        Name = "命中敌人获得魔力！";
        IconPosition = new Vector2(1, 5);
        Category = TrinketCategory.Special;
    }

    public override void OnEnemySpellHit()
    {
        // Random.Range(0, 1f) uses the float overload because one argument is a float, and <= 0.5f
        // passes about half the time.
        if( Random.Range( 0, 1f ) <= 0.5f )
        {
            List<ManaType> selections = new List<ManaType>
                { ManaType.Bone, ManaType.Booger, ManaType.Pee, ManaType.Poop, ManaType.Tooth };
            short[] _addMana = new short[ 6 ];

            // Makes three independent draws, and the same type may win more than once.
            for( int i = 0; i < 3; i++ )
            {
                List<ManaType> _open = new List<ManaType>();

                for( int j = 0; j < selections.Count; j++ )
                {
                    // Eligibility reads app.model.mana, not _addMana, so a type at 8 can win all
                    // three draws. If only Pee is below 9, Pee gets 3 before scaling.
                    if( app.model.mana[ (int)selections[ j ] ] < 9 )
                    {
                        _open.Add( selections[ j ] );
                    }
                }

                // If every listed type is at 9 or more, the draw adds nothing, and an all-zero
                // grant may follow.
                if( _open.Count > 0 )
                {
                    _addMana[ (int)_open[ Random.Range( 0, _open.Count ) ] ]++;
                }
            }

            for( int i = 0; i < _addMana.Length; i++ )
            {
                // Scaling comes after all three draws, so a multiplier of 2 turns a 2/1 split into
                // 4/2.
                _addMana[ i ] = (short)( _addMana[ i ] * app.controller.trinketController.EffectMultiplier() );
            }

            app.controller.UpdateMana( _addMana, false );
            app.controller.ShowManaGain();
            app.controller.SetActiveSpells( true, true );
        }
    }
}

[System.Serializable]
public class SoulBagTrinket : SpellModTrinket
{
    /// <summary>
    /// Derives from SpellModTrinket, so it also inherits that class's zero AddToDodge and
    /// AddToPuzzleDamage results.
    /// </summary>
    public SoulBagTrinket()
    {
        trinketName = TrinketName.SoulBag;
        Name = "击杀行动+1！";
        IconPosition = new Vector2(2, 5);
        Category = TrinketCategory.Special;
    }
    public override float ChanceOfGainingAPFromKill()
    {
        // A 0.25 fraction; the roll for the action point happens in the caller.
        return 0.25f;
    }
}

/// <summary>
/// A base for spell-modifying trinkets. It sets no descriptive fields and pins AddToDodge and
/// AddToPuzzleDamage to 0 for its subclasses.
/// </summary>
[System.Serializable]
public class SpellModTrinket : TrinketElement
{
    public SpellModTrinket()
    {
    }
    public override float AddToDodge()
    {
        return 0;
    }
    public override int AddToPuzzleDamage()
    {
        return 0;
    }
}

[System.Serializable]
public class BagOJuiceTrinket : StatTrinket
{
    public BagOJuiceTrinket()
    {
        trinketName = TrinketName.BagOJuice;
        Name = "受伤时魔力+1！";
        IconPosition = new Vector2(3, 5);
        Category = TrinketCategory.Special;
    }

    public override void OnHurt()
    {
        List<ManaType> selections = new List<ManaType>
                { ManaType.Bone, ManaType.Booger, ManaType.Pee, ManaType.Poop, ManaType.Tooth };
        short[] _addMana = new short[ 6 ];

        for( int i = 0; i < selections.Count; i++ )
        {
            // Each listed type gets 1 before scaling, so with a multiplier of 1 the five listed
            // types each gain one mana on every hurt.
            _addMana[ (int)selections[ i ] ]++;
        }

        for( int i = 0; i < _addMana.Length; i++ )
        {
            // Multiplies every slot, including any that is still 0, which stays 0.
            _addMana[ i ] = (short)( _addMana[ i ] * app.controller.trinketController.EffectMultiplier() );
        }

        app.controller.UpdateMana( _addMana, false );
        app.controller.ShowManaGain();
        app.controller.SetActiveSpells( true, true );
    }
}

[System.Serializable]
public class BagOTrashTrinket : StatTrinket
{
    public BagOTrashTrinket()
    {
        trinketName = TrinketName.BagOTrash;
        Name = "Mana Costs Change!";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Special;
    }

    public override bool RerollSpellCost()
    {
        // A flag; the reroll of spell costs itself happens in the caller.
        return true;
    }
}

[System.Serializable]
public class RainbowBagTrinket : StatTrinket
{
    public RainbowBagTrinket()
    {
        trinketName = TrinketName.RainbowBag;
        Name = "Spells Change Each Room!";
        IconPosition = new Vector2(5, 5);
        Category = TrinketCategory.Special;
    }

    public override void StartRoom()
    {
        // At every room start, replaces each spell slot in the character sheet with a randomly
        // chosen valid spell.
        for( short i = 0; i < app.model.characterSheet.spells.Count; i++ )
        {
            // The integer range starts at 1 and excludes Count, so index 0 of validSpells is never
            // picked. With four valid spells the pick is 1, 2 or 3.
            int _spellID = Random.Range( 1, app.model.spellModel.validSpells.Count );
            // validSpells holds keys into spellModel.spells, and the looked-up SpellElement is the
            // one placed in the slot.
            SpellElement _spell = app.model.spellModel.spells[ app.model.spellModel.validSpells[ _spellID ] ];
            app.model.characterSheet.spells[ i ] = _spell;
            // The cost is set on the new spell before it is passed to SetSpell for slot i, so the
            // slot receives the spell with its cost already applied.
            app.controller.SetSpell( i, app.controller.SetSpellCost( _spell ) );
        }
    }
}

[System.Serializable]
public class WeirdHiddenTrinket : StatTrinket
{
    public WeirdHiddenTrinket()
    {
        trinketName = TrinketName.WeirdHiddenTrinket;
        Name = "Soul Bag";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Stat;
    }

    public override void OnKill()
    {
        // On each kill, grants action points equal to the effect multiplier and then shows the
        // gain.
        app.controller.ModifyActionPoint( app.controller.trinketController.EffectMultiplier() );
        app.controller.ShowActionPointGain();
    }
}
#endregion
