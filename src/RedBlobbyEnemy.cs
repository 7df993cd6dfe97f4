/*
 * An enemy that, through its reaction list, shields a living ally, primes and then fires a bullet,
 * or moves forward, with a DOTween squash-and-stretch animation for each state. While the health
 * state is full, incoming damage is passed on as zero, and the hurt animation switches the state
 * to half partway through. The timetospell flag alternates spells with attacks: CastShield clears
 * it and AnimateAttack sets it again. Animations share tweenID, so each new one kills the previous
 * by that id. TurnOnSprite picks the visible sprite objects from the requested sprite, the health
 * state and boogerCounter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class RedBlobbyEnemy : Enemy
{
	public enum Sprite { idle, attack, hurt, prime, boogered };
	public EnemySprite idle, idleHalf, hurt, prime, primeHalf, attack, attackHalf, booger;
	public enum HealthState { full, half }
	public HealthState healthState = HealthState.full;
	
	private EnemySprite currentSprite;

	/// <summary>
	/// True after Init and after each attack; CanSpell only searches for targets while it is set,
	/// so at most one shield is cast between attacks.
	/// </summary>
	private bool timetospell;
	/// <summary>
	/// Filled by CanSpell and read later by CastShield's delayed callback, so CastShield depends on
	/// CanSpell having run just before it.
	/// </summary>
	private List<Enemy> enemiesToShield;
	
	public override void Init()
	{
		turns = 1;
		base.Init();
		timetospell = true;
		enemiesToShield = new List<Enemy>();
		
		// Each reaction pairs a cause with an action and the cause it produces; Prime produces
		// Primed, which leads to Attack, so an attack comes only after priming.
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, CastShield, EnemyReaction.ReactionCause.Spelled));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
	}

	public override bool CanSpell()
	{
		if (timetospell)
		{
			enemiesToShield.Clear();
			// A living enemy qualifies only if the battlefield effect at its grid cell, found
			// through battlefieldPositionIndex, is None; this enemy itself can qualify.
			for (short i = 0; i < app.model.enemies.Count; i++)
				if (app.model.enemies[i].alive && app.model.aiModel.battlefieldEffects[app.model.aiModel.battlefieldPositionIndex[app.model.enemies[i].position.x, app.model.enemies[i].position.y]].effect == BattlefieldEffect.Effect.None)
					enemiesToShield.Add(app.model.enemies[i]);
				
			// With no candidates it returns false and timetospell stays true, so the search
			// repeats on the next check.
			if (enemiesToShield.Count > 0)
				return true;
		}
		
		return false;
	}

	public bool CastShield()
	{
		float pause = AttackAnimTime(1f);
		
		timetospell = false;
		turnsMade++;

		// Kill(true) completes the running tween before it is replaced.
		AnimTween.Kill(true);
		
		AnimTween = DOTween.Sequence()
			.Append(DOTween.Sequence()
			.AppendCallback(() => { TurnOnSprite(Sprite.idle); })
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)))
			.Append(DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f * pause).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f * pause).SetEase(Ease.InOutQuad))
			.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * pause).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * pause).SetEase(Ease.InOutQuad))
			.AppendCallback(() =>
			{
				// The integer Random.Range excludes its upper bound, so the index runs from 0 to
				// Count - 1; the list is read when this callback fires, not when the cast starts.
				enemiesToShield[Random.Range(0, enemiesToShield.Count)].AddStatus(
					EnemyStatusView.EnemyStatus.BloodShield, 2);
			})
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f * pause).SetEase(Ease.InQuad))
			.AppendCallback(() =>
			{
				TurnOnSprite(Sprite.idle);
			})
			.AppendInterval(0.5f * pause)
			.InsertCallback(0.2f * pause, () =>
			{
				TurnOnSprite(Sprite.prime);
			})
			.InsertCallback(0.55f * pause, () =>
			{
				TurnOnSprite(Sprite.attack);
			})
			.AppendCallback(() =>
			{
				AnimateIdle();
			}))
			.SetId(tweenID);
			
		return true;
	}
	
	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1)
	{
		// Only the first hit in full state is zeroed, because AnimateHurt calls ChangeHealthState
		// and later hits then pass their damage through.
		if (healthState == HealthState.full)
		{
			damage = 0;
			AnimateHurt();
		}
		base.Hurt(damage, _immunity, _status_effect, _column);
	}

	public void ChangeHealthState()
	{
		healthState = HealthState.half;
	}
	
	public override void AnimateIdle()
	{
		// A random factor keeps enemies out of step; at 0.8 one loop lasts (0.677 + 0.4317) × 0.8
		// ≈ 0.887 s.
		float pWaitTime = Random.Range(0.75f, 1f);

		DOTween.Kill(tweenID);
		
		Sequence prevSeq = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f))
			.AppendCallback(() =>
			{
				TurnOnSprite(Sprite.idle);
			});
		
		Sequence animSeq = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.35f, 0.7407f, 1f), 0.677f * pWaitTime).SetEase(Ease.InOutQuad))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.4317f * pWaitTime).SetEase(Ease.InOutQuad)).SetLoops(Int32.MaxValue);

		DOTween.Sequence()
			.Append(prevSeq)
			.Append(animSeq)
			.SetId(tweenID);
	}
	
	public override void AnimatePrime()
	{
		float pWaitTime = Random.Range(0.75f, 1f);
		
		DOTween.Kill(tweenID);
		
		Sequence prevSeq = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f * pWaitTime))
			.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f * pWaitTime))
			.AppendCallback(() =>
			{
				TurnOnSprite(Sprite.prime);
			});

		Sequence animSeq = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f * pWaitTime))
			.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * pWaitTime)).SetLoops(Int32.MaxValue).SetId(tweenID);

		DOTween.Sequence()
			.Append(prevSeq)
			.Append(animSeq)
			.SetId(tweenID);
	}
	
	public override void AnimateAttack()
	{
		DOTween.Kill(tweenID);
		
		// Resetting here lets CanSpell look for shield targets again after this attack.
		timetospell = true;
		
		Sequence animSeq = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), AttackAnimTime(0.15f)))
			.Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), AttackAnimTime(0.15f)))
			.Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f)))
			.Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f)))
			.AppendCallback(() => { TurnOnSprite(Sprite.attack); })
			.AppendCallback(() =>
			{
				MakeBullet();
			})
			.Append(enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f),AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y)))
			.AppendCallback(() => { base.AnimateAttack(); });
		
		// The event ends only after idle resumes and a further AttackAnimTime(0.5) wait, so the
		// events controller waits for the whole attack.
		animSeq.AppendCallback(() => { AnimateIdle(); })
			.AppendInterval(AttackAnimTime(0.5f))
			.AppendCallback(() => { app.controller.eventsController.EndEvent(); });
	}
	
	public override void AnimateHurt()
	{
		DOTween.Kill(tweenID);
		enemySprites.transform.localScale = Vector3.one;
		
		Sequence animSeq = DOTween.Sequence()
			.AppendCallback(() => { TurnOnSprite(Sprite.hurt); })
			.Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f).SetEase(Ease.OutQuad))
			.Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
			.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f))
			.AppendCallback(() => { ChangeHealthState(); })
			.Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetId(tweenID);
		
		// DoneHurting runs only when the whole hurt sequence has finished.
		animSeq.OnComplete(() => { DoneHurting(); });
	}
	
	public override void AnimateBoogered()
	{
		DOTween.Kill(tweenID);
		enemySprites.transform.localScale = Vector3.one;
		
		TurnOnSprite(Sprite.boogered);
		
		Sequence prevSeq = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
		
		Sequence animSeq = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetLoops(Int32.MaxValue);
		
		DOTween.Sequence()
			.Append(prevSeq)
			.Append(animSeq)
			.SetId(tweenID);
	}
	
	public void TurnOnSprite(Sprite _sprite)
	{
		// Idle sprites also show whenever boogerCounter > 0, beside the booger overlay; the health
		// state picks the full or half variant.
		idle.spriteObject.SetActive((_sprite == Sprite.idle || _sprite == Sprite.boogered || boogerCounter > 0) && healthState == HealthState.full);
		idleHalf.spriteObject.SetActive((_sprite == Sprite.idle || _sprite == Sprite.boogered || boogerCounter > 0) && healthState == HealthState.half);
		hurt.spriteObject.SetActive(_sprite == Sprite.hurt && healthState == HealthState.full);
		prime.spriteObject.SetActive(_sprite == Sprite.prime && healthState == HealthState.full);
		// In half state a hurt request shows primeHalf, because no half hurt sprite exists.
		primeHalf.spriteObject.SetActive((_sprite == Sprite.prime || _sprite == Sprite.hurt) && healthState == HealthState.half);
		attack.spriteObject.SetActive(_sprite == Sprite.attack && healthState == HealthState.full);
		attackHalf.spriteObject.SetActive(_sprite == Sprite.attack && healthState == HealthState.half);
		booger.spriteObject.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
	}
}
