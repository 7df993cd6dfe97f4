/*
 * Battlefield effects change accuracy and damage and count down turns. The base class passes
 * values through unchanged, and subclasses override these hooks. A fog effect halves accuracy and
 * drives its FogEffectView on each tick and when it expires, while the empty effect never counts
 * down.
 */
using DG.Tweening;
using UnityEngine;
using PathologicalGames;

public class BattlefieldEffect {
	public enum Effect {
		None,
		Fog,
		Shield
	}

	public GameObject view;
	public int turnsLeft;
	public BattlefieldEffect.Effect effect;

	public BattlefieldEffect() {}

	public virtual float AffectAccuracy(float _accuracy) {
		return _accuracy;
	}

	public virtual int AffectDamage(int _damage) {
		return _damage;
	}

	public virtual void Entropy() {
		turnsLeft--;
	}

	public virtual void TimeToDie() {}
}

public class EmptyBFEffect : BattlefieldEffect {
	public EmptyBFEffect() {
		this.effect = BattlefieldEffect.Effect.None;
		this.turnsLeft = 1;
	}

	public override void Entropy() {
		// Do nothing
	}
}

public class FogBFEffect : BattlefieldEffect {
	public FogBFEffect(GameObject _view) {
		this.effect = BattlefieldEffect.Effect.Fog;
		this.view = _view;
		this.turnsLeft = 2;
	}

	public FogBFEffect(GameObject _view, int _turns) {
		this.effect = BattlefieldEffect.Effect.Fog;
		this.view = _view;
		this.turnsLeft = _turns;
	}


	public override float AffectAccuracy(float _accuracy) {
		// Accuracy halved
		return _accuracy * 0.5f;
	}

	public override void TimeToDie() {
		this.view.GetComponent<FogEffectView>().Disappear();
		base.TimeToDie();
	}

	public override void Entropy() {
		base.Entropy();

		this.view.GetComponent<FogEffectView>().UpdateNumber(this.turnsLeft);
		// A fog created with the default two turns reaches 1 after its first tick, so the view
		// switches to its last-turn quiver.
		if (this.turnsLeft == 1) {
			this.view.GetComponent<FogEffectView>().Quiver();
		}
	}
}
