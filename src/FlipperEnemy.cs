/*
 * An enemy that starts with a random resistance to either puzzle or spell damage and swaps it each
 * time it is hurt. flipParent is turned to face 0 or 180 degrees so the side shown matches the
 * current resistance. TurnOnSprite picks which head pieces are visible for each sprite state.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class FlipperEnemy : ImposterEnemy
{
	public GameObject flipParent;
	
	public override void Init()
	{
		turns = 2;
		base.Init ();
		attackImmunity = Random.Range(0f,1f)<0.5f?Enemy.AttackImmunity.ReducePuzzleDamage:Enemy.AttackImmunity.ReduceSpellDamage;
		flipParent.transform.rotation = Quaternion.Euler(0f,attackImmunity==Enemy.AttackImmunity.ReduceSpellDamage?0:180,0f);
		enemyName = EnemyName.Flipper;
	}

	public override void AnimateHurt()
	{
		// The resistance is swapped before the flip tween is built, so the tween rotates toward
		// the new side.
		if (attackImmunity==Enemy.AttackImmunity.ReducePuzzleDamage) attackImmunity = Enemy.AttackImmunity.ReduceSpellDamage;
		else attackImmunity = Enemy.AttackImmunity.ReducePuzzleDamage;
		base.AnimateHurt();
		// Inserted at time 0 so the quarter-second flip runs alongside the hurt animation built by
		// the base call.
		AnimTween.Insert(0,flipParent.transform.DORotate(new Vector3(0f,attackImmunity==Enemy.AttackImmunity.ReduceSpellDamage?0:180,0f),0.25f).SetEase(Ease.InOutQuad));
	}

	public override void TurnOnSprite(Sprite _sprite, bool _inherent_scale)
	{
		idleHead.spriteObject.SetActive(_sprite==Sprite.idle1||_sprite==ImposterEnemy.Sprite.idle2||_sprite==ImposterEnemy.Sprite.boogered);
		// The legs stay visible for every sprite.
		idleLegs1.SetActive(true);
		booger.spriteObject.SetActive(_sprite==Sprite.boogered);
		hurtHead.spriteObject.SetActive(_sprite==ImposterEnemy.Sprite.hurt);
		primeHead.spriteObject.SetActive(_sprite==Sprite.prime||_sprite==Sprite.attack1);
		attack2Head.spriteObject.SetActive(_sprite==ImposterEnemy.Sprite.attack2);
	}

}
