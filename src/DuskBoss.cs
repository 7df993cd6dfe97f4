/*
 * A boss enemy whose turns, head sprites and body animations are driven by DOTween sequences, with
 * its moves listed as reactions in Init. Each Animate method and Scream first completes and kills
 * the current AnimTween, then stores a new one, usually a quick return to a neutral pose followed
 * by the real motion. Hurt adds up the health lost since the last ResetTurn. Once that total
 * passes 3 and the boss is still alive, Hurt sets timeToSpell (which CanSpell reports), moves the
 * boss to row 0 of its column and plays Scream, which clears the flag. FullAttack works out the
 * damage that gets past a shielding column and any dodge chance.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DuskBoss : Boss
{
	/// <summary>
	/// Parent of the head sprites; ResetAnimation puts it back at a fixed local position and
	/// rotation.
	/// </summary>
	public GameObject head;
	/// <summary>
	/// The head variants here are toggled together by TurnOnSprite, so at most one of them is
	/// active at a time.
	/// </summary>
	public GameObject headIdle;
	public GameObject headCringe;
	public GameObject headPrime;
	public GameObject headAttack;
	public GameObject headHurt;
	/// <summary>
	/// Most animations move the jaw only on local Y; ResetAnimation puts it back at Y 0.405.
	/// </summary>
	public GameObject jaw;

	/// <summary>
	/// Left arm chain, posed through MoveLeftParts or by hand in AnimateMelee.
	/// </summary>
	public GameObject leftUpperArm;
	public GameObject leftLowerArm;
	public GameObject leftWrist;
	public GameObject leftFinger1;
	public GameObject leftFinger2;
	public GameObject leftFinger3;

	/// <summary>
	/// Right arm chain; MoveRightParts negates the upper-arm angle so the two arms mirror each
	/// other.
	/// </summary>
	public GameObject rightUpperArm;
	public GameObject rightLowerArm;
	public GameObject rightWrist;
	public GameObject rightFinger1;
	public GameObject rightFinger2;
	public GameObject rightFinger3;

	/// <summary>
	/// Shown only while the boogered sprite is active.
	/// </summary>
	public GameObject[] boogerObjects;

	/// <summary>
	/// Set by Hurt when the damage threshold is passed, cleared by Scream, and reported by
	/// CanSpell.
	/// </summary>
	private bool timeToSpell = false;

	/// <summary>
	/// Health lost since the last ResetTurn or scream; Hurt compares it against 3.
	/// </summary>
	private int damage_taken = 0;

	/// <summary>
	/// boogered has no head object of its own: it shows the cringe head plus boogerObjects.
	/// </summary>
	public enum Sprite { idle, cringe, prime, attack, hurt, boogered }

	/// <summary>
	/// A nonzero initialHealth overwrites health; otherwise initialHealth takes the current health.
	/// Either way both end up equal before base.Init runs.
	/// </summary>
	public override void Init()
	{
		turns = 4;
		if (initialHealth != 0)
		{
			health = initialHealth;
		}
		initialHealth = (int)health;

		base.Init();

        timeToSpell = false;

		// Reactions are added after base.Init, in this order: attack when primed, prime when able
		// to attack from the front row, and move.
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
	}

	public override bool CanSpell()
	{
		// Set on every query, whether or not a spell is due.
		actTimeOverride = 2f;
		return timeToSpell;
	}

	public override bool CanMove()
	{
		// Movement is allowed only while the row index is 0 or 1.
		return position.y < 2;
	}

	public virtual void TurnOnSprite(Sprite _sprite)
    {
		// An active booger counter overrides whatever sprite was asked for, so hurt or prime calls
		// still show the boogered head.
		if (boogerCounter > 0)
		{
			_sprite = Sprite.boogered;
		}
		headIdle.SetActive(_sprite == Sprite.idle);
		headCringe.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered);
		headPrime.SetActive(_sprite == Sprite.prime);
		headAttack.SetActive(_sprite == Sprite.attack);
		headHurt.SetActive(_sprite == Sprite.hurt);
		// Booger objects are toggled on every call, so they hide again once the counter reaches 0.
		for (int i = 0; i < boogerObjects.Length; i++)
		{
			boogerObjects[i].SetActive(_sprite == Sprite.boogered);
		}
	}

	public override void AnimateIdle()
	{
		float _random_time = Random.Range(1.75f, 2.25f);

		// Kill(true) completes the running tween before killing it, so its end values are applied
		// before the new sequence starts from them.
		AnimTween.Kill(true);
		TurnOnSprite(Sprite.idle);

		Sequence _sub_sequence = ResetAnimation();

		float _up_time = 2.33f;

		float _down_time = 2.173f;

		// The down half ends on the same arm angles and jaw height that ResetAnimation uses (18,
		// -49, -46, -30, 298; jaw 0.405), so each loop joins the next without a jump. One cycle
		// lasts 2.33 + 2.173 = 4.503 seconds.
		Sequence _loop_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 0.2f, 0), _up_time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalRotate(new Vector3(13f, 0, 0), _up_time).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalMoveY(0.065f, _up_time).SetEase(Ease.InOutQuad))
			.Join(MoveParts(28, 12, 9, 28, 306, _up_time))
			.Append(enemySprites.transform.DOLocalMove(Vector3.zero, _down_time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalRotate(Vector3.zero, _down_time).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalMoveY(0.405f, _down_time).SetEase(Ease.InOutQuad))
			.Join(MoveParts(18, -49, -46, -30, 298, _down_time))
			.SetLoops(int.MaxValue);

		// ResetAnimation runs once, then the loop repeats until a later Kill.
		AnimTween = DOTween.Sequence().Append(_sub_sequence).Append(_loop_sequence);
    }

	public bool Scream()
	{
		// Clearing the flag first makes CanSpell return false for the rest of this scream.
		timeToSpell = false;

		AnimTween.Kill(true);
		TurnOnSprite(Sprite.idle);

		Sequence _sub_sequence = ResetAnimation();

		// Both durations go through AttackAnimTime, so the scream follows the same timing scale as
		// attacks.
		float _scaleup_time = AttackAnimTime(0.5f);
		float _scaledown_time = AttackAnimTime(0.25f);

		// The boss stretches tall (0.8, 1.25) into the neutral pose, then squashes wide (1.25,
		// 0.8) into the raised pose. The camera shakes, spells are disabled, and one second later
		// AnimateIdle restores the scale through ResetAnimation.
		Sequence _scream_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), _scaleup_time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), _scaleup_time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalRotate(new Vector3(0, 0, 0), _scaleup_time).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalMoveY(0.405f, _scaleup_time).SetEase(Ease.InOutQuad))
			.Join(MoveParts(18, -49, -46, -30, 298, _scaleup_time))

			.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), _scaledown_time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0.2f, 0), _scaledown_time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalRotate(new Vector3(13f, 0, 0), _scaledown_time).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalMoveY(-0.208f, _scaledown_time).SetEase(Ease.InOutQuad))
			.Join(MoveParts(28, 12, 9, 28, 306, _scaledown_time))
			.AppendCallback(() => { app.controller.ShakeCamera(1, 0.75f); })
			.AppendCallback(() => { app.controller.DisableSpell(true); })
			.AppendInterval(1)
			.AppendCallback(() => { AnimateIdle(); });

		AnimTween = DOTween.Sequence().Append(_sub_sequence).Append(_scream_sequence);

		return true;
	}

	public override void AnimateHurt()
	{
		// One random factor scales every step. At 1.0 the hurt plays 0.175 + 0.25 + 0.5 = 0.925
		// seconds; across the range it runs about 0.88 to 1.06 seconds.
		float _random_time = Random.Range(0.95f, 1.15f);

		AnimTween.Kill(true);
        TurnOnSprite(Sprite.hurt);

		Sequence _hurt_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.175f * _random_time).SetEase(Ease.OutQuad));
		// The tilt back and its return are added only when the boss stands in row 0. In other rows
		// only the scale changes.
		if (position.y == 0)
		{
			_hurt_sequence.Join(enemySprites.transform.DOLocalRotate(new Vector3(-32.6f, 0, 0), 0.175f * _random_time).SetEase(Ease.OutQuad));
		}
		// 1.05 × 0.9524 is about 1, so this rebound keeps the sprite's area roughly unchanged.
		_hurt_sequence.Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.9524f, 1.05f), 0.25f * _random_time).SetEase(Ease.InOutQuad));
		if (position.y == 0)
		{
			_hurt_sequence.Join(enemySprites.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.25f * _random_time).SetEase(Ease.OutQuad));
		}
		// The idle head returns before the final scale settles, unless a booger counter keeps the
		// boogered head.
		_hurt_sequence.AppendCallback(() => { TurnOnSprite(Sprite.idle); }).Append(enemySprites.transform.DOScale(Vector3.one, 0.5f * _random_time).SetEase(Ease.InOutQuad));

		// DoneHurting runs when the whole hurt sequence finishes.
		AnimTween = DOTween.Sequence().Append(_hurt_sequence)
			.OnComplete(() => { DoneHurting(); });
	}

	/// <summary>
	/// Same snap-and-pulse motion as AnimatePrime, but with the boogered sprite and a burst of
	/// booger gibs.
	/// </summary>
	public override void AnimateBoogered()
	{
		AnimTween.Kill(true);

		TurnOnSprite(Sprite.boogered);

		// Gibs appear half a unit above the boss's world position.
		app.view.gibsView.Gibs(transform.position + new Vector3(0, 0.5f, 0), GibsView.Size.Bumbo, new List<GibsView.Type> { GibsView.Type.Boogers , GibsView.Type.SplurtBoogers });

		Sequence _end_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
			.Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.1f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

		// Endless squash pulse: 0.5 seconds out, 0.3 seconds back.
		Sequence _loop_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
			.SetLoops(int.MaxValue);

		// Only the boogered, prime and melee sequences are tagged with tweenID.
		AnimTween = DOTween.Sequence().Append(_end_sequence).Append(_loop_sequence).SetId(tweenID);
	}

	public override void AnimatePrime()
	{
		AnimTween.Kill(true);

		TurnOnSprite(Sprite.prime);

		Sequence _end_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
			.Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.1f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

		Sequence _loop_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
			.SetLoops(int.MaxValue);

		AnimTween = DOTween.Sequence().Append(_end_sequence).Append(_loop_sequence).SetId(tweenID);
    }

	/// <summary>
	/// Attacks reuse the melee animation. base.AnimateAttack is called inside the melee callbacks,
	/// so no recursion back into this override happens.
	/// </summary>
	public override void AnimateAttack()
	{
		AnimateMelee();
	}

	public override void AnimateMelee()
	{
		AnimTween.Kill(true);

		TurnOnSprite(Sprite.prime);

		// Reset into a tall stretch while opening the jaw to 0.6, both over AttackAnimTime(0.3).
		Sequence _setup_sequence = DOTween.Sequence()
			.Append(ResetAnimation(new Vector3(0.8f, 1.25f, 1f), AttackAnimTime(0.3f)))
			.Join(jaw.transform.DOLocalMoveY(0.6f, AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad));

		Sequence _attack_sequence = DOTween.Sequence();

		float _setup_time = AttackAnimTime(0.375f);

		// Wind-up pose: the body leans back, rises to 0.6 and closes the jaw to -0.1, and each arm
		// joint gets its own rotation.
		_setup_sequence.AppendCallback(() =>
			{
				TurnOnSprite(Sprite.prime);
			}).Append(enemySprites.transform.DOLocalRotate(new Vector3(-22f, 0, 10), _setup_time).SetEase(Ease.InOutQuad)).Join(enemySprites.transform.DOLocalMoveY(0.6f, _setup_time).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalMoveY(-0.1f, _setup_time).SetEase(Ease.InOutQuad))
			.Join(leftUpperArm.transform.DOLocalRotate(new Vector3(-10, 28, 68), _setup_time).SetEase(Ease.InOutQuad))
			.Join(leftLowerArm.transform.DOLocalRotate(new Vector3(0, 0, -10), _setup_time).SetEase(Ease.InOutQuad))
			.Join(leftFinger1.transform.DOLocalRotate(new Vector3(0, 0, -74), _setup_time).SetEase(Ease.InOutQuad))
			.Join(leftFinger2.transform.DOLocalRotate(new Vector3(0, 0, -14), _setup_time).SetEase(Ease.InOutQuad))
			.Join(leftFinger3.transform.DOLocalRotate(new Vector3(0, 0, 189), _setup_time).SetEase(Ease.InOutQuad))
			.Join(rightUpperArm.transform.DOLocalRotate(new Vector3(0, -31, 60), _setup_time).SetEase(Ease.InOutQuad))
			.Join(rightLowerArm.transform.DOLocalRotate(new Vector3(0, -49, -15), _setup_time).SetEase(Ease.InOutQuad))
			.Join(rightFinger1.transform.DOLocalRotate(new Vector3(0, 0, -149), _setup_time).SetEase(Ease.InOutQuad))
			.Join(rightFinger2.transform.DOLocalRotate(new Vector3(0, 0, -93), _setup_time).SetEase(Ease.InOutQuad))
			.Join(rightFinger3.transform.DOLocalRotate(new Vector3(0, 0, 205), _setup_time).SetEase(Ease.InOutQuad));

		// Strike: a wide squash lunge to world Z -2.8, since DOMove uses world space unlike the
		// other local moves, while both arms swing to their strike angles.
		_attack_sequence.AppendCallback(() =>
			{
				TurnOnSprite(Sprite.attack);
			}).Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.6667f, 1f), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOMove(new Vector3(0, 0, -2.8f), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalRotate(new Vector3(3f, -75f, -3), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
			.Join(MoveLeftParts(30, -9, -19, -38, 123, AttackAnimTime(0.25f)))
			.Join(MoveRightParts(-38, -19, -35, -16, 181, AttackAnimTime(0.25f)));

		// Act
		if (app.view.shitView.availableShit[battlefield_position.x].shielding == false)
		{
			// Both branches call base.AnimateAttack at the strike frame; AttackResult is added
			// only when the column under battlefield_position.x is not shielding.
			_attack_sequence.AppendCallback(() => { base.AnimateAttack(); })
				.AppendCallback(() => { AttackResult(); });
        }
		else
		{
			_attack_sequence.AppendCallback(() => { base.AnimateAttack(); });
        }

		// Return to the wind-up pose over AttackAnimTime(0.125) before ending the event.
		_attack_sequence
			.Append(enemySprites.transform.DOLocalRotate(new Vector3(-22f, 0, 10), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad)).Join(enemySprites.transform.DOLocalMoveY(0.6f, AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalMoveY(-0.1f, AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(leftUpperArm.transform.DOLocalRotate(new Vector3(-10, 28, 68), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(leftLowerArm.transform.DOLocalRotate(new Vector3(0, 0, -10), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(leftFinger1.transform.DOLocalRotate(new Vector3(0, 0, -74), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(leftFinger2.transform.DOLocalRotate(new Vector3(0, 0, -14), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(leftFinger3.transform.DOLocalRotate(new Vector3(0, 0, 189), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(rightUpperArm.transform.DOLocalRotate(new Vector3(0, -31, 60), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(rightLowerArm.transform.DOLocalRotate(new Vector3(0, -49, -15), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(rightFinger1.transform.DOLocalRotate(new Vector3(0, 0, -149), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(rightFinger2.transform.DOLocalRotate(new Vector3(0, 0, -93), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.Join(rightFinger3.transform.DOLocalRotate(new Vector3(0, 0, 205), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad));

		_attack_sequence
			.AppendCallback(() =>
			{
				// The event is ended after the recovery motion and before idle resumes.
				app.controller.eventsController.EndEvent();
			})
			.AppendCallback(() => { AnimateIdle(); });

		AnimTween = DOTween.Sequence().Append(_setup_sequence).Append(_attack_sequence).SetId(tweenID);
	}

	public void AttackResult()
	{
	}

	public void FullAttack()
	{
        // Base damage before shielding and dodge are applied.
        int _damage = 3;

		// A shielding column's health is spent first, and that much is subtracted from the 3
		// damage. For example, health 2 leaves 1 damage for the player, while health 3 or more
		// leaves none.
		if(app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            // The column's health is read before shieldDamage, so the amount subtracted matches
            // the amount the shield is charged.
            _damage -= app.view.shitView.availableShit[battlefield_position.x].GetHealth();
            app.view.shitView.availableShit[battlefield_position.x].shieldDamage(app.view.shitView.availableShit[battlefield_position.x].GetHealth());
        }

        if (_damage > 0)
        {
			// Dodge chance is a sum of the round modifier, every trinket, active dodge rounds
			// (+0.2), the controller's value, and +0.5 while blinded.
			float _dodge_chance = app.model.characterSheet.bumboRoundModifiers.nextAttackDodgeChance;

			for (short t = 0; t < app.model.characterSheet.trinkets.Count; t++)
			{
				_dodge_chance += app.controller.GetTrinket(t).AddToDodge();
			}

			if (app.model.characterSheet.bumboRoundModifiers.dodgeRounds > 0)
            {
				_dodge_chance += 0.2f;
            }

			_dodge_chance += app.controller.DodgeChance();
			_dodge_chance += (blind > 0) ? 0.5f : 0;

			// The sum is not capped. Any total of 1 or more never takes this branch, and a total
			// of 0 can still skip it if the roll lands exactly on 0.
			if (Random.Range(0.0f, 1.0f) > _dodge_chance)
			{
				// The hurt animation fires only if the found object's first child has an Animator.
				if (GameObject.Find("Bumbo Hurt").transform.GetChild(0).GetComponent<Animator>() != null)
				{
                    GameObject.Find("Bumbo Hurt").transform.GetChild(0).GetComponent<Animator>().SetTrigger("Hurt");
                }

				// Each damage point becomes -0.5 for the player: for example 3 gives -1.5, and 1
				// left after a shield gives -0.5.
				app.controller.TakeDamage(-0.5f * _damage, this);
            }
			else
			{
                app.Notify("miss.attack", app.controller.eventsController);
			}
		}
	}

	/// <summary>
	/// Builds, without playing it on its own, a tween back to the neutral pose: scale (default
	/// Vector3.one), no rotation or offset, fixed head and jaw positions, and the resting arm
	/// angles, over 0.15 seconds unless a time is given.
	/// </summary>
	public Sequence ResetAnimation(Vector3? _scale = null, float _time = 0.15f)
	{
		Vector3 _used_scale = Vector3.one;
		if (_scale.HasValue)
		{
			_used_scale = _scale.Value;
		}
		Sequence _sub_sequence = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(_used_scale, _time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalRotate(Vector3.zero, _time).SetEase(Ease.InOutQuad))
			.Join(enemySprites.transform.DOLocalMove(Vector3.zero, _time).SetEase(Ease.InOutQuad))
			.Join(head.transform.DOLocalRotate(Vector3.zero, _time).SetEase(Ease.InOutQuad))
			.Join(head.transform.DOLocalMove(new Vector3(-0.003979579f, 0.92f, 0.07f), _time).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalRotate(Vector3.zero, _time).SetEase(Ease.InOutQuad))
			.Join(jaw.transform.DOLocalMove(new Vector3(-0.0003190641f, 0.405f, -0.15f), _time).SetEase(Ease.InOutQuad))
			.Join(MoveParts(18, -49, -46, -30, 298, _time));

		return _sub_sequence;
	}

	/// <summary>
	/// Gives both arms the same angles at once. The right upper arm is negated inside
	/// MoveRightParts: for example, 18 gives left Z 18 and right Z -18.
	/// </summary>
	private Sequence MoveParts(float _upper, float _lower, float _finger1, float _finger2, float _finger3, float _time)
	{
		Sequence _end_sequence = DOTween.Sequence()
			.Append(MoveLeftParts(_upper, _lower, _finger1, _finger2,  _finger3, _time))
			.Join(MoveRightParts(_upper, _lower, _finger1, _finger2, _finger3, _time));

		return _end_sequence;
	}

	private Sequence MoveLeftParts(float _upper, float _lower, float _finger1, float _finger2, float _finger3, float _time)
	{
		Sequence _sub_sequence = DOTween.Sequence()
			.Append(MoveLeftUpperArm(_upper, _time))
			.Join(MoveLeftLowerArm(_lower, _time))
			.Join(MoveLeftFinger1(_finger1, _time))
			.Join(MoveLeftFinger2(_finger2, _time))
			.Join(MoveLeftFinger3(_finger3, _time));

		return _sub_sequence;
	}

	private Sequence MoveRightParts(float _upper, float _lower, float _finger1, float _finger2, float _finger3, float _time)
	{
		// Only the upper arm is mirrored; lower-arm and finger angles go to the right side
		// unchanged.
		Sequence _end_sequence = DOTween.Sequence()
			.Append(MoveRightUpperArm(-_upper, _time))
			.Join(MoveRightLowerArm(_lower, _time))
			.Join(MoveRightFinger1(_finger1, _time))
			.Join(MoveRightFinger2(_finger2, _time))
			.Join(MoveRightFinger3(_finger3, _time));

		return _end_sequence;
	}

	private Tween MoveLeftUpperArm(float _rotation, float _speed)
	{
		// Y stays fixed at 18 here and at -18 on the right upper arm, so only Z changes with the
		// argument.
		return leftUpperArm.transform.DOLocalRotate(new Vector3(0, 18, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveLeftLowerArm(float _rotation, float _speed)
	{
		// Both lower arms keep Y at -49; only Z varies.
		return leftLowerArm.transform.DOLocalRotate(new Vector3(0, -49, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveLeftFinger1(float _rotation, float _speed)
	{
		// Finger helpers rotate only about local Z.
		return leftFinger1.transform.DOLocalRotate(new Vector3(0, 0, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveLeftFinger2(float _rotation, float _speed)
	{
		return leftFinger2.transform.DOLocalRotate(new Vector3(0, 0, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveLeftFinger3(float _rotation, float _speed)
	{
		return leftFinger3.transform.DOLocalRotate(new Vector3(0, 0, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveRightUpperArm(float _rotation, float _speed)
	{
		return rightUpperArm.transform.DOLocalRotate(new Vector3(0, -18, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveRightLowerArm(float _rotation, float _speed)
	{
		return rightLowerArm.transform.DOLocalRotate(new Vector3(0, -49, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveRightFinger1(float _rotation, float _speed)
	{
		return rightFinger1.transform.DOLocalRotate(new Vector3(0, 0, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveRightFinger2(float _rotation, float _speed)
	{
		return rightFinger2.transform.DOLocalRotate(new Vector3(0, 0, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	private Tween MoveRightFinger3(float _rotation, float _speed)
	{
		return rightFinger3.transform.DOLocalRotate(new Vector3(0, 0, _rotation), _speed).SetEase(Ease.InOutQuad);
	}

	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.SuperAttack, StatusEffect _status_effects = null, int _column = -1)
    {
		// Damage is measured as the change in health, so anything base.Hurt absorbs or blocks does
		// not count toward the scream.
		float _old_health = getHealth();

		base.Hurt(damage, _immunity, _status_effects, _column);

		// A killing blow never starts a scream.
		if (getHealth() > 0)
        {
			damage_taken += (int)(_old_health - getHealth());

			// With 2 already taken, a hit removing 2 health makes 4, which passes 3: the counter
			// resets and the scream starts.
			if(damage_taken > 3) // then she screams
            {
				damage_taken = 0;

				timeToSpell = true; // hax
				SpawnDust();
				
				// Moves the boss to row 0 of its current column, using the index that aiModel
				// stores for that cell.
				UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x, 0], 0);

				Scream();
			}
        }
	}

	public override void ResetTurn()
    {
		// Clears the counter before the base reset, so only damage since the last reset counts
		// toward the scream.
		damage_taken = 0;

		base.ResetTurn();
	}
}
