/*
 * Holds a character's starting stats, spells and trinkets, plus a running count of broken tiles
 * per mana colour. UpdateTileHistory adds counts into a six-slot array, TopTilesBroken ranks
 * colours by those counts, and GetPlayerBehavior maps the top two colours to a PlayerBehavior.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class BumboObject
{
	public CharacterSheet.BumboType bumboType;
	public int hitPoints;
	public int soulHearts;
	public int itemDamage;
	public int luck;
	public int puzzleDamage;
	public int dexterity;
	public int coins;
	public StartingSpell[] startingSpells;
	public TrinketName[] startingTrinkets;
	public TrinketName hiddenTrinket;
	private int[] tileHistory = new int[6];

	public BumboObject()
	{
	}

	/// <summary>
	/// Copies every field except tileHistory, so the copy starts with a zeroed history; the spell
	/// and trinket arrays are shared by reference, not cloned.
	/// </summary>
	public BumboObject(BumboObject _oldBumbo)
	{
		bumboType = _oldBumbo.bumboType;
		soulHearts = _oldBumbo.soulHearts;
		hitPoints = _oldBumbo.hitPoints;
		itemDamage = _oldBumbo.itemDamage;
		luck = _oldBumbo.luck;
		puzzleDamage = _oldBumbo.puzzleDamage;
		dexterity = _oldBumbo.dexterity;
		coins = _oldBumbo.coins;
		startingSpells = _oldBumbo.startingSpells;
		startingTrinkets = _oldBumbo.startingTrinkets;
		hiddenTrinket = _oldBumbo.hiddenTrinket;
	}

	/// <summary>
	/// Returns the live array, so writes by the caller change this object's history.
	/// </summary>
	public int[] GetTileHistory()
	{
		return tileHistory;
	}

	public void UpdateTileHistory(int[] _tiles)
	{
		// _tiles needs at least six entries; each is added to its slot, so totals accumulate
		// across calls.
		for (short num = 0; num < 6; num = (short)(num + 1))
		{
			tileHistory[num] += _tiles[num];
		}
	}

	/// <summary>
	/// Checks run in order and the first match wins, all based on the two most-broken colours: Pee
	/// among them gives Thief, then Heart gives Cleric; Bone or Tooth with Booger or Poop gives
	/// Paladan, and any other pair Barbarian.
	/// </summary>
	public PlayerBehavior GetPlayerBehavior()
	{
		List<ManaType> list = TopTilesBroken(2);
		if (list.IndexOf(ManaType.Pee) >= 0)
		{
			return PlayerBehavior.Thief;
		}
		if (list.IndexOf(ManaType.Heart) >= 0)
		{
			return PlayerBehavior.Cleric;
		}
		if ((list.IndexOf(ManaType.Bone) >= 0 && (list.IndexOf(ManaType.Booger) >= 0 || list.IndexOf(ManaType.Poop) >= 0)) || (list.IndexOf(ManaType.Tooth) >= 0 && (list.IndexOf(ManaType.Booger) >= 0 || list.IndexOf(ManaType.Poop) >= 0)))
		{
			return PlayerBehavior.Paladan;
		}
		return PlayerBehavior.Barbarian;
	}

	public List<ManaType> TopTilesBroken(int _types_returned)
	{
		List<ManaType> list = new List<ManaType>();
		List<ManaType> list2 = new List<ManaType>
		{
			ManaType.Bone,
			ManaType.Heart,
			ManaType.Poop,
			ManaType.Booger,
			ManaType.Tooth,
			ManaType.Pee
		};
		// Each pass takes the highest count among the colours left and removes it; strict
		// greater-than keeps the earlier list2 colour on ties, so with all counts zero
		// TopTilesBroken(2) gives Bone, Heart and GetPlayerBehavior returns Cleric.
		while (list.Count < _types_returned || (list.Count < 6 && _types_returned > 6))
		{
			short num = (short)list2[0];
			for (short num2 = 0; num2 < list2.Count; num2 = (short)(num2 + 1))
			{
				if (tileHistory[(short)list2[num2]] > tileHistory[num])
				{
					num = (short)list2[num2];
				}
			}
			list.Add((ManaType)num);
			list2.RemoveAt(list2.IndexOf((ManaType)num));
		}
		return list;
	}
}
