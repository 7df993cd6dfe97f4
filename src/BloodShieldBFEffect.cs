/*
 * A shield that absorbs damage: every incoming hit becomes 0, and because Entropy is empty it
 * never counts down; TimeToDie dismisses its BloodShieldEffectView.
 */
using UnityEngine;

public class BloodShieldBFEffect : BattlefieldEffect {
	public BloodShieldBFEffect(GameObject _view) {
		this.effect = BattlefieldEffect.Effect.Shield;
		this.view = _view;
		this.turnsLeft = 1;
	}
	
	public BloodShieldBFEffect(GameObject _view, int _turns) {
		this.effect = BattlefieldEffect.Effect.Shield;
		this.view = _view;
		this.turnsLeft = _turns;
	}
	
	public override void Entropy() {
		
	}
	
	public override int AffectDamage(int _damage) {
		base.TimeToDie();
		return 0;
	}

	public override void TimeToDie() {
		base.TimeToDie();
		this.view.GetComponent<BloodShieldEffectView>().Disappear();
	}
}
