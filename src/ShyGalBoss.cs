/*
 * Runs a masked boss enemy that shares the board with two mimics of its own class. ResetBoss gives
 * the boss and both mimics random places and the move counts 1, 2 and 3 in random order, then puts
 * the mask back on. While masked the boss loses only the mask when hit. Once unmasked it can take
 * damage, and its spell reaction calls ResetBoss again. Mimics read enemies[0] as their boss and
 * die, adding a curse, on any hit. That is why every reset and death trims the enemy list back to
 * one entry.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;

//sister
public class ShyGalBoss : Boss
{
	public GameObject head;
	public GameObject headIdle;
	public GameObject headHurt;

	public GameObject mask;
	public GameObject maskIdle;
	public GameObject maskHurt;
	public GameObject maskPrime;
	public GameObject maskAttack;
	public GameObject legs;
	public GameObject legs1;
	public GameObject legs2;

	public GameObject boogers;

	/// <summary>
	/// Allocated only in Init when boss is set, so only the boss tracks mimics; on mimics it stays
	/// null.
	/// </summary>
	List<Enemy> mimics;
	/// <summary>
	/// Set by ResetMask and cleared by RemoveMask; it decides whether Hurt deals damage and whether
	/// CanSpell allows a reset.
	/// </summary>
	private bool masked;

	public enum Sprite { idle, hurt, prime, attack, boogered };

	public ShyGalBoss() : base(){
	}

	/// <summary>
	/// Health is carried over from initialHealth and then written back into it, so a respawn starts
	/// at the health left rather than at full health.
	/// </summary>
	public override void Init() {
		turns = 1;
		if(initialHealth != 0) {
			health = initialHealth;
		}
		//bug fix to make sure shy gal never heals!
		initialHealth = (int)health;
		base.Init();
		app.view.GUICamera.GetComponent<GUISide>().bossHeartView.SetMoves(6);

 		// Reset is only possible through CanSpell, which needs an unmasked boss, so the reset that
 		// puts the mask back is offered only once the mask has been knocked off.
 		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, ResetBoss, EnemyReaction.ReactionCause.Spelled));
 		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));

		//must respawn with a random state, but ONLY on level load! If a bean makes her respawn later, it shouldn't change again
		if(boss) {
			mimics = new List<Enemy>();
			ResetBoss(false);
		}
	}

	/// <summary>
	/// Read by mimics through enemies[0] to decide whether they may move.
	/// </summary>
	public bool isMasked { get { return masked; } }

	public override bool CanSpell() {
		return (boss && !masked);
	}

	public override bool CanMove() {
		// Mimics hold still while the boss is unmasked, unless the boss is boogered. This relies
		// on enemies[0] being the boss, which ResetBoss keeps true by trimming the list before
		// adding mimics.
		if(!boss && !app.model.enemies[0].GetComponent<ShyGalBoss>().isMasked && app.model.enemies[0].boogerCounter == 0) {
			return false;
		}
		// Row 2 is the front row that MoveToFront stops at, so nothing there can move.
		return (position.y != 2);
	}

	public void CreateMimic(int _x, int _y, int _turns) {
		Enemy e = PoolManager.Pools["Enemies"].Spawn("Shy Gal Mimic").GetComponent<Enemy>();
		e.transform.rotation = Quaternion.Euler(0, 180, 0);
		e.gameObject.SetActive(true);
		app.model.enemies.Add(e);
		// Ownership is claimed before Init runs, as the existing comment requires.
		e.GetComponent<Enemy>().setPosition(_x, _y, 3, 3);
		e.GetComponent<ShyGalBoss>().SetOwnership();
		//init after letting her know she has her own head!
		e.SendMessage("Init");
		//give him the appropriate out-of-the-gate turns, since she uses hers for reseting to a new wheel
        e.turns = _turns;
        e.ResetTurn();
		mimics.Add(e);
		// Resets the unused-turn count, since new enemies with fresh turns have just joined.
		app.model.enemyTurnsGoneUnused = 0;
	}

	public override bool MoveToFront() {
		// Steps one row forward unless already at row 2 or the square ahead is held by a primed
		// enemy. For example, from (1,0) it checks square [1,1] and moves there if that square is
		// empty or its owner isn't primed.
		if(position.y != 2 && !(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y+1]].owner_ground != null && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y+1]].owner_ground.GetComponent<Enemy>().primed)) {
			UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]);
			turnsMade += 1;
			return true;
		}
		return false;
	}

	public override void AnimateIdle() {
		// Stretches the wiggle timing so each enemy drifts out of step. With random 2 the squash
		// takes 1.66s and the return 1.34s, a 3s loop.
		float random = Random.Range(1.75f, 2.25f);

		// Completing rather than just stopping the old tween lets its final values land before the
		// neutral pose is tweened in.
		AnimTween.Kill(true);

		enemySprites.transform.localPosition = Vector3.zero;

		head.transform.localRotation = Quaternion.Euler(Vector3.zero);
		TurnOnSprite(Sprite.idle);

		//fast neutral wiggle
		Sequence fast = DOTween.Sequence();
		fast.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).
		Join(legs.transform.DOScale(Vector3.one, 0.15f)).
		Join(legs1.transform.DOScale(Vector3.one, 0.15f)).
		Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.15f).SetEase(Ease.InQuad)).
		Join(head.transform.DOLocalRotate(Vector3.zero, 0.15f).SetEase(Ease.InQuad));

		Sequence wiggle = DOTween.Sequence();
		wiggle.Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1.05f), .83f*random).SetEase(Ease.InOutQuad)).
		Join(legs1.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), 0.83f*random).SetEase(Ease.InOutQuad)).
		Append(enemySprites.transform.DOScale(Vector3.one, 0.67f*random).SetEase(Ease.InOutQuad)).
		Join(legs1.transform.DOScale(Vector3.one, 0.67f*random).SetEase(Ease.InOutQuad)).
		SetLoops(int.MaxValue).
		SetId(tweenID);


		Sequence sequence = DOTween.Sequence();
		sequence.Append(fast).
		Append(wiggle).
		SetId(tweenID);

		AnimTween = sequence;
	}

	public override void AnimateHurt() {
		float random = Random.Range(0.95f, 1.15f);

		AnimTween.Kill(true);
		TurnOnSprite(Sprite.hurt);

		//fast neutral wiggle
		Sequence fast = DOTween.Sequence();
		// Each squash keeps x times y near 1 (0.8 × 1.25, 1.05 × 0.9524), so the body seems to
		// keep its volume.
		fast.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.175f*random).SetEase(Ease.OutQuad)).
		Join(enemySprites.transform.DOLocalRotate(new Vector3(-32.6f, 0, 0f), 0.175f*random).SetEase(Ease.OutQuad)).
		Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.9524f, 1.05f), 0.25f*random).SetEase(Ease.InOutQuad)).
		Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.25f*random).SetEase(Ease.OutQuad)).
		AppendCallback(delegate() {
			TurnOnSprite(Sprite.idle);
		}).
		Append(enemySprites.transform.DOScale(Vector3.one, 0.5f*random).SetEase(Ease.InOutQuad));


		Sequence sequence = DOTween.Sequence();
		sequence.Append(fast).
		OnComplete(DoneHurting);

		AnimTween = sequence;
	}

	public override void AnimateBoogered() {
		AnimTween.Kill(true);
		TurnOnSprite(Sprite.boogered);

		//gibs burst of boogers
		app.view.gibsView.Gibs(transform.position + new Vector3(0, 0.5f, 0f), GibsView.Size.Big, new List<GibsView.Type>(){GibsView.Type.Boogers, GibsView.Type.SplurtBoogers});


		//fast neutral wiggle
		Sequence fast = DOTween.Sequence();
		fast.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1)	, 0.1f)).
		Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.1f)).
		Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));


		Sequence guck = DOTween.Sequence();
		// 1.111 × 0.9 ≈ 1, the same volume-keeping squash, looped for as long as the booger state
		// lasts.
		guck.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1)	, 0.5f))
		.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
		.SetLoops(int.MaxValue);

		Sequence sequence = DOTween.Sequence();
		sequence.Append(fast).
		Append(guck).
		SetId(tweenID);

		AnimTween = sequence;
	}

	public void ResetMask() {
		masked = true;
		// The mask is re-parented to the head because RemoveMask detached it into world space.
		mask.transform.parent = head.transform;
		mask.transform.localPosition = new Vector3(0f, 0.269f, 0f);
		mask.transform.localScale = Vector3.one;
		mask.transform.localRotation = Quaternion.Euler(Vector3.zero);
		mask.SetActive(true);
	}

	public bool ResetBoss(bool _make_dust) {
		// Booger and prime states are cleared first so the reset starts from a plain idle pose.
		boogerCounter = 0;
		Unbooger(false);
		Unprime(true);

		AnimateIdle();

		//boss find starting place and pass along
		List<int[]> potentialPlaces = new List<int[]>();
		//first row always there, random rest
		List<int> rows = new List<int>(){0, 0, 1};
		for(int i = 0;i < 3;i++) {
			int _potential = Random.Range(0, rows.Count);
			potentialPlaces.Add(new int[]{i, rows[_potential]});
			rows.RemoveAt(_potential);
		}


		//remove old ownership and reset spot
		//pick random place for boss
		StripOwnership();
		int _potential2 = Random.Range(0, potentialPlaces.Count);
		setPosition(potentialPlaces[_potential2][0], potentialPlaces[_potential2][1], 3, 3);
		potentialPlaces.RemoveAt(_potential2);

		SetOwnership();
		if(_make_dust) {
			SpawnDust();
		}

		//random turns and randomize, only if he's the boss
		if(boss) {
			// Move counts 1, 2 and 3 are dealt without replacement. If the boss draws 2, the two
			// mimics get 1 and 3 in random order.
			rows = new List<int>(){1, 2, 3};
			int newTurns = Random.Range(0, rows.Count);
			turns = rows[newTurns];
            rows.RemoveAt(newTurns);

			//clear out the old minis
			if(mimics.Count > 0) {

				// Covers the two mimics made by the previous reset, skipping any already destroyed
				// or deactivated.
				for(int j = 0; j < 2; j++) {
					if(mimics[j] != null && mimics[j].gameObject.activeSelf) {
						if(_make_dust) {
							mimics[j].SpawnDust();
						}
						mimics[j].timeToDie();
					}
				}

			}

			mimics.Clear();

			// Leaves only enemies[0], the boss, so the fresh mimics are added after it.
			while(app.model.enemies.Count > 1) {
				app.model.enemies.RemoveAt(app.model.enemies.Count - 1);
			}

			//place all minis in the remaining spots
			for(int j = 0;j < 2;j++) {
				_potential2 = Random.Range(0, potentialPlaces.Count);
				newTurns = Random.Range(0, rows.Count);
				CreateMimic(potentialPlaces[_potential2][0], potentialPlaces[_potential2][1], rows[newTurns]);
				potentialPlaces.RemoveAt(_potential2);
				rows.RemoveAt(newTurns);
			}
		}
		ResetTurn();
		// The mask goes back on last, so every reset ends masked.
		ResetMask();
		return true;
	}

	/// <summary>
	/// The no-argument form is the one registered as a reaction, and it always spawns dust.
	/// </summary>
	public bool ResetBoss() {
		return ResetBoss(true);
	}

	public void RemoveMask() {
		float random = Random.Range(0.95f, 1.15f);
		masked = false;

		AnimTween.Kill(true);
		TurnOnSprite(Sprite.hurt);

		// Detaching the mask lets it fly in world space without following the body's recoil.
		mask.transform.parent = null;

		//start swinging mask around
		//then	scale down to center, don't need to do much manipulation to mask
		Sequence idle = DOTween.Sequence();
		// The mask spins and moves 0.568 above the enemy over 0.25s. It shrinks to zero from
		// 0.1875s to 0.25s, finishing with the move, and is then hidden. This sequence isn't
		// stored in AnimTween, so later kills of AnimTween don't stop it.
		idle.Append(mask.transform.DOLocalRotate(new Vector3(34.699f, -201.805f, 41.861f), 0.25f).SetEase(Ease.InOutQuad)).
		Join(mask.transform.DOMove(transform.position + new Vector3(0f, 0.568f, -0.03f), 0.25f).SetEase(Ease.InOutQuad)).
		Insert(0.1875f, mask.transform.DOScale(Vector3.zero, 0.0625f).SetEase(Ease.InOutQuad)).
		AppendCallback(delegate () {
			mask.SetActive(false);
		});

		//just an idle hunch or something...
		Sequence hunch = DOTween.Sequence();
		hunch.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.175f*random).SetEase(Ease.OutQuad)).
		Join(enemySprites.transform.DOLocalRotate(new Vector3(-32.6f, 0, 0f), 0.175f*random).SetEase(Ease.OutQuad)).
		Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.9524f, 1.05f), 0.25f*random).SetEase(Ease.InOutQuad)).
		Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.25f*random).SetEase(Ease.OutQuad)).
		AppendCallback(delegate() {
			TurnOnSprite(Sprite.idle);
		}).
		Append(enemySprites.transform.DOScale(Vector3.one, 0.5f*random).SetEase(Ease.InOutQuad));


		Sequence sequence = DOTween.Sequence();
		sequence.Append(hunch).
		OnComplete(DoneHurting);

		AnimTween = sequence;
	}

	public override void AnimatePrime() {
		// Same random timing spread as idle, but with shorter, sharper pulses.
		float random = Random.Range(1.85f, 2.25f);

		AnimTween.Kill(true);

		TurnOnSprite(Sprite.prime);

		//fast neutral wiggle
		Sequence fast = DOTween.Sequence();
		fast.Append(enemySprites.transform.DOScale(new Vector3(0.8333333f, 1.2f, 1), 0.1f)).
		Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.1f)).
		Join(head.transform.DOLocalRotate(Vector3.zero, 0.1f).SetEase(Ease.InOutQuad)).
		Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

		Sequence wiggle = DOTween.Sequence();
		wiggle.Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1.2f), 0.2f*random)).
		Append(enemySprites.transform.DOScale(Vector3.one, 0.15f*random)).
		SetLoops(int.MaxValue).
		SetId(tweenID);


		Sequence sequence = DOTween.Sequence();
		sequence.Append(fast).
		Append(wiggle).
		SetId(tweenID);

		AnimTween = sequence;
	}

	public override void AnimateAttack() {
		AnimateMelee();
	}

	public override void AnimateMelee() {
		AnimTween.Kill(true);

		// Shows the prime face during the wind-up; the callback switches to the attack face when
		// the lunge starts.
		TurnOnSprite(Sprite.prime);

		//fast neutral wiggle
		Sequence fast = DOTween.Sequence();
		fast.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), AttackAnimTime(0.3f))).
		AppendInterval(AttackAnimTime(0.15f)).
		Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).
		AppendCallback(delegate () {
			TurnOnSprite(Sprite.attack);
		});


		//move head
		Vector3 origin = enemySprites.transform.position;
		Sequence forward = DOTween.Sequence();
		//aim for bumbo's head
		if(!app.view.shitView.availableShit[battlefield_position.x].shielding) {
			forward.Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).
			Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f), false).SetEase(Ease.OutQuad)).
			Insert(AttackAnimTime(0.175f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f), false).SetEase(Ease.InQuad)).
			AppendCallback(delegate() {
				base.AnimateAttack();
			});
		}
		//hit the shield!
		else {
			forward.Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).
			Join(enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f), false).SetEase(Ease.OutQuad)).
			Insert(AttackAnimTime(0.175f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f), false).SetEase(Ease.InQuad)).
			AppendCallback(delegate() {
				base.AnimateAttack();
			});
		}



		forward.AppendCallback(delegate() {
			TurnOnSprite(Sprite.attack);
		}).
		Append(enemySprites.transform.DOMoveZ(origin.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).
		Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f), false).SetEase(Ease.OutQuad)).
		Insert(forward.Duration(true) - AttackAnimTime(0.1f),  enemySprites.transform.DOMoveY(0, AttackAnimTime(0.1f), false).SetEase(Ease.InQuad)).
		AppendCallback(delegate() {
			//I don't need to wait out the animation!  Can move on now
			app.controller.eventsController.EndEvent();
		}).
		AppendCallback(delegate() {
			// AnimateIdle kills the current AnimTween and starts the idle loop.
			AnimateIdle();
		});


		Sequence sequence = DOTween.Sequence();
		sequence.Append(fast).
		Append(forward).
		SetId(tweenID);

		AnimTween = sequence;
	}

	public virtual void TurnOnSprite(Sprite _sprite) {
		// A boogered enemy always shows the booger look, whatever sprite was asked for.
		if(boogerCounter > 0) {
			_sprite = Sprite.boogered;
		}


		// Head and mask parts are chosen per state. Idle, prime and attack share the idle head
		// with their own mask. Hurt and boogered share the hurt head and mask, and boogered adds
		// the boogers.
		headIdle.SetActive(_sprite == Sprite.idle || _sprite == Sprite.prime || _sprite == Sprite.attack);
		maskIdle.SetActive(_sprite == Sprite.idle);

		headHurt.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.boogered);
		maskHurt.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.boogered);

		maskPrime.SetActive(_sprite == Sprite.prime);
		maskAttack.SetActive(_sprite == Sprite.attack);


		boogers.SetActive(_sprite == Sprite.boogered);
	}


	//if it's the big guy, you must de-mask him before hurting, so just take it in the shoulder
	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.SuperAttack, StatusEffect _status_effects = null, int _column = -1) {
		// Mimics ignore damage: any hit adds one curse and removes them.
		if(!boss){
			AddCurse(1);
			SpawnDust();
			timeToDie();
			return;
		}
		// While masked, a hit only removes the mask and counts as resisted.
		if(masked) {
			RemoveMask();
			Resisted();
		}
		else {
			base.Hurt(damage, _immunity, _status_effects, _column);
		}
	}

	public override void timeToDie() {
		// The boss takes its live mimics with it and trims the list to itself before dying.
		if(boss) {
			if(mimics.Count > 0) {
				for(int i = 0;i < 2; i++) {
					if(mimics[i] != null && mimics[i].gameObject.activeSelf) {
						mimics[i].SpawnDust();
						mimics[i].timeToDie();
					}
				}
			}

			mimics.Clear();

			while(app.model.enemies.Count > 1) {
				app.model.enemies.RemoveAt(app.model.enemies.Count - 1);
			}
		}

		base.timeToDie();
	}


	//######### OWNERSHIP #################
	//battlefield POSITIONS only
	//act like blank spots
	public void StripOwnership() {
		// Clears only the ground owner of the current square, leaving the square empty for other
		// enemies.
		app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x,position.y]].owner_ground = null;
	}

	public void SetOwnership() {
		// Claims the square at the current position, so it must follow setPosition.
		ChangeOwnership(position.x, position.y);
	}
}
