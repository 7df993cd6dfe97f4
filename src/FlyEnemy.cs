/*
 * Runs a flying enemy's turn choices and its looks. Init registers three reactions, listed with
 * the primed front-row attack first, then priming in the front row, then moving to the front. Each
 * Animate method kills the running AnimTween, builds a new DOTween sequence tagged with tweenID
 * and stores it back in AnimTween. Sequence callbacks call TurnOnSprite, which shows one sprite
 * object, records it in currentSprite and moves the crown onto it. The melee flight ends the
 * current event and restarts the idle loop.
 */
using UnityEngine;
using DG.Tweening;

public class FlyEnemy : Enemy
{
	/// <summary>
	/// Each value selects one EnemySprite field in TurnOnSprite; boogered1 and boogered2 map to
	/// booger1 and booger2.
	/// </summary>
	public enum Sprite
	{
		idle1,
		idle2,
		hurt,
		attack,
		prime1,
		prime2,
		boogered1,
		boogered2
	}
	public EnemySprite idle1;
	public EnemySprite idle2;
	public EnemySprite hurt;
	public EnemySprite attack;
	public EnemySprite prime1;
	public EnemySprite prime2;
	public EnemySprite booger1;
	public EnemySprite booger2;
	/// <summary>
	/// Last sprite chosen by TurnOnSprite; every Animate method scales it and TurnOnSprite copies
	/// its scale to the next sprite, so it must be non-null.
	/// </summary>
	EnemySprite currentSprite;

	public override void Init()
	{
		// Set before anything can read currentSprite.spriteObject, since every Animate method and
		// TurnOnSprite dereference it.
		currentSprite = idle1;
		base.Init();
		turns = 1;
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
	}

