/*
 * Base class for trinkets. It holds each trinket's identity data: category, display name, enum
 * name, icon position, uses and texture page. It also declares many virtual hooks that by default
 * do nothing or return neutral values (zero, false or zero-filled arrays). A subclass overrides
 * only the hooks for the effects it grants, and callers can query any trinket through every hook
 * without checking its concrete type. The app property finds the application component on first
 * use and caches it for later calls.
 */
using System;
using UnityEngine;

[Serializable]
public class TrinketElement
{
	/// <summary>
	/// Sets the category to None explicitly, so a trinket that never assigns a category reports
	/// None.
	/// </summary>
	public TrinketElement()
	{
		this.category = TrinketElement.TrinketCategory.None;
	}

	public BumboApplication app
	{
		get
		{
			// The search runs on first access and again whenever the cached reference compares
			// equal to null, which in Unity includes a destroyed component.
			if (!this.bumboAppFound || this.bumboApp == null)
			{
				this.bumboAppFound = true;
				// Searches the scene for the object tagged "Application" and takes its
				// BumboApplication component.
				this.bumboApp = GameObject.FindGameObjectWithTag("Application").GetComponent<BumboApplication>();
			}
			return this.bumboApp;
		}
		set
		{
			// Marking the reference as found lets a caller inject the application and skip the
			// scene search.
			this.bumboAppFound = true;
			this.bumboApp = value;
		}
	}

	public TrinketElement.TrinketCategory Category
	{
		get
		{
			return this.category;
		}
		set
		{
			this.category = value;
		}
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public TrinketName trinketName
	{
		get
		{
			return this.enumName;
		}
		set
		{
			this.enumName = value;
		}
	}

	public Vector2 IconPosition
	{
		get
		{
			return this.iconPosition;
		}
		set
		{
			// Scales the incoming coordinates by 0.16666 and negates y, so the getter returns the
			// scaled value rather than what was set. For example, (2, 3) is stored as (0.33332,
			// -0.49998).
			this.iconPosition = new Vector2(value.x * 0.16666f, value.y * -0.16666f);
		}
	}

	public virtual void Use(int _index)
	{
	}

	public virtual void EndRound()
	{
	}

	public virtual void StartRound()
	{
	}

	public virtual void StartRoom()
	{
	}

	public virtual void EndRoom()
	{
	}

	public virtual void EndChapter()
	{
	}

	public virtual float Splash()
	{
		return 0f;
	}

	public virtual void HealthChange(float _change)
	{
	}

	/// <summary>
	/// The default implementation only logs the index.
	/// </summary>
	public virtual void ChangeTrinket(int _index)
	{
		MonoBehaviour.print("NOT GLITCH TRINKET " + _index);
	}

	public virtual float AddToDodge()
	{
		return 0f;
	}

	public virtual int AddToPuzzleDamage()
	{
		return 0;
	}

	public virtual int AddToToothDamage()
	{
		return 0;
	}

	public virtual int AddToBoneDamage()
	{
		return 0;
	}

	public virtual float ExtraMoveChance()
	{
		return 0f;
	}

	public virtual int AddToSpellDamage()
	{
		return 0;
	}

	public virtual int AddToDex()
	{
		return 0;
	}

	public virtual float AddToHealth()
	{
		return 0f;
	}

	public virtual float ChanceOfPoison()
	{
		return 0f;
	}

	public virtual bool Invulnerable()
	{
		return false;
	}

	public virtual float ChanceOfBlind()
	{
		return 0f;
	}

	public virtual float ChanceOfGainingRandomManaFromAttack()
	{
		return 0f;
	}

	public virtual float ChanceOfGainingHealthFromAttack()
	{
		return 0f;
	}

	public virtual float ChanceOfGainingAPFromAttack()
	{
		return 0f;
	}

	public virtual float ChanceOfGainingAPFromKill()
	{
		return 0f;
	}

	public virtual short[] ManaOnWild()
	{
		// Allocates a fresh six-element zero array on each call, so callers cannot change a shared
		// default through the returned array.
		return new short[6];
	}

	public virtual float ChanceOfGainingHealthFromKill()
	{
		return 0f;
	}

	public virtual int ManaMultiplier()
	{
		return 0;
	}

	public virtual void OnHurt()
	{
	}

	public virtual bool InsteadOfDeath()
	{
		return false;
	}

	public virtual bool NurfCurse()
	{
		return false;
	}

	public virtual int PoopComboValue()
	{
		return 0;
	}

	public virtual int DamageOnHurt()
	{
		return 0;
	}

	public virtual float CoinOnHurt()
	{
		return 0f;
	}

	public virtual float HurtAllOnCurseMatch()
	{
		return 0f;
	}

	public virtual float BoogerDamage()
	{
		return 0f;
	}

	public virtual void OnKill()
	{
	}

	public virtual float SoulOnKill()
	{
		return 0f;
	}

	public virtual void OnEnemyHit()
	{
	}

	public virtual void OnEnemyPuzzleHit()
	{
	}

	public virtual void OnEnemySpellHit()
	{
	}

	public virtual float AddToBlock()
	{
		return 0f;
	}

	public virtual int AddToLuck()
	{
		return 0;
	}

	public virtual float AddToCrit()
	{
		return 0f;
	}

	public virtual void RewardKill()
	{
	}

	public virtual int[] StartingBlocks()
	{
		// Like ManaOnWild, returns a new six-element zero array on every call.
		return new int[6];
	}

	public virtual int ExtraCoins()
	{
		return 0;
	}

	public virtual float DoubleReward()
	{
		return 0f;
	}

	public virtual int PoopDamage()
	{
		return 0;
	}

	public virtual bool RandomComboMana()
	{
		return false;
	}

	public virtual int AddWildOnStart()
	{
		return 0;
	}

	public virtual float WildTileOnKill()
	{
		return 0f;
	}

	public virtual bool ShuffleOnKill()
	{
		return false;
	}

	public virtual float RemoveCurseOnRoundStart()
	{
		return 0f;
	}

	public virtual float RechargeOnSpell()
	{
		return 0f;
	}

	public virtual float ChanceForCounterAttack()
	{
		return 0f;
	}

	public virtual int EffectMultiplier()
	{
		return 0;
	}

	public virtual void AtHalfHeart()
	{
	}

	public virtual float ChanceToHurtMovingEnemies()
	{
		return 0f;
	}

	public virtual float ChanceToKnockback()
	{
		return 0f;
	}

	public virtual bool PoopAtRoomStart()
	{
		return false;
	}

	public virtual bool BoogerAtRoomStart()
	{
		return false;
	}

	public virtual bool BoneAtRoomStart()
	{
		return false;
	}

	public virtual bool TootAtRoomStart()
	{
		return false;
	}

	public virtual float ChampionChance()
	{
		return 0f;
	}

	public virtual float AmbushChance()
	{
		return 0f;
	}

	public virtual int ReducePrice()
	{
		return 0;
	}

	public virtual bool RerollSpellCost()
	{
		return false;
	}

	private BumboApplication bumboApp;

	private bool bumboAppFound;

	private TrinketElement.TrinketCategory category;

	private string name;

	private Vector2 iconPosition;

	private TrinketName enumName;

	/// <summary>
	/// A public field that no code in this class reads or updates.
	/// </summary>
	public int uses;

	public int texturePage;

	/// <summary>
	/// The constructor uses None as the starting value for every trinket.
	/// </summary>
	public enum TrinketCategory
	{
		None,
		Spell,
		Stat,
		Puzzle,
		Special,
		Use,
		Prick
	}
}
