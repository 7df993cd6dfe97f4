/*
 * Sets up a large-mana swipe that hits the front row, with a default status effect and no damage
 * override.
 */
using UnityEngine;

public class NailBoardSpell : AttackSpell
{
	public NailBoardSpell() : base() {
		Name = "攻击所有前排敌人";
		Category = SpellCategory.Attack;
		Target = TargetType.FirstRow;
		manaSize = ManaSize.L;
		spellName = SpellName.NailBoard;
		IconPosition = new Vector2(4, 0);
		statusEffects = new StatusEffect();
		AnimationType = AttackAnimationType.Swipe;
		baseDamage = 0;
	}
}