	public override void AnimateIdle()
	{
		// Stretches the hover durations, e.g. 1.25 turns each 4 s half of the 8 s sway into 5 s.
		float idleJumpSpeedMult = Random.Range(0.75f, 1.25f);

		// Kill(true) jumps the old sequence to its end values before killing it, so no
		// half-finished scale or position is left behind.
		AnimTween.Kill(true);
		var anim1 = DOTween.Sequence();
		anim1.Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.15f))
			.AppendCallback(() => { TurnOnSprite(Sprite.idle1); });
		var anim2 = DOTween.Sequence();
		// Flips idle2 and idle1 every 0.15 s; int.MaxValue loops stand in for endless looping.
		anim2.AppendInterval(0.15f)
			.AppendCallback(() => { TurnOnSprite(Sprite.idle2); })
			.AppendInterval(0.15f)
			.AppendCallback(() => { TurnOnSprite(Sprite.idle1); })
			.SetLoops(int.MaxValue);
		var animJumpIn = DOTween.Sequence();
		// Glides into the hover start point in 0.15 s, the same length as anim1's scale reset.
		animJumpIn.Append(enemySprites.transform.DOLocalMove(new Vector3(0.2f, 1.168065f, -0.1f), 0.15f));
		float animJumpIdleMoveTime = 8.0f;
		var animJumpIdle = DOTween.Sequence();
		// Sways X from 0.2 to -0.2 and back, one leg per half of animJumpIdleMoveTime.
		animJumpIdle.Append(enemySprites.transform.DOLocalMoveX(-0.2f, (animJumpIdleMoveTime / 2) * idleJumpSpeedMult).SetEase(Ease.InOutQuad))
			.Append(enemySprites.transform.DOLocalMoveX(0.2f, (animJumpIdleMoveTime / 2) * idleJumpSpeedMult).SetEase(Ease.InOutQuad));
		// Six bobs over 8 s: pointTime is 8/12 ≈ 0.667, so dips to 1.068065 start at 0, 1.333,
		// 2.667… and rises back to 1.168065 start at 0.667, 2.0, 3.333….
		for (short points = 0; points < 6; points++)
		{
			float pointTime = animJumpIdleMoveTime / 12;
			animJumpIdle.Insert(points * pointTime * 2, enemySprites.transform.DOLocalMoveY(1.068065f, pointTime * idleJumpSpeedMult).SetEase(Ease.InOutQuad));
			animJumpIdle.Insert(points * pointTime * 2 + pointTime, enemySprites.transform.DOLocalMoveY(1.168065f, pointTime * idleJumpSpeedMult).SetEase(Ease.InOutQuad));
		}
		// Two Z cycles over 8 s: pointTime is 2, so it moves forward at 0 and 4 s and back at 2
		// and 6 s.
		for (short points = 0; points < 2; points++)
		{
			float pointTime = animJumpIdleMoveTime / 4;
			animJumpIdle.Insert(points * pointTime * 2, enemySprites.transform.DOLocalMoveZ(0.1f, pointTime * idleJumpSpeedMult).SetEase(Ease.InOutQuad));
			animJumpIdle.Insert(points * pointTime * 2 + pointTime, enemySprites.transform.DOLocalMoveZ(-0.1f, pointTime * idleJumpSpeedMult).SetEase(Ease.InOutQuad));
		}
		animJumpIdle.SetLoops(int.MaxValue);

		// anim2's sprite flipping starts only after anim1's 0.15 s; the jump-in runs from 0 and
		// the looping hover starts at 0.15 s, when the jump-in ends.
		AnimTween = DOTween.Sequence()
			.Append(anim1)
			.Append(anim2)
			.Insert(0f, animJumpIn)
			.Insert(0.15f, animJumpIdle)
			.SetId(tweenID);
	}

	public override void AnimateBoogered()
	{
		AnimTween.Kill(true);

		// Reset before switching, because TurnOnSprite copies the current scale onto the new
		// sprite.
		currentSprite.spriteObject.transform.localScale = Vector3.one;
		TurnOnSprite(Sprite.boogered1);
		var anim1 = DOTween.Sequence();
		// After TurnOnSprite, currentSprite is booger1, so this squashes it to (0.5, 1, 2) in 0.1
		// s and restores it in 0.3 s.
		anim1.Append(currentSprite.spriteObject.transform.DOScale(new Vector3(0.5f, 1, 2), 0.1f))
			.Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.3f));
		var anim2 = DOTween.Sequence();
		anim2.AppendInterval(0.15f)
			.AppendCallback(() => { TurnOnSprite(Sprite.boogered2); })
			.AppendInterval(0.15f)
			.AppendCallback(() => { TurnOnSprite(Sprite.boogered1); })
			.SetLoops(int.MaxValue);
		var animJump = DOTween.Sequence();
		// Settles at y 1.1, then bobs down to 1.068065 and back every 0.4 s.
		animJump.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.1f, 0), 0.15f));
		var animJumpIdle = DOTween.Sequence();
		animJumpIdle.Insert(0, enemySprites.transform.DOLocalMoveY(1.068065f, 0.2f).SetEase(Ease.InOutQuad))
			.Insert(0.2f, enemySprites.transform.DOLocalMoveY(1.1f, 0.2f).SetEase(Ease.InOutQuad))
			.SetLoops(int.MaxValue);

		AnimTween = DOTween.Sequence()
			.Append(anim1)
			.Append(anim2)
			.Insert(0f, animJump)
			.Insert(0.15f, animJumpIdle)
			.SetId(tweenID);
	}

	public override void AnimateHurt()
	{
		AnimTween.Kill(true);
		// Reset so TurnOnSprite(hurt) carries scale one onto the hurt sprite.
		currentSprite.spriteObject.transform.localScale = Vector3.one;
		var anim = DOTween.Sequence();
		// The squash (0.5714 × 1.75 ≈ 1) and the -32° tilt are then reversed; the +32° additive
		// rotation returns the tilt to net zero. DoneHurting runs only when the whole sequence
		// completes.
		anim.AppendCallback(() => { TurnOnSprite(Sprite.hurt); })
			.Append(hurt.spriteObject.transform.DOScale(new Vector3(0.5714f, 1f, 1.75f), 0.1f).SetEase(Ease.OutQuad))
			.Join(hurt.spriteObject.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
			.Append(hurt.spriteObject.transform.DOScale(new Vector3(1.75f, 1f, 0.5714f), 0.1f))
			.Join(hurt.spriteObject.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd))
			.Append(hurt.spriteObject.transform.DOScale(Vector3.one, 0.3f))
			.SetId(tweenID).OnComplete(() => { DoneHurting(); });
		AnimTween = anim;
	}

	public override void AnimatePrime()
	{
		AnimTween.Kill(true);
		var animJump = DOTween.Sequence();
		// Resets scale and lowers to hover height before the prime blink begins.
		animJump.Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.15f))
			.Join(enemySprites.transform.DOLocalMove(new Vector3(0, 1.068065f, 0), 0.15f))
			.AppendCallback(() => { TurnOnSprite(Sprite.prime1); });
		var animBlink = DOTween.Sequence();
		animBlink.AppendInterval(0.15f)
			.AppendCallback(() => { TurnOnSprite(Sprite.prime1); })
			.AppendInterval(0.15f)
			.AppendCallback(() => { TurnOnSprite(Sprite.prime2); })
			.SetLoops(int.MaxValue);
		var anim = DOTween.Sequence();
		anim.Append(animJump)
			.Append(animBlink)
			.SetId(tweenID);
		AnimTween = anim;
	}

	public override void AnimateAttack()
	{
		// Attacking uses the same animation as melee.
		AnimateMelee();
	}

	public override void AnimateMelee()
	{
		AnimTween.Kill(true);
		var animJump = DOTween.Sequence();
		animJump.Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
			.Join(enemySprites.transform.DOLocalMove(new Vector3(0, 1.068065f, 0), AttackAnimTime(0.15f)))
			.AppendCallback(() => { TurnOnSprite(Sprite.idle1); });
		// World position taken before any tween moves the sprites; it is the Z target of the
		// return flight.
		Vector3 startPos = enemySprites.transform.position;
		var animBlink = DOTween.Sequence();
		// Two prime1/prime2 blinks, then attack for 0.1 and prime2 for 0.2 (before AttackAnimTime
		// scaling).
		for (int i = 0; i < 2; i++)
			animBlink.AppendInterval(AttackAnimTime(0.15f))
				.AppendCallback(() => { TurnOnSprite(Sprite.prime1); })
				.AppendInterval(AttackAnimTime(0.15f))
				.AppendCallback(() => { TurnOnSprite(Sprite.prime2); });
		animBlink.AppendCallback(() => { TurnOnSprite(Sprite.attack); })
			.AppendInterval(AttackAnimTime(0.1f))
			.AppendCallback(() => { TurnOnSprite(Sprite.prime2); })
			.AppendInterval(AttackAnimTime(0.2f));
		var animFly = DOTween.Sequence();
		// Picks the dive target by this enemy's column battlefield_position.x: with no shielding
		// item there, it dives to bumboHurt and drops to y 0.1; otherwise it dives to that item
		// and drops to y 0.
		if(!app.view.shitView.availableShit[battlefield_position.x].shielding)
		{
			// Timeline before scaling: wait 0.375, fly Z for 0.2 while rising to 1.5 in 0.1, then
			// fall from 0.475 so the drop ends with the Z move at 0.575. base.AnimateAttack fires
			// at impact.
			animFly.AppendInterval(AttackAnimTime(0.375f))
			.Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
			.Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
			.Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
			.AppendCallback(() => { base.AnimateAttack(); });
		}
		else
		{
			animFly.AppendInterval(AttackAnimTime(0.375f))
			.Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
			.Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
			.Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
			.AppendCallback(() => { base.AnimateAttack(); });
		}
		// The receiver chain runs before Insert's argument is evaluated, so Duration() already
		// includes this return leg. The final descent to 1.068065 therefore fills the leg's last
		// 0.1. animBlink is inserted at 0, so it plays alongside the flight.
		animFly.Append(enemySprites.transform.DOMoveZ(startPos.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
			.Join(enemySprites.transform.DOMoveY(1.25f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
			.Insert(animFly.Duration() - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(1.068065f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
			.AppendInterval(AttackAnimTime(0.125f))
			.Insert(0f, animBlink)
			.AppendCallback(() => { app.controller.eventsController.EndEvent(); })
			.AppendCallback(() => { AnimateIdle(); });
		AnimTween = animFly;
	}

	public void TurnOnSprite(Sprite _sprite, bool _inherent_scale = true)
	{
		// While boogerCounter > 0 every normal sprite stays hidden. Booger1 shows unless boogered2
		// was asked for. E.g. counter 1 and idle2 shows booger1, yet currentSprite still becomes
		// idle2.
		idle1.spriteObject.SetActive(_sprite == Sprite.idle1 && boogerCounter == 0);
		idle2.spriteObject.SetActive(_sprite == Sprite.idle2 && boogerCounter == 0);
		hurt.spriteObject.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
		attack.spriteObject.SetActive(_sprite == Sprite.attack && boogerCounter == 0);
		prime1.spriteObject.SetActive(_sprite == Sprite.prime1 && boogerCounter == 0);
		prime2.spriteObject.SetActive(_sprite == Sprite.prime2 && boogerCounter == 0);
		booger1.spriteObject.SetActive(_sprite == Sprite.boogered1 || (_sprite != Sprite.boogered2 && boogerCounter > 0));
		booger2.spriteObject.SetActive(_sprite == Sprite.boogered2);
		// Captured before switching, so a scale partway through a tween carries over to the newly
		// shown sprite.
		Vector3 localScaleOfCurrentSprite = Vector3.one;
		localScaleOfCurrentSprite = currentSprite.spriteObject.transform.localScale;
		switch (_sprite)
		{
			case Sprite.idle1:
				currentSprite = idle1;
				break;
			case Sprite.idle2:
				currentSprite = idle2;
				break;
			case Sprite.hurt:
				currentSprite = hurt;
				break;
			case Sprite.attack:
				currentSprite = attack;
				break;
			case Sprite.prime1:
				currentSprite = prime1;
				break;
			case Sprite.prime2:
				currentSprite = prime2;
				break;
			case Sprite.boogered1:
				currentSprite = booger1;
				break;
			case Sprite.boogered2:
				currentSprite = booger2;
				break;
			default:
				break;
		}
		// The crown follows whichever sprite is current, using that sprite's own offset and
		// rotation, with unit scale relative to the new parent.
		crown.transform.SetParent(currentSprite.spriteObject.transform);
		crown.transform.localPosition = currentSprite.crownLocalPosition;
		crown.transform.localRotation = Quaternion.Euler(currentSprite.crownLocalRotation);
		crown.transform.localScale = Vector3.one;
		// Applied after reparenting, so the crown as a child scales along with the sprite.
		currentSprite.spriteObject.transform.localScale = localScaleOfCurrentSprite;
	}
}
