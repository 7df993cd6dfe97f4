/*
 * Defines an imposter variant with three turns per round that can always move: it moves to the
 * front and attacks once it is in the front row. It also picks which head and leg sprites show for
 * each animation state.
 */
using UnityEngine;
using DG.Tweening;

public class IsaacsEnemy : ImposterEnemy {
	public override void Init () {
		// Set before base.Init so the value is already in place while the base setup runs.
		this.turns = 3;
		base.Init();
		
		reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow,
			Attack,
			EnemyReaction.ReactionCause.Attacking
		));
		reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanMove,
			MoveToFront,
			EnemyReaction.ReactionCause.Moving
		));
	}

	public override bool CanMove() {
		return true;
	}

	public override void TurnOnSprite(Sprite _sprite, bool _inherent_scale) {
		idleHead.spriteObject.SetActive(_sprite == Sprite.idle ||
										_sprite == Sprite.idle2 ||
										_sprite == Sprite.boogered ||
										boogerCounter > 0);
		if (_sprite == Sprite.idle ||
			_sprite == Sprite.boogered || 
			_sprite == Sprite.hurt || 
			_sprite == Sprite.prime ||
			_sprite == Sprite.attack1 ||
			_sprite == Sprite.idle2)
			idleLegs1.SetActive(true);
		if (_sprite == Sprite.idle2)
			idleLegs1.transform.localScale = new Vector3(-1f, 1f, 1f);
		else
			idleLegs1.transform.localScale = new Vector3(1f, 1f, 1f);
		booger.spriteObject.SetActive(_sprite == Sprite.boogered);
		hurtHead.spriteObject.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.attack2 || _sprite == Sprite.prime);
		attack1Head.spriteObject.SetActive(_sprite == Sprite.attack1);
	}
	
	public override void timeToDie() {
		// Action points are reduced before the base death handling runs.
		this.ReduceActionPoints();
		base.timeToDie();
	}
}
