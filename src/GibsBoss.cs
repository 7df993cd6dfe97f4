/*
 * Drives a slime boss that chooses its action from its own state, animates each action with
 * DOTween and spawns smaller enemies. Init registers reactions, and CanSpawn, CanSpell and
 * CanAttack gate them using the super flag, the health fraction and canHeal. Before it turns super
 * it heals at most once per turn and turns super once health falls to a quarter; after that it
 * only attacks by lobbing a pooled bullet. The idle, hurt, boogered and heal animations first stop
 * the sequences tracked in animations, and most sequences end by restarting the looping idle.
 * Damage sets spawnAmount, which Counter uses to place that many minions in free row-2 slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class GibsBoss : Boss {
	public enum Sprite { idle = 0, hurt = 1, boogered = 2 };

	public GameObject headIdle;
	public GameObject headHurt;
	public GameObject cubeObject;
	public GameObject innardsObject;
	public GameObject lightParent;
	public Light slimeLight;
	public GameObject boogers;
	public Material redJelly;
	public Color redColor;
	List<Sequence> animations;

	/// <summary>
	/// Set only by Super and never cleared here; it enables CanAttack and disables CanSpell and
	/// CanSpawn.
	/// </summary>
	bool super;
	int action;
	/// <summary>
	/// Cleared by Heal and restored in ResetTurn, so the second registered Heal reaction fails
	/// CanSpell within the same turn.
	/// </summary>
	bool canHeal;
	/// <summary>
	/// Written by Hurt before base.Hurt runs and consumed by SpawnBlib; any amount that cannot be
	/// placed stays until the next Hurt overwrites it.
	/// </summary>
	int spawnAmount;

	//========================
	//	HOOKS
	//========================

	public override void Init() {
		KillAnimations();

		turns = 1;
		// On the first Init initialHealth is 0, so current health is kept and recorded below;
		// later Inits reset health to that recorded value.
		if (initialHealth != 0) health = initialHealth;
		initialHealth = (int)health;

		base.Init();
		action = 0;
		super = false;
		enemyWidth = 3;
		attackColumnOverride = false;
		canHeal = true;

		// Each reaction pairs a cause check with the handler to run and a resulting cause; they
		// are added in this order.
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpawn, TurnSuper, EnemyReaction.ReactionCause.Nothing));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, Heal, EnemyReaction.ReactionCause.Nothing));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, Heal, EnemyReaction.ReactionCause.Nothing));
	}

	public override void ResetTurn() {
		canHeal = true;

		base.ResetTurn();
	}

	public override bool CanAttack() {
		return super;
	}

	public override bool CanSpell() {
		return !super && NeedsHealth() && canHeal;
	}

	public override bool CanSpawn() {
		// Set as a side effect of the check, whatever the result.
		actTimeOverride = 0.75f;
		// Compares the current health to the value recorded in Init, so the threshold is a quarter
		// of starting health.
		return !super && getHealth() / initialHealth <= 0.25f;
	}

	public virtual void TurnOnSprite(Sprite _sprite) {
		// An active booger count overrides the requested sprite; the boogered look reuses the hurt
		// head and adds the boogers overlay.
		if (boogerCounter > 0) _sprite = Sprite.boogered;
		headIdle.SetActive(_sprite == Sprite.idle);
		headHurt.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.boogered);
		boogers.SetActive(_sprite == Sprite.boogered);
	}

	void KillAnimations() {
		if (animations == null) {
			animations = new List<Sequence>();
		} else {
			for (int i = 0; i < animations.Count; i++) {
				// Kill(false) stops a sequence without completing it, so OnComplete callbacks such
				// as the one in AnimateHurt do not fire.
				animations[i].Kill(false);
			}
			animations.Clear();
		}
	}

	public override void AnimateIdle() {
		KillAnimations();

		// Clears any offset left by earlier animations before the idle loops start.
		enemySprites.transform.localPosition = Vector3.zero;
		TurnOnSprite(Sprite.idle);
		
		Sequence cubeReturn = DOTween.Sequence();
		cubeReturn.Append(cubeObject.transform.DOLocalRotate(new Vector3(-90, -25, 0), 00.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		cubeReturn.Join(lightParent.transform.DOLocalRotate(new Vector3(0, -25, 0), 00.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));

		Sequence cubeSway = DOTween.Sequence();
		cubeSway.Append(cubeObject.transform.DOLocalRotate(new Vector3(-90, 25, 0), 01.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		cubeSway.Join(lightParent.transform.DOLocalRotate(new Vector3(0, 25, 0), 01.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		cubeSway.AppendInterval(00.25f);
		cubeSway.Append(cubeObject.transform.DOLocalRotate(new Vector3(-90, -25, 0), 01.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		cubeSway.Join(lightParent.transform.DOLocalRotate(new Vector3(0, -25, 0), 01.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		cubeSway.AppendInterval(00.25f);
		// Int32.MaxValue loops makes the sway effectively endless until KillAnimations stops it.
		cubeSway.SetLoops(Int32.MaxValue);

		// The short cubeReturn move eases from wherever the hurt or attack pose left the cube
		// before the endless sway starts.
		Sequence cubeAnimation = DOTween.Sequence();
		cubeAnimation.Append(cubeReturn);
		cubeAnimation.Append(cubeSway);
		animations.Add(cubeAnimation);


		Sequence innardsReturn = DOTween.Sequence();
		innardsReturn.Append(innardsObject.transform.DOLocalRotate(new Vector3(0, 155, 0), 00.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		// The extra 0.75 s hold keeps the innards still while the cube is still easing back.
		innardsReturn.AppendInterval(00.75f);

		Sequence innardsSway = DOTween.Sequence();
		innardsSway.Append(innardsObject.transform.DOLocalRotate(new Vector3(0, 205, 0), 01.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		innardsSway.AppendInterval(00.25f);
		innardsSway.Append(innardsObject.transform.DOLocalRotate(new Vector3(0, 155, 0), 01.75f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		innardsSway.AppendInterval(00.25f);
		innardsSway.SetLoops(Int32.MaxValue);

		Sequence innardsAnimation = DOTween.Sequence();
		innardsAnimation.Append(innardsReturn);
		innardsAnimation.Append(innardsSway);
		animations.Add(innardsAnimation);


		Sequence pulseReturn = DOTween.Sequence();
		pulseReturn.Append(enemySprites.transform.DOScale(Vector3.one, 00.75f).SetEase(Ease.InOutQuad));
		pulseReturn.Join(slimeLight.DOIntensity(1.25f, 00.75f).SetEase(Ease.InOutQuad));

		Sequence pulse = DOTween.Sequence();
		pulse.Append(enemySprites.transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 1f).SetEase(Ease.InOutQuad));
		// The light tween runs 1.25 s against the 1 s scale, and the next Append waits for the
		// longer one.
		pulse.Join(slimeLight.DOIntensity(1.75f, 01.25f).SetEase(Ease.InOutQuad));
		pulse.Append(enemySprites.transform.DOScale(Vector3.one, 00.75f).SetEase(Ease.InOutQuad));
		pulse.Join(slimeLight.DOIntensity(1.25f, 00.75f).SetEase(Ease.InOutQuad));
		pulse.SetLoops(Int32.MaxValue);

		Sequence pulseAnimation = DOTween.Sequence();
		pulseAnimation.Append(pulseReturn);
		pulseAnimation.Append(pulse);
		animations.Add(pulseAnimation);
	}

	public bool Heal() {
		KillAnimations();
		canHeal = false;

		Sequence sequence = DOTween.Sequence();
		// Scale steps use AttackAnimTime, so their length follows its scaling rather than fixed
		// seconds.
		sequence.Append(
			enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1.0f), AttackAnimTime(0.25f))).Append(
			enemySprites.transform.DOScale(new Vector3(0.83f, 1.2f, 0.83f), AttackAnimTime(0.25f))).Append(
			enemySprites.transform.DOScale(new Vector3(1.5f, 0.67f, 1.5f), AttackAnimTime(0.375f))).Append(
			enemySprites.transform.DOScale(new Vector3(0.65f, 1.5f, 1.2f), AttackAnimTime(0.25f))).AppendCallback(() => {
				// Health is added partway through the animation, once the last squash has
				// finished.
				AddHealth(1f);
			}).AppendInterval(AttackAnimTime(0.2f)).AppendCallback(() => {
				AnimateIdle();
			});
		animations.Add(sequence);
		
		return true;
	}

	public override void AnimateAttack() {
		Sequence sequence = DOTween.Sequence();
		sequence.Append(
			enemySprites.transform.DOScale(new Vector3(1.5f, 0.6667f, 1.5f), AttackAnimTime(0.15f))).Append(
			enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 0.6667f), AttackAnimTime(0.15f))).AppendCallback(() => {
				MakeBullet();
			}).AppendInterval(AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y)).AppendCallback(() => {
				base.AnimateAttack();
			}).AppendInterval(AttackAnimTime(0.1f)).AppendCallback(() => {
				app.controller.eventsController.EndEvent();
			}).AppendInterval(AttackAnimTime(0.1f)).AppendCallback(() => {
				AnimateIdle();
			});
		animations.Add(sequence);
	}

	public void DoneAttacking() {
		// Once super, the column override is left as it is.
		if (!super) attackColumnOverride = false;
	}

	public void SwitchColumn() {
		attackColumn = attackColumn == 0 ? 2 : 0;
	}

	public void AnimateCounterAttack() {
		print("gibs attacked from " + attackedFrom);
		// attackColumn holds -1 only while AnimateAttack builds its sequence and is restored right
		// after.
		int x = attackColumn;
		attackColumn = -1;
		AnimateAttack();
		attackColumn = x;
	}

	public void MakeBullet() {
		Vector3 origin = bulletOrigin.position;
		float x_pos = bulletOrigin.position.x;
		GameObject shooting_bullet = PoolManager.Pools["Bullets"].Spawn("Bullets Red", origin, Quaternion.identity).gameObject;
		// Rows between the boss and the last map row set both the flight time and the arc height.
		int _rows = app.model.mapModel.mapSize.y - 1 - battlefield_position.y;
		float _time_taken = AttackAnimTime(0.25f) * _rows;
		// Peak sits midway between the muzzle and the landing height, raised 0.5 per row: origin y
		// 1, target y 0.6 and 2 rows give (0.6 + 0.4 + 1) / 2 + 1 = 2.
		float _peakHeight = (app.view.bumboHurt.transform.position.y + 0.4f + origin.y) / 2 + 0.5f * _rows;
		Vector3 target = app.view.bumboHurt.transform.position;
		Sequence sequence = DOTween.Sequence();
		int i = 0;
		// If the first shit-view entry is shielding, the bullet stops at its depth instead of at
		// Bumbo's.
		if (!app.view.shitView.availableShit[i].shielding) {
			sequence.Append(
				shooting_bullet.transform.DOMoveZ(target.z + 0.1f, _time_taken, false).SetEase(Ease.Linear));
		} else {
			sequence.Append(
				shooting_bullet.transform.DOMoveZ(app.view.shitView.availableShit[i].transform.position.z + 0.1f, _time_taken, false).SetEase(Ease.Linear));
		}
		// X and the rising half of the arc start at 0 alongside the Z move, and the falling half
		// starts at the midpoint.
		sequence.Insert(0,
			shooting_bullet.transform.DOMoveX(x_pos, _time_taken, false).SetEase(Ease.OutQuad)).Insert(0,
			shooting_bullet.transform.DOMoveY(_peakHeight, _time_taken / 2, false).SetEase(Ease.OutQuad)).Insert(_time_taken / 2,
				shooting_bullet.transform.DOMoveY(app.view.bumboHurt.transform.position.y + 0.4f, _time_taken / 2, false).SetEase(Ease.InQuad)).AppendCallback(() => {
				// Returns the bullet to the pool once the flight ends.
				PoolManager.Pools["Bullets"].Despawn(shooting_bullet.transform);
			});
	}

	public override void AnimateHurt() {
		KillAnimations();
		TurnOnSprite(Sprite.hurt);

		Sequence hurt = DOTween.Sequence();
		hurt.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.1f).SetEase(Ease.InOutQuad));
		hurt.Join(slimeLight.DOIntensity(0.5f, 0.1f).SetEase(Ease.InOutQuad));
		// Snaps the cube and innards to their centre pose, between the two sway extremes.
		hurt.Join(cubeObject.transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 0.1f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		hurt.Join(innardsObject.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.1f, RotateMode.Fast).SetEase(Ease.InOutQuad));
		hurt.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.67f, 1.5f), 0.2f).SetEase(Ease.OutQuad));
		hurt.AppendCallback(() => {
			// Switches back to the idle head while the body is still bouncing, unless boogered.
			TurnOnSprite(Sprite.idle);
		});
		hurt.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.25f).SetEase(Ease.OutQuad));
		hurt.AppendCallback(() => {
			DoneHurting();
		});
		// Runs only if the sequence completes; a KillAnimations call before then skips this idle
		// restart.
		hurt.OnComplete(() => {
			AnimateIdle();
		});
		animations.Add(hurt);
	}

	public override void AnimateBoogered() {
		KillAnimations();
		TurnOnSprite(Sprite.boogered);

		GibsView view = app.view.gibsView;
		// Gibs burst half a unit above the boss.
		Vector3 position = transform.position + new Vector3(0f, 0.5f, 0f);
		List<GibsView.Type> list = new List<GibsView.Type>();
		list.Add(GibsView.Type.Boogers);
		list.Add(GibsView.Type.SplurtBoogers);
		view.Gibs(position, GibsView.Size.Large, list);

		Sequence stretch = DOTween.Sequence();
		stretch.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f));
		stretch.Join(enemySprites.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f, RotateMode.Fast));
		stretch.Append(enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f));

		Sequence wobble = DOTween.Sequence();
		wobble.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f));
		wobble.Append(enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f));
		wobble.SetLoops(Int32.MaxValue);

		Sequence boogered = DOTween.Sequence();
		boogered.Append(stretch);
		boogered.Append(wobble);
		// Tagged with tweenID so code that uses that id can find this sequence.
		boogered.SetId(tweenID);
		animations.Add(boogered);
	}

	//========================
	//	STATUS
	//========================

	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.SuperAttack, StatusEffect _status_effects = null, int _column = -1) {
		// Damage above 2 doubles the minions the next Counter spawns.
		spawnAmount = damage > 2 ? 2 : 1;
		base.Hurt(damage, _immunity, _status_effects, _column);
	}

	void SpawnBlib() {
		List<int> free = new List<int>();
		for (int i = 0; i < 3; ++i) {
			// Checks the three columns of row 2 for an empty ground slot.
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, 2]].owner_ground == null) {
				free.Add(i);
			}
		}

		// Places one minion per free slot, chosen at random, until spawnAmount runs out or no
		// slots are left.
		while (spawnAmount > 0) {
			if (free.Count > 0) {
				int spot = UnityEngine.Random.Range(0, free.Count);
				Spawn("GreenBlib", free[spot], 2, false);
				free.RemoveAt(spot);
				spawnAmount--;
				
			} else {
				break;
			}
		}
	}
	
	void SpawnBlobby() {
		string enemy_type = super ? "RedBlobby" : "GreenBlobby";
		List<int> free = new List<int>();
		for (int i = 0; i < 3; ++i) {
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, 2]].owner_ground == null) {
				free.Add(i);
			}
		}
		
		// Spawns at most one, red once super, in a random free row-2 slot.
		if (free.Count > 0) Spawn(enemy_type, free[UnityEngine.Random.Range(0, free.Count)], 2, false);
	}

	public bool TurnSuper() {
		KillAnimations();

		Sequence sequence = DOTween.Sequence();
		sequence.Append(
			enemySprites.transform.DOScale(new Vector3(1.5f, 0.5f, 1.5f), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).
			Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 0.5f), AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad)).AppendCallback(() => {
				// The switch to super happens at the peak of the stretch, before the body settles
				// back.
				Super();
			}).
			Append(enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad)).AppendCallback(() => {
					AnimateIdle();
				});
		return true;
	}

	public void Super() {
		super = true;
		// Red jelly material and light colour mark the super form.
		cubeObject.GetComponent<Renderer>().material = redJelly;
		slimeLight.color = redColor;
	}

	//========================
	//	OVERRIDES
	//========================
	
	public override void Counter() {
		SpawnBlib();
		// Clears the global countering state once the minions are placed.
		app.model.isEnemyCountering = false;
		app.model.counteringEnemy = null;
		return;
	}

	public override void CounterAttack() {
		AnimateCounterAttack();
		app.model.isEnemyCountering = false;
		app.model.counteringEnemy = null;
	}
}
