using UnityEngine;
using BumboExtensions;

public class LilRockSpell : AttackSpell
{
	/// <summary>
	/// Small-mana drop attack on the furthest enemy in the selected column.
	/// </summary>
	public LilRockSpell() : base() {
		Name = "攻击最远处的敌人";
		Category = SpellCategory.Attack;
		Target = TargetType.LastInSelectedColumn;
		IconPosition = new Vector2(0, 0);
		manaSize = ManaSize.S;
		spellName = SpellName.LilRock;
		statusEffects = new StatusEffect();
		AnimationType = AttackAnimationType.DropOnOne;
		baseDamage = 0;
	}

	//CLONED ABILITY	
	public override int Damage(){
		// Ignores baseDamage entirely: always 1 + SpellDamageModifier().
		return 1 + SpellDamageModifier();	
	}

}
