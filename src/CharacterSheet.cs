using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The run's state: the chosen Bumbo, its stats, health, coins, floor, spells, trinkets and the
/// modifiers that last a room or a round. It outlives scene loads, so the next floor and the
/// gambling scene find it with FindObjectOfType.
/// </summary>
public class CharacterSheet : MonoBehaviour
{
	/// <summary>
	/// Indexes bumboList and the per-character UI arrays, and is saved as PlayerPrefs BUMBO_TYPE,
	/// so the order must not change. It is the order of SelectCharacterView.UpdatePlayable's
	/// unlocked slots (1 the Stout, 2 the Nimble) and of Progression's win counters.
	/// </summary>
	public enum BumboType
	{
		TheBrave,
		TheStout,
		TheNimble,
		TheWeird,
		TheDead,
		Eden
	}

	/// <summary>
	/// A defense sticker from a spell. Round ones go at the next round, Room ones when the room
	/// ends or when they are used up.
	/// </summary>
	[Serializable]
	public class BumboModifierObject
	{
		public enum ModifierType
		{
			Round,
			Room
		}

		public GameObject modifierObject;
		public SpellName spellName;
		public ModifierType modifierType;
		public bool block;
		public bool blockAndCounter;
		public bool blockOnce;
		public int counterDamage;
		public int damageOnHit;
		public float dodgeChance;

		public BumboModifierObject(SpellName _spell_name, bool _round = false)
		{
			spellName = _spell_name;
			modifierType = _round ? ModifierType.Round : ModifierType.Room;
		}

		// The sticker is a view object that is reused, so it is only hidden.
		public void DestroyMe()
		{
			modifierObject.SetActive(false);
		}
	}

	/// <summary>
	/// Bonuses that last until the room ends (RoomStartEvent and the boss reward reset them).
	/// </summary>
	[Serializable]
	public class BumboRoomModifiers
	{
		public int actionPoints;
		public int blockAndCounter;
		public int blocks;
		public int counterDamage;
		public int damage;
		// Multiplies the damage Bumbo takes.
		public float damageMultiplier;
		public int luck;
		public bool poisonOnHit;
		public int puzzleDamage;
		// Each step adds 1-3 coins to the room reward.
		public float rewardMultiplier;

		public BumboRoomModifiers()
		{
			Reset();
		}

		public void Reset()
		{
			actionPoints = 0;
			blockAndCounter = 0;
			blocks = 0;
			counterDamage = 0;
			damage = 0;
			damageMultiplier = 1f;
			luck = 0;
			poisonOnHit = false;
			puzzleDamage = 0;
			rewardMultiplier = 0f;
		}
	}

	/// <summary>
	/// Bonuses that last until the next round; NewRoundEvent calls NewRound after the action points
	/// were counted, so actionPoints gives its points to the round that follows.
	/// </summary>
	[Serializable]
	public class BumboRoundModifiers
	{
		public int actionPoints;
		public bool block;
		public bool coinForHurt;
		public int counterDamage;
		// Stays until the next attack, so NewRound keeps it.
		public bool crit;
		public int damage;
		// Rounds left with an extra 0.2 dodge chance.
		public int dodgeRounds;
		public int itemDamage;
		public float nextAttackDodgeChance;
		public bool slow;

		public BumboRoundModifiers()
		{
			Reset();
		}

		public void Reset()
		{
			NewRound();
			crit = false;
			dodgeRounds = 0;
		}

		public void NewRound()
		{
			actionPoints = 0;
			block = false;
			coinForHurt = false;
			counterDamage = 0;
			damage = 0;
			if (dodgeRounds > 0)
			{
				dodgeRounds--;
			}
			itemDamage = 0;
			nextAttackDodgeChance = 0f;
			slow = false;
		}
	}

	public bool overrideBumbo;
	public BumboType bumboType;
	// One entry per BumboType, in its order.
	public List<BumboObject> bumboList = new List<BumboObject>();
	// This run's copy of the chosen Bumbo; stat gains go here.
	public BumboObject bumboBaseInfo = new BumboObject();

	public float hitPoints;
	public float soulHearts;
	public int coins;
	public int currentFloor;
	public float timesincestart;

	public List<SpellElement> spells = new List<SpellElement>();
	public List<TrinketElement> trinkets = new List<TrinketElement>();
	// A plain TrinketElement does nothing until the run's hidden trinket is set.
	public TrinketElement hiddenTrinket = new TrinketElement();

	public BumboRoomModifiers bumboRoomModifiers = new BumboRoomModifiers();
	public BumboRoundModifiers bumboRoundModifiers = new BumboRoundModifiers();
	public List<BumboModifierObject> bumboModifierObjects = new List<BumboModifierObject>();

	void Awake()
	{
		// The sheet carries the run from floor to floor; leaving the run destroys it by hand.
		DontDestroyOnLoad(gameObject);
	}

	#region stats
	// Heart containers.
	public int getHitPoints()
	{
		return bumboBaseInfo.hitPoints;
	}

	public int getPuzzleDamage()
	{
		return bumboBaseInfo.puzzleDamage + bumboRoomModifiers.puzzleDamage + bumboRoomModifiers.damage + bumboRoundModifiers.damage + FindObjectOfType<TrinketController>().AddToPuzzleDamage();
	}

	// Spell damage; trinket spell damage is added where the spell hits.
	public int getItemDamage()
	{
		return bumboBaseInfo.itemDamage + bumboRoomModifiers.damage + bumboRoundModifiers.damage + bumboRoundModifiers.itemDamage;
	}

	// Trinket and modifier action points are added by ResetActionPoints.
	public int getDex()
	{
		return bumboBaseInfo.dexterity;
	}

	public int getLuck()
	{
		return bumboBaseInfo.luck + bumboRoomModifiers.luck + FindObjectOfType<TrinketController>().GetLuck();
	}

	// Adds an empty heart container.
	public void addHitPoints(int _amount = 1)
	{
		bumboBaseInfo.hitPoints += _amount;
	}

	public void addSoulHearts(float _amount)
	{
		soulHearts += _amount;
	}

	public void addPuzzleDamage(int _amount = 1)
	{
		bumboBaseInfo.puzzleDamage += _amount;
	}

	public void addItemDamage(int _amount = 1)
	{
		bumboBaseInfo.itemDamage += _amount;
	}

	public void addDex(int _amount = 1)
	{
		bumboBaseInfo.dexterity += _amount;
	}

	public void addLuck(int _amount = 1)
	{
		bumboBaseInfo.luck += _amount;
	}
	#endregion

	// A random int from _min up to, not including, _max.
	public int Chance(int _min, int _max)
	{
		return UnityEngine.Random.Range(_min, _max);
	}

	public bool CanAfford(int _price)
	{
		return coins >= _price;
	}

	// A negative amount pays out.
	public void Spend(int _amount)
	{
		coins -= _amount;
	}

	// Mana colours by how many tiles of each this Bumbo has broken, most first.
	public List<ManaType> TopTilesBroken(int _types_returned)
	{
		return bumboBaseInfo.TopTilesBroken(_types_returned);
	}
}
