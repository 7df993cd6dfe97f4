/*
 * Works in two steps. CastSpell only switches to the column-selection event. AttackAnimation then
 * applies Booger(1) to every enemy whose x matches attackColumn, in any row, and returns a 0.2
 * second sequence.
 */
using UnityEngine;
using DG.Tweening;

public class SnotRocketSpell : DefenseSpell {
	public SnotRocketSpell() {
		Name = "Booger A Lane";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(1,3);
		spellName = SpellName.SnotRocket;
		manaSize = SpellElement.ManaSize.XL;

		hasAnimation = true;
		Target = SpellElement.TargetType.FullSelectedColumn;
		isActuallyAnAttack = true;
		hasAnimation = true;
	}
	public override int Damage () {
		return 0;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}

		// currentSpell is not cleared here; AttackAnimation clears it once the column has been
		// chosen.
		app.controller.eventsController.SetEvent(new SelectSpellColumn());
		return true;
	}

	public override Sequence AttackAnimation () {
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		for (int i = 0; i < app.model.enemies.Count; i++) {
			if (app.model.enemies[i].position.x == app.model.attackColumn) {
				app.model.enemies[i].Booger(1);
			}
		}
		Sequence mySequence = DOTween.Sequence();
		// Unlike the pad and pepper spells, this sequence has no callback that ends the event.
		mySequence.AppendInterval(0.2f);
		return mySequence;
	}
}
