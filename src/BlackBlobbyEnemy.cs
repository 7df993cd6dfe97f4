/*
 * An enemy that takes turns between disabling one of the player's spells and firing a bullet, and
 * that ignores the first hit it takes. Init registers reactions for moving, priming and attacking.
 * Both CastDisable and AnimateAttack flip timetospell, and CanSpell reports that flag. Hurt,
 * AnimateHurt and ChangeHealthState move healthState from full to half. TurnOnSprite then shows
 * the matching sprite set. The animation sequences share tweenID, so starting one kills the one
 * that is running.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BlackBlobbyEnemy : Enemy
{
	public override void Init()
	{
		base.Init();
		// Starts true, so CanSpell reports true until CastDisable or AnimateAttack flips it.
		this.timetospell = true;
		this.enemiesToShield = new List<Enemy>();
		this.turns = 1;
		// Each reaction pairs a cause with an effect and a follow-up cause: Prime runs on
		// CanAttack, Attack on Primed and MoveToFront on CanMove.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Primed, new EnemyReaction.Effect(this.Attack), EnemyReaction.ReactionCause.Attacking));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, new EnemyReaction.Effect(this.Prime), EnemyReaction.ReactionCause.Primed));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, new EnemyReaction.Effect(this.MoveToFront), EnemyReaction.ReactionCause.Moving));
	}

	/// <summary>
	/// Collects the views among the first spells.Count entries of app.view.spells that are not yet
	/// disabled, then disables one at random. For example, with 3 candidates Range(0, 3) yields 0,
	/// 1 or 2, because the int overload excludes its maximum. If there are no candidates, nothing
	/// is disabled, but ManaDrain still runs.
	/// </summary>
	public void DisableRandomSpell()
	{
		List<SpellView> list = new List<SpellView>();
		for (short num = 0; num < app.model.characterSheet.spells.Count; num += 1)
		{
			if (!app.view.spells[(int)num].IsDisabled())
			{
				list.Add(app.view.spells[(int)num]);
			}
		}
		if (list.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			list[index].DisableSpell();
		}
		ManaDrain();
	}

	public override bool CanSpell()
	{
		return this.timetospell;
	}

	public bool CastDisable()
	{
		// Every duration below is scaled by this factor.
		float playbackSpeed = this.AttackAnimTime(1f);
		this.timetospell = !this.timetospell;
		turnsMade++;
		// Kills with complete = true, so the previous animation jumps to its end state before the
		// cast starts.
		AnimTween.Kill(true);
		Sequence sequence = DOTween.Sequence();
		sequence.AppendCallback(delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.idle);
		}).Append(enemySprites.transform.DOScale(Vector3.one, 0.15f * playbackSpeed));
		Sequence sequence2 = DOTween.Sequence();
		// Squashes to 1.25 x 0.8 over 0.4, then stretches to 0.8 x 1.25 over 0.3. It then calls
		// DisableSpell, dims the room to the DisableSpell scheme, settles and restores the Enemy
		// lighting. The InsertCallbacks fire at fixed times: at speed 1, prime shows at 0.2s,
		// mid-squash, and attack at 0.55s, during the stretch that runs from 0.4 to 0.7.
		sequence2.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f * playbackSpeed).SetEase(Ease.InOutQuad)).Join(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f * playbackSpeed).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * playbackSpeed).SetEase(Ease.InOutQuad)).Join(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * playbackSpeed).SetEase(Ease.InOutQuad)).AppendCallback(delegate()
		{
			this.app.controller.DisableSpell(true);
		}).AppendCallback(delegate()
		{
			this.app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.DisableSpell, 0.125f * playbackSpeed, true);
		}).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f * playbackSpeed).SetEase(Ease.InQuad)).AppendCallback(delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.idle);
		}).AppendInterval(0.25f * playbackSpeed).AppendCallback(delegate()
		{
			this.app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Enemy, 0.125f * playbackSpeed, true);
		}).AppendInterval(0.25f * playbackSpeed).InsertCallback(0.2f * playbackSpeed, delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.prime);
		}).InsertCallback(0.55f * playbackSpeed, delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.attack);
		}).AppendCallback(delegate()
		{
			this.AnimateIdle();
		});
		// Wrapping both parts in AnimTween under tweenID lets the next animation stop the whole
		// cast through a single kill.
		AnimTween = DOTween.Sequence().Append(sequence).Append(sequence2).SetId(tweenID);
		return true;
	}

	public override void Hurt(float damage, Enemy.AttackImmunity _immunity = Enemy.AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1)
	{
		// Mana is drained on every hit, including the one that is absorbed.
		ManaDrain();
		// While at full health the damage becomes 0. AnimateHurt switches to half partway through,
		// so only the first hit is absorbed.
		if (healthState == BlackBlobbyEnemy.HealthState.full)
		{
			damage = 0f;
			AnimateHurt();
		}
		base.Hurt(damage, _immunity, _status_effect, _column);
	}

	public void ChangeHealthState()
	{
		// One-way: nothing in this class sets healthState back to full.
		healthState = BlackBlobbyEnemy.HealthState.half;
	}

	public override void AnimateIdle()
	{
		// Random speed factor in [0.75, 1]. For example, 0.8 gives a breathing cycle of 0.677*0.8
		// + 0.4317*0.8 ≈ 0.887s.
		float num = UnityEngine.Random.Range(0.75f, 1f);
		// Kills without completing, so the scale stays wherever it was; the first sequence eases
		// it back to one over 0.15s.
		DOTween.Kill(tweenID, false);
		Sequence sequence = DOTween.Sequence().Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.idle);
		});
		Sequence sequence2 = DOTween.Sequence().Append(enemySprites.transform.DOScale(new Vector3(1.35f, 0.7407f, 1f), 0.677f * num).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOScale(Vector3.one, 0.4317f * num).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);
		DOTween.Sequence().Append(sequence).Append(sequence2).SetId(tweenID);
	}

	public override void AnimatePrime()
	{
		float num = UnityEngine.Random.Range(0.75f, 1f);
		DOTween.Kill(tweenID, false);
		Sequence sequence = DOTween.Sequence().Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f * num)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f * num)).AppendCallback(delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.prime);
		});
		// The loop carries tweenID itself as well as through its wrapper, so a kill by id reaches
		// either one.
		Sequence sequence2 = DOTween.Sequence().Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f * num)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * num)).SetLoops(int.MaxValue).SetId(tweenID);
		DOTween.Sequence().Append(sequence).Append(sequence2).SetId(tweenID);
	}

	public override void AnimateAttack()
	{
		DOTween.Kill(tweenID, false);
		// An attack flips the flag just as a cast does.
		this.timetospell = !this.timetospell;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).Join(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), AttackAnimTime(0.15f), false)).Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f))).Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f))).AppendCallback(delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.attack);
		}).AppendCallback(delegate()
		{
			// The scale-back lasts one AttackAnimTime(0.25f) per row between this enemy and the
			// last row. With mapSize.y = 5 and position y = 1 the multiplier is 3; on the last row
			// it is 0.
			this.MakeBullet();
		}).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f) * (float)(app.model.mapModel.mapSize.y - 1 - this.battlefield_position.y)));
		// This sequence gets no tweenID. After the base attack it disables a spell, waits, and
		// then ends the current event before returning to idle.
		sequence.AppendCallback(delegate()
		{
			base.AnimateAttack();
		});
		sequence.AppendCallback(delegate()
		{
			this.app.controller.DisableSpell(true);
		});
		sequence.AppendInterval(AttackAnimTime(0.5f)).AppendCallback(delegate()
		{
			this.app.controller.eventsController.EndEvent();
		}).AppendCallback(delegate()
		{
			this.AnimateIdle();
		});
	}

	public override void AnimateHurt()
	{
		DOTween.Kill(tweenID, false);
		// The kill does not complete the old tween, so the scale is reset by hand.
		enemySprites.transform.localScale = Vector3.one;
		Sequence sequence = DOTween.Sequence();
		sequence.AppendCallback(delegate()
		{
			this.TurnOnSprite(BlackBlobbyEnemy.Sprite.hurt);
		}).Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f).SetEase(Ease.OutQuad)).Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)).Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f)).AppendCallback(delegate()
		{
			// Runs after the second squash; from here on TurnOnSprite picks the half-health
			// sprites. The two 32° additive rotations cancel out.
			this.ChangeHealthState();
		}).Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetId(tweenID).OnComplete(delegate()
		{
			// DoneHurting waits until the whole sequence completes.
			this.DoneHurting();
		});
	}

	public override void AnimateBoogered()
	{
		DOTween.Kill(tweenID, false);
		this.TurnOnSprite(BlackBlobbyEnemy.Sprite.boogered);
		Sequence sequence = DOTween.Sequence();
		// A sharp 0.5 x 2 stretch, followed by an endless 1.111 x 0.9 wobble.
		sequence.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
		Sequence sequence2 = DOTween.Sequence();
		sequence2.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetLoops(int.MaxValue);
		DOTween.Sequence().Append(sequence).Append(sequence2).SetId(tweenID);
	}

	public void TurnOnSprite(BlackBlobbyEnemy.Sprite _sprite)
	{
		// At full health the idle, hurt, prime and attack sprites are used; at half health
		// idleHalf, primeHalf (which also stands in for hurt) and attackHalf. While boogerCounter
		// > 0, the idle variant stays on under the booger overlay whatever pose is asked for. For
		// example, at half health with no booger, a request for hurt shows only primeHalf.
		this.idle.spriteObject.SetActive((_sprite == BlackBlobbyEnemy.Sprite.idle || _sprite == BlackBlobbyEnemy.Sprite.boogered || boogerCounter > 0) && healthState == BlackBlobbyEnemy.HealthState.full);
		this.idleHalf.spriteObject.SetActive((_sprite == BlackBlobbyEnemy.Sprite.idle || _sprite == BlackBlobbyEnemy.Sprite.boogered || boogerCounter > 0) && healthState == BlackBlobbyEnemy.HealthState.half);
		this.hurt.spriteObject.SetActive(_sprite == BlackBlobbyEnemy.Sprite.hurt && healthState == BlackBlobbyEnemy.HealthState.full);
		this.prime.spriteObject.SetActive(_sprite == BlackBlobbyEnemy.Sprite.prime && healthState == BlackBlobbyEnemy.HealthState.full);
		this.primeHalf.spriteObject.SetActive((_sprite == BlackBlobbyEnemy.Sprite.prime || _sprite == BlackBlobbyEnemy.Sprite.hurt) && healthState == BlackBlobbyEnemy.HealthState.half);
		this.attack.spriteObject.SetActive(_sprite == BlackBlobbyEnemy.Sprite.attack && healthState == BlackBlobbyEnemy.HealthState.full);
		this.attackHalf.spriteObject.SetActive(_sprite == BlackBlobbyEnemy.Sprite.attack && healthState == BlackBlobbyEnemy.HealthState.half);
		this.booger.spriteObject.SetActive(_sprite == BlackBlobbyEnemy.Sprite.boogered || boogerCounter > 0);
	}

	public Enemy.EnemySprite idle;

	public Enemy.EnemySprite idleHalf;

	public Enemy.EnemySprite hurt;

	public Enemy.EnemySprite prime;

	public Enemy.EnemySprite primeHalf;

	public Enemy.EnemySprite attack;

	public Enemy.EnemySprite attackHalf;

	public Enemy.EnemySprite booger;

	/// <summary>
	/// Defaults to full, the enum's first value.
	/// </summary>
	public BlackBlobbyEnemy.HealthState healthState;

	private Enemy.EnemySprite currentSprite;

	/// <summary>
	/// Read by CanSpell and flipped by CastDisable and AnimateAttack.
	/// </summary>
	private bool timetospell;

	private List<Enemy> enemiesToShield;

	public enum HealthState
	{
		full,
		half
	}

	public enum Sprite
	{
		idle,
		attack,
		hurt,
		prime,
		boogered
	}
}
