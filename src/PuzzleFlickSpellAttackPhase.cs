/*
 * The attack-phase form of the flick, sharing its SpellName and icon. It hits the first enemy in
 * the selected column with a poke for 1 plus the spell damage modifier.
 */
using UnityEngine;

public class PuzzleFlickSpellAttackPhase : AttackSpell {
	public PuzzleFlickSpellAttackPhase() : base()
    {
        Name = "Removes a Tile and Throws It";
        Category = SpellCategory.Attack;
		Target = TargetType.FirstInSelectedColumn;
        IconPosition = new Vector2(3, 3);
        manaSize = ManaSize.M;
        spellName = SpellName.PuzzleFlick;
        statusEffects = new StatusEffect(false, 0f, false, false, 0f);
        AnimationType = AttackAnimationType.Poke;
		baseDamage = 0;
    }

    public override int Damage()
    {
        return baseDamage + 1 + SpellDamageModifier();
    }
}
