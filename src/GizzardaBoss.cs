/*
 * Runs a boss that alternates between two states, item and puzzle, and flips between them each
 * time it is hurt. The state decides which damage type it resists, whether it may attack or cast,
 * and which way its sprites face. Every animation is a DOTween sequence kept in AnimTween. Each
 * new animation first kills the old one, completing it, and the action animations call EndEvent
 * before returning to the looping idle. Sprite swaps all go through TurnOnSprite, which forces the
 * boogered look while boogerCounter is above zero.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class GizzardaBoss : Boss
{
	/// <summary>
	/// The underlying values matter: item is 0 and puzzle is 1, and AnimateHurt toggles between
	/// them with modulo 2 arithmetic.
	/// </summary>
	public enum GizzardaState
	{
		item,
		puzzle
	}

	/// <summary>
	/// Head poses that TurnOnSprite maps onto the head objects below. Spawn and spell poses share
	/// objects, and hurt and boogered share the hurt heads.
	/// </summary>
	public enum Sprite
	{
		idle,
		spawncringe,
		spawnpop,
		attackcringe,
		attackpop,
		hurt,
		spellcringe,
		spellpop,
		boogered
	}

	public GameObject baseObject;

	public GameObject bodyObject;

	public GameObject boogers;

	public GameObject itemHead;

	public GameObject puzzleHead;

	/// <summary>
	/// Each pose has an item-side and a puzzle-side object, and TurnOnSprite switches both sides
	/// together.
	/// </summary>
	public GameObject itemIdleHead;

	public GameObject itemHurtHead;

	public GameObject itemAttackCringeHead;

	public GameObject itemAttackPopHead;

	public GameObject itemSpawnCringeHead;

	public GameObject itemSpawnPopHead;

	public GameObject puzzleIdleHead;

	public GameObject puzzleHurtHead;

	public GameObject puzzleAttackCringeHead;

	public GameObject puzzleAttackPopHead;

	public GameObject puzzleSpellCringeHead;

	public GameObject puzzleSpellPopHead;

	/// <summary>
	/// Starts as puzzle in Init. Only AnimateHurt changes it after that, and CanAttack, CanSpell,
	/// CounterAttack and SetRotation all read it.
	/// </summary>
	private GizzardaBoss.GizzardaState gizzardaState;

	/// <summary>
	/// Records this enemy as the countering one in the shared model, so that CounterAttack can
	/// later act on it and clear the record.
	/// </summary>
	public override void Counter()
	{
		app.model.isEnemyCountering = true;
		app.model.counteringEnemy = this;
	}

	public override void CounterAttack()
	{
		// In puzzle state the counter is a shot, and in item state it is a fly spawn. The model
		// flags are cleared as soon as the animation starts, not when it finishes.
		if (gizzardaState == GizzardaBoss.GizzardaState.puzzle)
		{
			this.AnimateAttack();
		}
		else
		{
			this.AnimateSpawn();
		}
		app.model.isEnemyCountering = false;
		app.model.counteringEnemy = null;
	}

	public override void Init()
	{
		// If initialHealth is nonzero it overrides health. Either way initialHealth is then
		// rewritten from health, so the two agree; for example, initialHealth 0 and health 25.5
		// leave health at 25.5 and initialHealth at 25.
		this.turns = 1;
		if (this.initialHealth != 0)
		{
			this.health = (float)this.initialHealth;
		}
		this.initialHealth = (int)this.health;
		base.Init();
		// Matches the starting puzzle state, in which spell damage is reduced. AnimateHurt keeps
		// this pairing in step on every flip.
		this.attackImmunity = Enemy.AttackImmunity.ReduceSpellDamage;
		this.gizzardaState = GizzardaBoss.GizzardaState.puzzle;
		// Two reactions are registered: CanAttack leads to Attack and CanSpell leads to
		// AnimateCurse. Because those checks are mutually exclusive, only one of these reactions
		// is eligible in any given state.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, new EnemyReaction.Effect(this.Attack), EnemyReaction.ReactionCause.Attacking));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, new EnemyReaction.Effect(this.AnimateCurse), EnemyReaction.ReactionCause.Nothing));
	}

	public virtual void TurnOnSprite(GizzardaBoss.Sprite _sprite)
	{
		// While boogered, any requested pose is replaced, so no animation can show a normal head
		// until boogerCounter drops to zero.
		if (this.boogerCounter > 0)
		{
			_sprite = GizzardaBoss.Sprite.boogered;
		}
		this.itemIdleHead.SetActive(_sprite == GizzardaBoss.Sprite.idle);
		this.itemAttackCringeHead.SetActive(_sprite == GizzardaBoss.Sprite.attackcringe);
		this.itemAttackPopHead.SetActive(_sprite == GizzardaBoss.Sprite.attackpop);
		// There are no item-side spell heads, so the spell poses reuse the item spawn heads.
		this.itemSpawnCringeHead.SetActive(_sprite == GizzardaBoss.Sprite.spellcringe || _sprite == GizzardaBoss.Sprite.spawncringe);
		this.itemSpawnPopHead.SetActive(_sprite == GizzardaBoss.Sprite.spellpop || _sprite == GizzardaBoss.Sprite.spawnpop);
		this.puzzleIdleHead.SetActive(_sprite == GizzardaBoss.Sprite.idle);
		this.itemHurtHead.SetActive(_sprite == GizzardaBoss.Sprite.hurt || _sprite == GizzardaBoss.Sprite.boogered);
		this.puzzleHurtHead.SetActive(_sprite == GizzardaBoss.Sprite.hurt || _sprite == GizzardaBoss.Sprite.boogered);
		this.puzzleAttackCringeHead.SetActive(_sprite == GizzardaBoss.Sprite.attackcringe);
		this.puzzleAttackPopHead.SetActive(_sprite == GizzardaBoss.Sprite.attackpop);
		this.puzzleSpellCringeHead.SetActive(_sprite == GizzardaBoss.Sprite.spellcringe || _sprite == GizzardaBoss.Sprite.spawncringe);
		this.puzzleSpellPopHead.SetActive(_sprite == GizzardaBoss.Sprite.spellpop || _sprite == GizzardaBoss.Sprite.spawnpop);
		this.boogers.SetActive(_sprite == GizzardaBoss.Sprite.boogered);
	}

	public override bool CanAttack()
	{
		// Returns true only in item state, and CanSpell returns true only in puzzle state, so
		// exactly one of the two holds at any time.
		return this.gizzardaState == GizzardaBoss.GizzardaState.item;
	}

	public override bool CanSpell()
	{
		return this.gizzardaState == GizzardaBoss.GizzardaState.puzzle;
	}

	/// <summary>
	/// Increments turnsMade and spawns a Fly at battlefield cell (1, 2) only if that cell's air
	/// slot is empty. It returns true either way.
	/// </summary>
	public bool SpawnFly()
	{
		this.turnsMade++;
		if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, 2]].owner_air == null)
		{
			this.Spawn("Fly", 1, 2, false);
		}
		return true;
	}

	public override void AnimateIdle()
	{
		// First eases back to the rest pose in 0.15 s: scale one, body Z at -11 and head Z at
		// -5.71. The loop then swings to 13 and 7.33 with a 1.1 by 0.909 squash over 1.73 s, and
		// back to rest over 1.81 s. Because the loop ends where it starts, each repeat joins
		// without a jump.
		float num = UnityEngine.Random.Range(1.75f, 2.25f);
		this.AnimTween.Kill(true);
		this.enemySprites.transform.localPosition = Vector3.zero;
		this.TurnOnSprite(GizzardaBoss.Sprite.idle);
		this.AnimTween = DOTween.Sequence().Append(DOTween.Sequence().Append(this.enemySprites.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, -11f), 0.15f, RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, -5.71f), 0.15f, RotateMode.Fast).SetEase(Ease.InOutQuad))).Append(DOTween.Sequence().Append(this.enemySprites.transform.DOScale(new Vector3(1.1f, 0.909f, 1.1f), 1.73f).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, 13f), 1.73f, RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, 7.33f), 1.73f, RotateMode.Fast).SetEase(Ease.InOutQuad)).Append(this.enemySprites.transform.DOScale(Vector3.one, 1.81f).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, -11f), 1.81f, RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, -5.71f), 1.81f, RotateMode.Fast).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue));
	}

	public override void AnimateHurt()
	{
		float num = UnityEngine.Random.Range(1.75f, 2.25f);
		this.AnimTween.Kill(true);
		this.TurnOnSprite(GizzardaBoss.Sprite.hurt);
		// Flips the state: puzzle (1) plus 1 is 2, and 2 mod 2 gives item (0); item (0) plus 1
		// gives puzzle (1). The immunity is swapped right away, so it applies before the animation
		// finishes.
		this.gizzardaState = (GizzardaBoss.GizzardaState)(((int)(this.gizzardaState + 1) % 2));
		if (this.gizzardaState == GizzardaBoss.GizzardaState.item)
		{
			this.attackImmunity = Enemy.AttackImmunity.ReducePuzzleDamage;
		}
		else
		{
			this.attackImmunity = Enemy.AttackImmunity.ReduceSpellDamage;
		}
		// The X scale passes through 0, and the facing is swapped by SetRotation at that instant
		// so the turn-around is hidden. The sprite then bounces back to normal size and the idle
		// loop resumes.
		this.AnimTween = DOTween.Sequence().Append(this.enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.25f).SetEase(Ease.InOutQuad)).Append(this.enemySprites.transform.DOScale(new Vector3(0f, 1.25f, 1.25f), 0.125f).SetEase(Ease.InQuad)).AppendCallback(delegate
		{
			this.SetRotation();
		}).Append(this.enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.125f).SetEase(Ease.OutQuad)).Append(this.enemySprites.transform.DOScale(new Vector3(0.909f, 1.1f, 0.909f), 0.125f).SetEase(Ease.InOutQuad)).Append(this.enemySprites.transform.DOScale(Vector3.one, 0.125f).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			this.AnimateIdle();
		});
	}

	public override void AnimateBoogered()
	{
		// Bursts small booger gibs half a unit above the boss, stretches and settles once, then
		// wobbles indefinitely under tweenID. Unlike the other animations, it never returns to
		// idle by itself.
		this.AnimTween.Kill(true);
		this.TurnOnSprite(GizzardaBoss.Sprite.boogered);
		app.view.gibsView.Gibs(base.transform.position + new Vector3(0f, 0.5f, 0f), GibsView.Size.Small, new List<GibsView.Type>
		{
			GibsView.Type.Boogers,
			GibsView.Type.SplurtBoogers
		});
		this.AnimTween = DOTween.Sequence().Append(DOTween.Sequence().Append(this.enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f)).Append(this.enemySprites.transform.DOScale(Vector3.one, 0.3f))).Append(DOTween.Sequence().Append(this.enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f)).Append(this.enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetLoops(int.MaxValue)).SetId(this.tweenID);
	}

	public void SetRotation()
	{
		// Item state turns the sprites 180 degrees about the Y axis, and puzzle state faces 0.
		float z = (this.gizzardaState != GizzardaBoss.GizzardaState.item) ? 0f : 180f;
		this.enemySprites.transform.localRotation = Quaternion.Euler(new Vector3(0f, z, 0f));
	}

	public override void AnimateAttack()
	{
		this.AnimateShoot();
	}

	public override void AnimateShoot()
	{
		this.AnimTween.Kill(true);
		this.TurnOnSprite(GizzardaBoss.Sprite.attackcringe);
		// The interval after MakeBullet equals the bullet's flight time, AttackAnimTime(0.25) per
		// row, so base.AnimateAttack runs when the bullet arrives.
		this.AnimTween = DOTween.Sequence().Append(this.enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			this.TurnOnSprite(GizzardaBoss.Sprite.attackpop);
		}).Append(this.enemySprites.transform.DOScale(new Vector3(0.83f, 1.2f, 1f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			this.MakeBullet();
		}).AppendInterval(this.AttackAnimTime(0.25f) * (float)(app.model.mapModel.mapSize.y - 1 - this.battlefield_position.y));
		if (!app.view.shitView.availableShit[this.battlefield_position.x].shielding)
		{
			this.AnimTween.AppendCallback(delegate()
			{
				base.AnimateAttack();
			});
		}
		else
		{
			this.AnimTween.AppendCallback(delegate()
			{
				base.AnimateAttack();
			});
		}
		// Settles back to normal scale, ends the current event, and only then restarts the idle
		// loop.
		this.AnimTween.AppendCallback(delegate()
		{
			this.TurnOnSprite(GizzardaBoss.Sprite.attackcringe);
		}).Append(this.enemySprites.transform.DOScale(Vector3.one, this.AttackAnimTime(0.5f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate()
		{
			app.controller.eventsController.EndEvent();
		}).AppendCallback(delegate()
		{
			this.AnimateIdle();
		});
	}

	public void MakeBullet()
	{
		// Fires a pooled red bullet from the child named "Bullet Origin". The bullet is returned
		// to the pool once its flight sequence completes.
		GameObject shooting_bullet = PoolManager.Pools["Bullets"].Spawn("Bullets Red", base.transform.Find("Bullet Origin").transform.position, Quaternion.identity).gameObject;
		// The number of rows between the boss and the far edge of the map. For example, mapSize.y
		// 3 and position y 0 give 2 rows, so the flight time is 2 × AttackAnimTime(0.25).
		int _rows = app.model.mapModel.mapSize.y - 1 - this.battlefield_position.y;
		float _time_taken = this.AttackAnimTime(0.25f) * (float)_rows;
		// The peak sits at the midpoint of the origin height and the landing height, raised 0.5
		// per row. For example, origin 2.0 and landing 1.4 with 2 rows give 1.7 + 1.0 = 2.7.
		float _peakHeight = (app.view.bumboHurt.transform.position.y + 0.4f + base.transform.Find("Bullet Origin").transform.position.y) / 2f + 0.5f * (float)_rows;
		Sequence sequence = DOTween.Sequence();
		// If the column's shit object is shielding, the Z travel stops at that object instead of
		// at the player. The Y landing height is the same in both cases.
		if (!app.view.shitView.availableShit[this.battlefield_position.x].shielding)
		{
			sequence.Append(shooting_bullet.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.1f, _time_taken, false).SetEase(Ease.Linear));
		}
		else
		{
			sequence.Append(shooting_bullet.transform.DOMoveZ(app.view.shitView.availableShit[this.battlefield_position.x].transform.position.z + 0.1f, _time_taken, false).SetEase(Ease.Linear));
		}
		// Y rises to the peak with OutQuad over the first half and falls with InQuad over the
		// second half, while Z moves linearly for the whole time. Together these produce an arc.
		sequence.Insert(0f, shooting_bullet.transform.DOMoveY(_peakHeight, _time_taken / 2f, false).SetEase(Ease.OutQuad)).Insert(_time_taken / 2f, shooting_bullet.transform.DOMoveY(app.view.bumboHurt.transform.position.y + 0.4f, _time_taken / 2f, false).SetEase(Ease.InQuad)).AppendCallback(delegate
		{
			PoolManager.Pools["Bullets"].Despawn(shooting_bullet.transform);
		});
	}

	/// <summary>
	/// Cringes, then pops while spawning a fly, then settles with the body and head rotating and
	/// squashing alongside the sprites. It ends the event and resumes idle. It always returns true,
	/// and turnsMade is counted inside SpawnFly.
	/// </summary>
	public bool AnimateSpawn()
	{
		this.AnimTween.Kill(true);
		this.enemySprites.transform.localPosition = Vector3.zero;
		this.TurnOnSprite(GizzardaBoss.Sprite.spawncringe);
		this.AnimTween = DOTween.Sequence().Append(this.enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), this.AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, 13f), this.AttackAnimTime(0.125f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, 7.33f), this.AttackAnimTime(0.125f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOScale(new Vector3(1.5f, 0.67f, 1.5f), this.AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			this.TurnOnSprite(GizzardaBoss.Sprite.spawnpop);
		}).Append(this.enemySprites.transform.DOScale(new Vector3(0.909f, 1.1f, 0.909f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, -11f), this.AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, -5.71f), this.AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			this.SpawnFly();
		}).AppendCallback(delegate
		{
			this.TurnOnSprite(GizzardaBoss.Sprite.spawncringe);
		}).Append(this.enemySprites.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, -11f), this.AttackAnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, -5.71f), this.AttackAnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOScale(Vector3.one, this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			app.controller.eventsController.EndEvent();
		}).AppendCallback(delegate
		{
			this.AnimateIdle();
		});
		return true;
	}

	public bool AnimateCurse()
	{
		// Counts the turn itself, since AddCurse does not go through SpawnFly.
		this.turnsMade++;
		this.AnimTween.Kill(true);
		this.enemySprites.transform.localPosition = Vector3.zero;
		this.TurnOnSprite(GizzardaBoss.Sprite.spellcringe);
		this.AnimTween = DOTween.Sequence().Append(this.enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, 13f), this.AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, 7.33f), this.AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOScale(new Vector3(1.5f, 0.67f, 1.5f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			// Uses the spawn pop pose, which TurnOnSprite shows with the same objects as the spell
			// pop pose.
			this.TurnOnSprite(GizzardaBoss.Sprite.spawnpop);
		}).Append(this.enemySprites.transform.DOScale(new Vector3(0.909f, 1.1f, 0.909f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, -11f), this.AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, -5.71f), this.AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			// The curse is applied at the height of the pop. Unlike the shot and the spawn, this
			// sequence calls no EndEvent before returning to idle.
			this.AddCurse(2);
		}).AppendCallback(delegate
		{
			this.TurnOnSprite(GizzardaBoss.Sprite.spellcringe);
		}).Append(this.enemySprites.transform.DOScale(Vector3.one, this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad)).Join(this.bodyObject.transform.DOLocalRotate(new Vector3(0f, -180f, -11f), this.AttackAnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOLocalRotate(new Vector3(0f, 0f, -5.71f), this.AttackAnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(this.itemHead.transform.DOScale(Vector3.one, this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate
		{
			this.AnimateIdle();
		});
		return true;
	}
}
