/*
 * Small-mana swipe attack dealing 1 plus the spell modifier; its reward grants one mana of a
 * random type.
 */
using System;
using UnityEngine;
using BumboExtensions;

public class FishHookSpell : AttackSpell
{
	public FishHookSpell() : base() {
		Name = "Mana Gaining Attack";
		Category = SpellCategory.Attack;
		Target = TargetType.FirstInSelectedColumn;
		IconPosition = new Vector2(0, 3);
		manaSize = ManaSize.S;
		spellName = SpellName.FishHook;
		statusEffects = new StatusEffect();
		AnimationType = AttackAnimationType.Swipe;
		baseDamage = 0;
	}

	//NORMAL ATTAK- DAMAGE 1

	public override int Damage(){
		return baseDamage + 1 + SpellDamageModifier();
	}

	public override void Reward(){
		// Range(0, 6) excludes 6, so one of the six slots gets 1 mana. That index is also cast to
		// Block.BlockType for the stolen-mana display before the array is passed to UpdateMana.
		short[] managained = new short[6];
		int i = UnityEngine.Random.Range (0, 6);
		managained [i] = 1;
		app.view.stolenManaView.gameObject.SetActive (true);
		app.view.stolenManaView.SetManaStolen (1, (Block.BlockType)i);
		app.controller.UpdateMana (managained, false);
		app.controller.ShowManaGain();
	}
}
