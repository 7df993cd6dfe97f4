/*
 * SpecialTrinket is an empty TrinketElement base. Each subclass below sets its name, icon cell and
 * Special category in its constructor and overrides a single TrinketElement hook to return a fixed
 * value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SpecialTrinket : TrinketElement {

	public SpecialTrinket() {}
}

[Serializable]
public class NegaCrownTrinket : SpecialTrinket
{
    public NegaCrownTrinket()
    {
        trinketName = TrinketName.NegaCrown;
        Name = "Lowers Champion %";
        IconPosition = new UnityEngine.Vector2(3, 3);
        Category = TrinketCategory.Special;
    }

    override public float ChampionChance()
    {
        // Returns a fixed 0.15, whatever the floor or the other trinkets held.
        return .15f;
    }
}

[Serializable]
public class TwitchyEarTrinket : SpecialTrinket
{
    public TwitchyEarTrinket()
    {
        trinketName = TrinketName.TwitchyEar;
        Name = "Lowers Ambush %";
        IconPosition = new UnityEngine.Vector2(5, 3);
        Category = TrinketCategory.Special;
    }

    override public float AmbushChance()
    {
        // Returns the same fixed 0.15 as NegaCrownTrinket, but through the ambush hook.
        return .15f;
    }
}

[Serializable]
public class CashGrabTrinket : SpecialTrinket
{
    public CashGrabTrinket()
    {
        trinketName = TrinketName.CashGrab;
        Name = "More $ Rewards";
        IconPosition = new UnityEngine.Vector2(4, 3);
        Category = TrinketCategory.Special;
    }

    override public int ExtraCoins()
    {
        // Returns a flat 1, since the trinket holds no state that could scale it.
        return 1;
    }
}

[Serializable]
public class SteamSaleTrinket : SpecialTrinket
{
    public SteamSaleTrinket()
    {
        trinketName = TrinketName.SteamSale;
        Name = "Items on Sale!";
        IconPosition = new UnityEngine.Vector2(5, 0);
        Category = TrinketCategory.Special;
    }

    override public int ReducePrice()
    {
        // Returns a flat 1; the hook takes no item, so every price sees the same value.
        return 1;
    }
}
