/*
 * XXL-mana stomp on every enemy that also hurts the caster and deals one more than base damage.
 * Its reward passes -0.5 to TakeDamage with no source.
 */
using UnityEngine;

public class MamaFootSpell : AttackSpell
{
	public MamaFootSpell() : base() {
		Name = "伤害所有人！包括自己";
		Category = SpellCategory.Attack;
		Target = TargetType.All;
		IconPosition = new Vector2(5, 0);
		manaSize = ManaSize.XXL;
		spellName = SpellName.MamaFoot;
		statusEffects = new StatusEffect();
		AnimationType = AttackAnimationType.MomStomp;
		hurtSelf = true;
		baseDamage = 0;
	}

	public override int Damage() {
		return base.Damage() + 1;
	}

	public override void Reward() {
		app.controller.TakeDamage(-0.5f, null);
	}
}
