/*
 * Holds the enums that describe spells and the base Spell class, whose fields each spell sets in
 * its constructor. Spell's virtual hooks default to doing nothing, CastSpell defaults to success
 * and both cooldown checks default to false. A subclass therefore overrides only what it changes.
 */
using System;
using UnityEngine;

/// <summary>
/// Spell element container
/// </summary>
public class SpellElement {

	public enum ManaSize {
		XS,
		S,
		M,
		L,
		XL
	}

	public enum SpellCategory {
		None,
		Attack,
		Puzzle
	}

	public enum TargetType {
		None,
		SelectedColumn,
		FirstInSelectedColumn,
		FullSelectedColumn,
		FullCloseColumn,
		FullRandomColumn,
		RandomTargets,
		BlockType
	}

	public enum AttackAnimationType {
		Stab,
		Poke,
		Thwack,
		Swing
	}
}

/// <summary>
/// Base spell class
/// </summary>
[System.Serializable]
public class Spell {

	/// <summary>
	/// SpellId returns this field, so each spell sets it in its constructor to be identified.
	/// </summary>
	public SpellName spellName;
	public string Name;
	public SpellElement.SpellCategory Category;
	public SpellElement.TargetType Target;
	public int Column = -1;
    public int numberOfTargets = 1;
	public Vector2 IconPosition = new Vector2(1f, 2f);
	public float cost;
	public SpellElement.ManaSize manaSize = SpellElement.ManaSize.M;
	public SpellPresentation Presentation = new SpellPresentation();

	public bool Active;
	public bool tutorialOverride;

	public virtual void CastStatusEffects() {}
	public virtual void DispelStatusEffects() {}
	public virtual bool CastSpell() {return true;}

	public virtual bool CoolsDownWithConstriction() {return false;}
	public virtual bool CoolsDownOutsideConstriction() { return false; }

	/// <summary>
	/// The id of the spell
	/// </summary>
	public SpellName SpellId() {
		return spellName;
	}
}
