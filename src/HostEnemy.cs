/*
 * Drives an enemy that switches between a closed state, in which damage is resisted, and an open
 * state, in which it fires. Init registers three reactions that route to Prime, Attack and Close.
 * The shared closed flag, set by Attack and Close, decides whether CanAttack passes, whether Hurt
 * zeroes damage and which sprite objects TurnOnSprite shows. Each animation first kills the tweens
 * under tweenID, so it replaces whatever was running on enemySprites. Close and AnimateAttack end
 * by calling EndEvent and returning to AnimateIdle.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class HostEnemy : Enemy
{
	/// <summary>
	/// Each value picks which child GameObject TurnOnSprite activates; boogered pairs with the
	/// booger field.
	/// </summary>
	public enum Sprite
	{
		idle1,
		idle2,
		attack1,
		attack2,
		cringe,
		hurt,
		boogered
	}
	public GameObject idle1;
	public GameObject idle2;
	public GameObject attack1;
	public GameObject attack2;
	public GameObject cringe;
	public GameObject hurt;
	public GameObject booger;

	/// <summary>
	/// Init sets this to true, Attack clears it and Close sets it again.
	/// </summary>
	bool closed;

	public override void Init()
	{
		base.Init();

		closed = true;
		turns = 1;
		// Three reactions are registered: CanAttack combined with Primed goes with Attack,
		// CanAttack alone with Prime, and Nothing with Close, each with a follow-on cause.
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed,
			Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Nothing, Close, EnemyReaction.ReactionCause.Nothing));
	}
	public override bool CanAttack()
	{
		// Attacking is allowed only while closed and while no air occupant holds this enemy's grid
		// cell, found through battlefieldPositionIndex.
		if (closed && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[battlefieldPosition.x,
		    battlefieldPosition.y]].owner_air == null)
		{
			return true;
		}

		return false;
	}
	public override bool Prime()
	{
		// Close is the only place in this class that clears this flag again.
		noFlyOver = true;

		return base.Prime();
	}

	bool Close()
	{
		closed = true;
		noFlyOver = false;
		turnsMade += 1;

		DOTween.Kill(tweenID);
		// The scale is reset so the squash starts from 1. The target 0.5714 × 1.75 ≈ 1.0 keeps the
		// sprite's area roughly constant.
		enemySprites.transform.localScale = Vector3.one;

		var sequence = DOTween.Sequence();
		sequence.Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1.0f), AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1.0f), AttackAnimTime(0.1f))).AppendCallback(() => {
			// EndEvent fires after both squash steps, and before the idle loop starts.
			app.controller.eventsController.EndEvent();
		}).AppendCallback(() => {
			AnimateIdle();
		}).SetId(tweenID);

		return true;
	}
	public override bool Attack()
	{
		closed = false;

		return base.Attack();
	}

	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1)
	{
		// While closed, positive damage is reported as resisted. base.Hurt still runs, with zero
		// damage but the same immunity, status effect and column.
		if (closed == true && damage > 0)
		{
			Resisted();
			damage = 0.0f;
		}

		base.Hurt(damage, _immunity, _status_effect, _column);
	}

	public override void AnimateIdle()
	{	
		// Randomised bop speed: pace runs from 3.75 to 5.25, so the stretch lasts 1.125 to 1.575
		// seconds and enemies bob out of step.
		float pace = UnityEngine.Random.Range(375.0f, 525.0f) / 100.0f;
		DOTween.Kill(tweenID);

		// A quick flatten to 1.25 × 0.8 leads into the endless bop below.
		Sequence open = DOTween.Sequence();
		open.AppendCallback(() => { TurnOnSprite(Sprite.idle1); }).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.0f), 0.15f));

		Sequence bopping = DOTween.Sequence();
		bopping.AppendCallback(() => { TurnOnSprite(Sprite.idle1); }).Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1.0f), 0.3f * pace).SetEase(Ease.InOutQuad))
			.AppendCallback(() => { TurnOnSprite(Sprite.idle1); }).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.0f), 0.2f * pace).SetEase(Ease.InOutQuad)).SetLoops(Int32.MaxValue);

		Sequence idle = DOTween.Sequence();
		// The bop loops up to Int32.MaxValue times, so it effectively runs until the next
		// DOTween.Kill on tweenID.
		idle.Append(open).Append(bopping).SetId(tweenID);
	}
	public override void AnimatePrime()
	{
		DOTween.Kill(tweenID);

		Sequence bowingIn = DOTween.Sequence();
		// The sprite switches to cringe only once the bow-in has finished.
		bowingIn.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1.0f), 0.15f)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.0f), 0.15f)).AppendCallback(() => { TurnOnSprite(Sprite.cringe); });

		Sequence bopping = DOTween.Sequence();
		bopping.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1.0f), 0.15f)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.0f), 0.2f)).SetLoops(Int32.MaxValue).SetId(tweenID);

		Sequence prime = DOTween.Sequence();
		prime.Append(bowingIn).Append(bopping).SetId(tweenID);
	}
	public override void AnimateBoogered()
	{
		DOTween.Kill(tweenID);
		enemySprites.transform.localScale = Vector3.one;

		TurnOnSprite(Sprite.boogered);

		Sequence squeezing = DOTween.Sequence();
		// Scale is squeezed to 0.5 × 2 and then settled back to 1 before the slow wobble.
		squeezing.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2.0f, 1.0f), 0.1f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

		Sequence bopping = DOTween.Sequence();
		bopping.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1.0f), 0.5f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetLoops(Int32.MaxValue);

		Sequence hurt = DOTween.Sequence();
		hurt.Append(squeezing).Append(bopping).SetId(tweenID);
	}

	public override void AnimateHurt()
	{
		DOTween.Kill(tweenID);
		enemySprites.transform.localScale = Vector3.one;

		var bounce = DOTween.Sequence();
		// The two local-axis rotations of −32° and +32° cancel out, so the sprite ends unrotated.
		// DoneHurting is called on completion.
		bounce.AppendCallback(() => { TurnOnSprite(Sprite.hurt); }).Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1.0f), 0.1f).SetEase(Ease.OutQuad)).Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)).Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1.0f), 0.1f)).Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetId(tweenID).OnComplete(() => { DoneHurting();});
	}
	public override void AnimateAttack()
	{
		DOTween.Kill(tweenID);

		var rise = DOTween.Sequence();
		// The bullet is made at the tall 0.6667 × 1.5 peak. The settle back scales with the rows
		// ahead: with mapSize.y 8 and row 3, it lasts 4 × AttackAnimTime(0.25).
		rise.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).AppendCallback(() => { TurnOnSprite(Sprite.cringe); }).Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0), AttackAnimTime(0.15f))).Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1.0f), AttackAnimTime(0.15f))).AppendCallback(() => { TurnOnSprite(Sprite.attack2); }).Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1.0f), AttackAnimTime(0.15f))).AppendCallback(() => { MakeBullet(); }).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y)));

		if (app.view.shitView.availableShit[battlefield_position.x].shielding == false)
		{
			rise.AppendCallback(() => { base.AnimateAttack(); });
		}
		else
		{
			rise.AppendCallback(() => { base.AnimateAttack(); });
		}

		// After the base attack animation, idle resumes, and EndEvent comes after a further
		// AttackAnimTime(0.5) wait.
		rise.AppendCallback(() => { AnimateIdle(); }).AppendInterval(AttackAnimTime(0.5f)).AppendCallback(() => {
			app.controller.eventsController.EndEvent();
		});
	}

	public void TurnOnSprite(Sprite _sprite)
	{
		// The shown object depends on the closed state. With closed false and boogerCounter 0, a
		// request for idle1 shows attack1. With closed true, a request for hurt shows cringe
		// instead of hurt.
		idle1.SetActive((_sprite == Sprite.idle1) && closed == true);
		idle2.SetActive((_sprite == Sprite.idle2) && closed == true);
		attack1.SetActive((_sprite == Sprite.attack1) || ((_sprite == Sprite.idle1 || _sprite == Sprite.idle2) && closed == false && boogerCounter == 0));
		attack2.SetActive(_sprite == Sprite.attack2);
		cringe.SetActive((_sprite == Sprite.cringe) || ((_sprite == Sprite.hurt || _sprite == Sprite.boogered || boogerCounter > 0) && closed == true));
		hurt.SetActive((_sprite == Sprite.hurt) && closed == false || (_sprite == Sprite.boogered || boogerCounter > 0) && closed == false);

		// The booger overlay stays on for as long as boogerCounter is positive, whatever sprite is
		// requested.
		booger.SetActive((_sprite == Sprite.boogered || boogerCounter > 0));
	}
}
