/*
 * Extra-large-mana poke attack on the first enemy in the selected column. Its reward adds 0.5 to
 * health through HealthController.
 */
using UnityEngine;
using BumboExtensions;

public class DogToothSpell : AttackSpell
{
	public DogToothSpell() : base() {
		Name = "击杀会治疗自己";
		Category = SpellCategory.Attack;
		Target = TargetType.FirstInSelectedColumn;
		IconPosition = new Vector2(5, 1);
		manaSize = ManaSize.XL;
		spellName = SpellName.DogTooth;
		statusEffects = new StatusEffect(false, 0, false, false, 0);
		AnimationType = AttackAnimationType.Poke;
		baseDamage = 0;
	}

	public override int Damage(){
		// Skips base.Damage(): with baseDamage 0 this is 1 + SpellDamageModifier().
		return baseDamage + 1 + SpellDamageModifier();
	}

	public override void Reward (){
		app.view.hearts.GetComponent<HealthController> ().modifyHealth (0.5f);
	}
}
