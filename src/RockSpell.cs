/*
 * Medium-mana drop attack on the furthest enemy in the selected column that passes 0.25 as its
 * second status-effect argument.
 */
using UnityEngine;

public class RockSpell : AttackSpell
{
	public RockSpell() : base() {
		Name = "攻击最远处的敌人 + 击退";
		Category = SpellCategory.Attack;
		Target = TargetType.LastInSelectedColumn;
		IconPosition = new Vector2(1, 0);
		manaSize = ManaSize.M;
		spellName = SpellName.Rock;
		statusEffects = new StatusEffect(false, 0.25f, false, false, 0);
		AnimationType = AttackAnimationType.DropOnOne;
		baseDamage = 0;
	}
}
