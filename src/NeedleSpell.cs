using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Executes Needle spell
/// </summary>
public class NeedleSpell : AttackSpell {

	private List<Enemy> attackHistory = new List<Enemy>();

	public NeedleSpell() {
        Name = "每次使用都能提升其威力";
        Category = SpellElement.SpellCategory.Attack;
		Target = SpellElement.TargetType.FirstInSelectedColumn;
        IconPosition = new Vector2(2, 1);
		manaSize = SpellElement.ManaSize.M;
        spellName = SpellName.Needle;

        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;

		baseDamage = 1;
    }

	/// <summary>Gets the damage of the spell</summary>
	/// <returns>The damage of the spell</returns>
	public override int Damage() {
		int damage = baseDamage;
		// Each use adds one damage: base 1, so after two uses Damage is 3 plus the modifier.
		damage += app.model.needleSpellUses;
		return damage + SpellDamageModifier();
	}
	
	/// <summary>
	/// Grants damage per use
	/// </summary>
	public override void Reward() {
        // The count lives in app.model, so the bonus is shared by every Needle instance.
        app.model.needleSpellUses += 1;
	}

}
