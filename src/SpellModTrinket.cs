/*
 * Defines trinkets built on SpellModTrinket. Each constructor sets the inherited identity fields:
 * the trinketName key, the display Name, IconPosition and Category. Each class then overrides one
 * or two hook methods to return a fixed number or flag. None of the hooks rolls dice or keeps
 * state, so a caller that asks a trinket for its chance, bonus or flag gets the same constant
 * every time. DeadHiddenTrinket also acts when StartRoom is called, handing out mana and
 * refreshing which spells can be cast.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SuperBallTrinket : SpellModTrinket
{
    /// <summary>
    /// Constructors only fill inherited fields; the trinket has no effect until some caller queries
    /// its overridden hook.
    /// </summary>
    public SuperBallTrinket()
    {
        trinketName = TrinketName.SuperBall;
        Name = "攻击有几率附加击退效果";
        IconPosition = new Vector2(0,0);
        Category = TrinketCategory.Spell;
    }

    /// <summary>
    /// Constant 0.5f; any chance roll that uses it happens outside this class.
    /// </summary>
    override public float ChanceToKnockback()
    {
        return 0.5f;
    }
}

[Serializable]
public class PinkEyeTrinket : SpellModTrinket
{
    public PinkEyeTrinket()
    {
        trinketName = TrinketName.PinkEye;
        Name = "攻击有几率附加中毒效果";
        IconPosition = new Vector2(1, 0);
        Category = TrinketCategory.Spell;
    }

    override public float ChanceOfPoison()
    {
        return 0.25f;
    }
}

[Serializable]
public class MomsPhotoTrinket : SpellModTrinket
{
    public MomsPhotoTrinket()
    {
        trinketName = TrinketName.MomsPhoto;
        Name = "攻击有几率附加致盲效果";
        IconPosition = new Vector2(4, 0);
        Category = TrinketCategory.Spell;
    }

    override public float ChanceOfBlind()
    {
        return 0.25f;
    }
}

[Serializable]
public class DeadHiddenTrinket : SpellModTrinket
{
    public DeadHiddenTrinket()
    {
        trinketName = TrinketName.DeadHiddenTrinket;
        Name = "遗忘法术消耗";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Spell;
    }

    /// <summary>
    /// AirplaneGlueTrinket answers this hook the same way; DeadHiddenTrinket differs only by also
    /// granting mana in StartRoom.
    /// </summary>
    override public bool RerollSpellCost()
    {
        return true;
    }

    /// <summary>
    /// Each call grants 2 of each listed mana type, 10 in total across the five types.
    /// </summary>
    override public void StartRoom()
    {
        List<ManaType> rerollMana = new List<ManaType>
        {
            ManaType.Bone,
            ManaType.Booger,
            ManaType.Pee,
            ManaType.Poop,
            ManaType.Tooth
        };

        // Six slots indexed by mana type; casting each listed ManaType to int picks its slot, so
        // every listed value must be below 6, and any slot not named in rerollMana stays 0.
        short[] mana = new short[6];

        for (int i = 0; i < rerollMana.Count; i++)
        {
            mana[(int)rerollMana[i]] = 2;
        }

        // Mana is updated before SetActiveSpells so the spell refresh sees the new totals.
        app.controller.UpdateMana(mana);
        app.controller.SetActiveSpells();
    }
}

[Serializable]
public class AirplaneGlueTrinket : SpellModTrinket
{
    public AirplaneGlueTrinket()
    {
        trinketName = TrinketName.AirplaneGlue;
        Name = "遗忘法术消耗";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Spell;
    }

    override public bool RerollSpellCost()
    {
        return true;
    }
}

[Serializable]
public class TweezersTrinket : SpellModTrinket
{
    public TweezersTrinket()
    {
        trinketName = TrinketName.Tweezers;
        Name = "攻击有几率附加吸魔效果";
        IconPosition = new Vector2(5, 0);
        Category = TrinketCategory.Spell;
    }

    override public float ChanceOfGainingRandomManaFromAttack()
    {
        return .5f;
    }
}

[Serializable]
public class DrakulaTeethTrinket : SpellModTrinket
{
    public DrakulaTeethTrinket()
    {
        trinketName = TrinketName.DrakulaTeeth;
        Name = "攻击有几率附加吸血效果";
        IconPosition = new Vector2(0, 1);
        Category = TrinketCategory.Spell;
    }

    override public float ChanceOfGainingHealthFromAttack()
    {
        return .1f;
    }
}

[Serializable]
public class RatTailTrinket : SpellModTrinket
{
    public RatTailTrinket()
    {
        trinketName = TrinketName.RatTail;
        Name = "10%几率闪避攻击";
        IconPosition = new Vector2(2, 1);
        Category = TrinketCategory.Spell;
    }

    override public float AddToDodge()
    {
        return .1f;
    }
}

[Serializable]
public class BloodyBatteryTrinket : SpellModTrinket
{
    public BloodyBatteryTrinket()
    {
        trinketName = TrinketName.BloodyBattery;
        Name = "May Add Energy Steal to Attacks";
        IconPosition = new Vector2(3, 1);
        Category = TrinketCategory.Spell;
    }

    override public float ChanceOfGainingAPFromAttack()
    {
        return .25f;
    }
}

[Serializable]
public class AABatteryTrinket : SpellModTrinket
{
    public AABatteryTrinket()
    {
        trinketName = TrinketName.AABattery;
        Name = "May Gain Movement Off Kills";
        IconPosition = new Vector2(4, 1);
        Category = TrinketCategory.Spell;
    }

    override public float ChanceOfGainingAPFromKill()
    {
        return .25f;
    }
}

[Serializable]
public class MysteriousBagTrinket : SpellModTrinket
{
    public MysteriousBagTrinket()
    {
        trinketName = TrinketName.MysteriousBag;
        Name = "May Add Splash Damage to Attacks";
        IconPosition = new Vector2(3, 0);
        Category = TrinketCategory.Spell;
    }

    override public float Splash()
    {
        return .25f;
    }
}

[Serializable]
public class SharpNailTrinket : SpellModTrinket
{
    public SharpNailTrinket()
    {
        trinketName = TrinketName.SharpNail;
        Name = "Enemies May Take Damage Moving";
        IconPosition = new Vector2(0, 2);
        Category = TrinketCategory.Spell;
    }

    override public float ChanceToHurtMovingEnemies()
    {
        return .1f;
    }
}

[Serializable]
public class MysticMarbleTrinket : SpellModTrinket
{
    public MysticMarbleTrinket()
    {
        trinketName = TrinketName.MysticMarble;
        Name = "牙齿的伤害+1";
        IconPosition = new Vector2(1, 2);
        Category = TrinketCategory.Spell;
    }

    /// <summary>
    /// Returns an int amount to add, unlike the float chance hooks above; BoneSpurTrinket does the
    /// same for bone damage.
    /// </summary>
    override public int AddToToothDamage()
    {
        return 1;
    }
}

[Serializable]
public class SinusInfectionTrinket : SpellModTrinket
{
    public SinusInfectionTrinket()
    {
        trinketName = TrinketName.SinusInfection;
        Name = "鼻涕会造成伤害";
        IconPosition = new Vector2(2, 2);
        Category = TrinketCategory.Spell;
    }

    /// <summary>
    /// The integer literal 1 is widened to float by the return type.
    /// </summary>
    override public float BoogerDamage()
    {
        return 1;
    }
}

[Serializable]
public class SantaSangreTrinket : SpellModTrinket
{
    public SantaSangreTrinket()
    {
        trinketName = TrinketName.SantaSangre;
        Name = "击杀有几率吸血";
        IconPosition = new Vector2(3, 2);
        Category = TrinketCategory.Spell;
    }

    override public float SoulOnKill()
    {
        return .1f;
    }
}

[Serializable]
public class BoneSpurTrinket : SpellModTrinket
{
    public BoneSpurTrinket()
    {
        trinketName = TrinketName.BoneSpur;
        Name = "骨头的伤害+1";
        IconPosition = new Vector2(4, 1);
        // Every class in this file sets Category to Spell except this one, which sets Stat.
        Category = TrinketCategory.Stat;
    }

    override public int AddToBoneDamage()
    {
        return 1;
    }
}
