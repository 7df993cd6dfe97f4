using UnityEngine;
using DG.Tweening;

/// <summary>
/// An attack-type spell that deals no damage. Its animation calls Blind(1, true) on the enemy
/// closest in the chosen attack column, then ends the event after a 0.2 second pause.
/// </summary>
public class MomsPadSpell : AttackSpell {
	public MomsPadSpell() {
		Name = "致盲1名敌人！";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(5,3);
		spellName = SpellName.MomsPad;
		manaSize = SpellElement.ManaSize.M;
		
		hasAnimation = true;
		Target = SpellElement.TargetType.FirstInSelectedColumn;
		isActuallyAnAttack = true;	//for UI display purposes
	}
	public override int Damage () {
		return 0;
	}
	
	public override Sequence AttackAnimation () {
		// If the column has no enemy, nothing is blinded, but the returned sequence still ends the
		// event.
		Transform enemy = app.controller.ClosestEnemy(app.model.attackColumn);
		if (enemy != null) {
			enemy.GetComponent<Enemy>().Blind(1, true);
		}
		Sequence mySequence = DOTween.Sequence();
		// EndEvent runs inside the callback, so the event finishes only after the 0.2 second
		// interval.
		mySequence.AppendInterval(0.2f).AppendCallback(() =>{
			app.controller.eventsController.EndEvent();
		});
		return mySequence;
	}
}
