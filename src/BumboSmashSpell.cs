/*
 * Sets up a medium-mana poke attack on the first enemy in the selected column, with a default
 * status effect and no damage override.
 */
using UnityEngine;
using BumboExtensions;

public class BumboSmashSpell : AttackSpell
{
	public BumboSmashSpell() : base() {
		Name = "损友重拳！";
		Category = SpellCategory.Attack;
		Target = TargetType.FirstInSelectedColumn;
		IconPosition = new Vector2(4, 2);
		manaSize = ManaSize.M;
		spellName = SpellName.BumboSmash;
		statusEffects = new StatusEffect();
		AnimationType = AttackAnimationType.Poke;
		baseDamage = 0;		
	}
}
