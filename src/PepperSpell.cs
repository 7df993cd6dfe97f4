/*
 * An attack-type spell that deals no damage. Its animation applies Booger(1) and then Knockback to
 * the enemy closest in the chosen attack column, and ends the event after a 0.2 second pause.
 */
using UnityEngine;
using DG.Tweening;

public class PepperSpell : AttackSpell {
	public PepperSpell() {
		Name = "黏上鼻涕并击退！";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(3,3);
		spellName = SpellName.Pepper;
		manaSize = SpellElement.ManaSize.M;
		
		hasAnimation = true;
		Target = SpellElement.TargetType.FirstInSelectedColumn;
		isActuallyAnAttack = true;	//for UI display purposes
	}
	public override int Damage () {
		return 0;
	}
	
	public override Sequence AttackAnimation () {
		Transform enemy = app.controller.ClosestEnemy(app.model.attackColumn);
		// Booger is applied before Knockback. An empty column skips both, but the event still ends
		// through the sequence.
		if (enemy != null) {
			enemy.GetComponent<Enemy>().Booger(1);
			enemy.GetComponent<Enemy>().Knockback();
		}
		Sequence mySequence = DOTween.Sequence();
		mySequence.AppendInterval(0.2f).AppendCallback(() =>{
			app.controller.eventsController.EndEvent();
		});
		return mySequence;
	}
}
