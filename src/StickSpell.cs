/*
 * Configures an M-mana thwack attack on the first enemy in the chosen column, with a status effect
 * built with 1f as its second argument. Damage and animation come from AttackSpell, since nothing
 * is overridden.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Interacts with the Stick spell
/// </summary>
public class StickSpell : AttackSpell {

	public StickSpell() {
        Name = "Wack Away!";
        Category = SpellElement.SpellCategory.Attack; 
		Target = SpellElement.TargetType.FirstInSelectedColumn;
        IconPosition = new Vector2(5, 2);
		manaSize = SpellElement.ManaSize.M;
        spellName = SpellName.Stick;

        statusEffects = new StatusEffect(false, 1f, false, false, 0);
        AnimationType = SpellElement.AttackAnimationType.Thwack;

		baseDamage = 0;
    }
}
