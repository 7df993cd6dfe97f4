/*
 * Medium-mana swipe on front-row enemies that passes 1 as the status effect's second argument.
 */
using UnityEngine;
using BumboExtensions;

public class RubberBatSpell : AttackSpell
{
	public RubberBatSpell() : base() {
		Name = "Hits Front Row Enemies + Push";
		Category = SpellCategory.Attack;
		Target = TargetType.FirstRow;
		IconPosition = new Vector2(4, 1);
		manaSize = ManaSize.M;
		spellName = SpellName.RubberBat;
		statusEffects = new StatusEffect(false, 1, false,false, 0);
		AnimationType = AttackAnimationType.Swipe;
		baseDamage = 0;
	}

	public override int Damage(){
		// With baseDamage 0 this is 1 + SpellDamageModifier().
		return baseDamage + 1 + SpellDamageModifier();
	}
}
