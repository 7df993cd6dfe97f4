/*
 * Sets up a medium-mana poke attack on the first enemy in the selected column, with a status
 * effect whose only true flag is the third argument.
 */
using UnityEngine;
using BumboExtensions;

public class BeeButtSpell : AttackSpell
{
	public BeeButtSpell() : base() {
		Name = "毒攻";
		Category = SpellCategory.Attack;
		Target = TargetType.FirstInSelectedColumn;
		IconPosition = new Vector2(3, 0);
		manaSize = ManaSize.M;
		spellName = SpellName.BeeButt;
		statusEffects = new StatusEffect(false,0,true,false, 0);
		AnimationType = AttackAnimationType.Poke;
		baseDamage = 0;
	}
}
