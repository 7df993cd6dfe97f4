/*
 * Drives a three-size boss enemy that rotates between spawning flies, firing an arcing bullet and
 * inflating, with DOTween sequences for every pose. attackOrder steps 0 → 1 → 2 → 0 and is
 * advanced by AnimateAttack, Inflate and SpawnFly. CanAttack, CanSpawn and CanSpell read
 * attackOrder to choose the next action, and Init binds those choices to their handlers as
 * reactions. dukeSize drops one step on each Hurt, which caps the damage taken while big, and
 * grows one step on Inflate. TurnOnSprite shows the objects for the current size and pose and
 * records the pose so ChangeSize can redraw it later.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class DukeBoss:Boss {
	public enum Sprite {Idle, Inhale, Exhale, Cringe, Booger}
	public enum DukeSize {Small, Medium, Large}

	[System.Serializable]
	public class DukeSprites {
		public DukeSize size;
		public GameObject idleSprite;
		public GameObject cringeSprite;
		public GameObject inhaleSprite;
		public GameObject exhaleSprite;
		public GameObject boogerSprite;
		public void SetActive (bool _active) {
			this.idleSprite.SetActive(_active);
			this.cringeSprite.SetActive(_active);
			this.inhaleSprite.SetActive(_active);
			this.exhaleSprite.SetActive(_active);
			this.boogerSprite.SetActive(_active);
		}
		/// <summary>
		/// Any positive _booger overrides the pose in the same way as passing Sprite.Booger: idle,
		/// inhale and exhale hide while the cringe and booger objects show. Cringe objects also
		/// show for the plain Cringe pose.
		/// </summary>
		public void SetActive (Sprite _sprite, int _booger) {
			this.idleSprite.SetActive(_sprite == Sprite.Idle && _booger == 0);
			this.cringeSprite.SetActive(_sprite == Sprite.Cringe || _sprite == Sprite.Booger || _booger > 0);
			this.inhaleSprite.SetActive(_sprite == Sprite.Inhale && _booger == 0);
			this.exhaleSprite.SetActive(_sprite == Sprite.Exhale && _booger == 0);
			this.boogerSprite.SetActive(_sprite == Sprite.Booger || _booger > 0);
		}
	}
	public DukeSprites[] sizeSprites;
	public GameObject[] sizeObjects;
	public GameObject[] boogerObjects;
	public PoisonView[] poisonViews;
	public GameObject[] blindObjects;
	public GameObject[] idleObjects;
	public GameObject[] inhaleObjects;
	public GameObject[] exhaleObjects;
	public GameObject[] cringeObjects;

	/// <summary>
	/// Last pose applied by TurnOnSprite, after the booger override; ChangeSize reuses it to redraw
	/// at a new size.
	/// </summary>
	private Sprite currentSprite;
	private DukeSize dukeSize;

	/// <summary>
	/// Action slot 0, 1 or 2; NextAttackOrder wraps it with modulo 3.
	/// </summary>
	private int attackOrder;

	#region Init
	public override void Init() {
		this.HealthIconOffset = new Vector3(-0.55f,0,0);

		// A non-zero initialHealth preset overrides health; otherwise the current health becomes
		// the initial value, so the two agree after this step.
		if (this.initialHealth != 0) {
			this.health = initialHealth;
		}
		this.initialHealth = (int)this.health;
		// Starts at full size, so the first hit goes through Hurt's Large case.
		this.dukeSize = DukeSize.Large;
		this.TurnOnSprite(Sprite.Idle);
		this.turns = 2;
		base.Init();
     	// Assigned after base.Init, so these values win over anything base.Init sets on the same
     	// fields.
     	this.boss = true;
		this.enemyWidth = 3;

		this.attackOrder = 0;

		//Add Reactions
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Primed, this.Attack, EnemyReaction.ReactionCause.Attacking));
		// These entries pair the CanSpell, CanSpawn and CanAttack conditions below with Inflate,
		// AnimateSpawn and Prime, and the Primed state with Attack.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, this.Inflate, EnemyReaction.ReactionCause.Spellcasting));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpawn, this.AnimateSpawn, EnemyReaction.ReactionCause.Spawned));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, this.Prime, EnemyReaction.ReactionCause.Primed));
	}
	#endregion

	#region Conditions
	/// <summary>
	/// In slot 1 it always attacks. In slot 0 it attacks only when it cannot spawn, which keeps the
	/// attack from competing with the spawn that slot 0 also allows.
	/// </summary>
	public override bool CanAttack() {
		return this.attackOrder == 1 || (this.attackOrder == 0 && !this.CanSpawn());
	}

	/// <summary>
	/// Each action advances the slot. Example: at slot 0 with a free column, CanSpawn wins and
	/// SpawnFly moves to 1, where CanAttack is true. The attack moves to 2, where Inflate runs if
	/// the boss is below Large or has under 4 health; otherwise it spawns if a column is free.
	/// </summary>
	private void NextAttackOrder() {
		this.attackOrder = (this.attackOrder + 1) %3;
	}
	#endregion

	#region Animations
	public override void AnimateIdle (){
		// Kill by tweenID stops the previous pose sequence so it no longer drives enemySprites
		// alongside this one.
		DOTween.Kill(this.tweenID);
		Sequence sequenceEnter = DOTween.Sequence();
		sequenceEnter.Append(
			enemySprites.transform.DOScale(Vector3.one, .15f)
		);

		Sequence sequenceStop = DOTween.Sequence();
		sequenceStop.Append(enemySprites.transform.DOLocalMove(new Vector3(0, .85f, .03f), 0.35f).SetEase(Ease.OutQuad)).Join
		(enemySprites.transform.DOScale(new Vector3(1.25f, .85f, 1f), .35f).SetEase(Ease.OutQuad));

		// _time is one full pass of sequenceComeBack in seconds; the X sway splits it into 6 + 12
		// + 6.
		float _time = 24f;
		Sequence sequenceComeBack = DOTween.Sequence();
		sequenceComeBack.Append(enemySprites.transform.DOLocalMoveX(-.2f, _time/4).SetEase(Ease.InQuad))
		.Append(enemySprites.transform.DOLocalMoveX(.2f, _time/2).SetEase(Ease.OutQuad))
		.Append(enemySprites.transform.DOLocalMoveX(0, _time/4).SetEase(Ease.InOutQuad));
			
		// Six hops of time * 2 = 4 s each, with time = 2. Each hop rises to y 1.15 over 2 s
		// showing Idle, falls to .85 from 2 s, squashes from 2.25 s and switches to Cringe at 2.35
		// s. The last hop (i = 5) runs from 20 to 24 s and ends exactly at _time.
		for (short i = 0; i < 6; i++) {
			float time = _time/12f;
			sequenceComeBack.InsertCallback(i * time * 2, 
				()=>{this.TurnOnSprite(Sprite.Idle);});
			sequenceComeBack.Insert(i * time* 2, 
				enemySprites.transform.DOLocalMoveY(1.15f, time).SetEase(Ease.OutQuad));
			sequenceComeBack.Insert(i * time* 2, 
				enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), time + .35f).SetEase(Ease.OutQuad));
		
			sequenceComeBack.InsertCallback(i * time* 2 + time + .35f, 
				()=>{this.TurnOnSprite(Sprite.Cringe);});
			sequenceComeBack.Insert(i * time * 2 + time, 
				enemySprites.transform.DOLocalMoveY(.85f, time).SetEase(Ease.OutQuad));
			sequenceComeBack.Insert(i * time* 2 + time + 0.25f,
				enemySprites.transform.DOScale(new Vector3(1.25f, 0.85f, 1f), time - 0.25f).SetEase(Ease.OutQuad));
		}

		// Two Z swings with time = 6: back to -0.03 over 0–6 s, then forward to 0.03 over 6–12 s,
		// repeated over 12–24 s, so this track also fills the 24 s loop.
		for (short i = 0; i < 2; i++) {
			float time = _time/4f;
			sequenceComeBack.Insert(i * time * 2 , 
				enemySprites.transform.DOLocalMoveZ(-0.03f, time).SetEase(Ease.OutQuad));
			sequenceComeBack.Insert(i * time * 2 + time , 
				enemySprites.transform.DOLocalMoveZ(0.03f, time).SetEase(Ease.OutQuad));
		}
		sequenceComeBack.SetLoops(-1);

		Sequence sequence = DOTween.Sequence();
		// Enter and stop each play once before the endless bounce. The outer sequence carries
		// tweenID, so the next pose's Kill targets it.
		sequence.Append(sequenceEnter)
		.Append(sequenceStop)
		.Append(sequenceComeBack)
		.SetId(this.tweenID);
	}

	/// <summary>
	/// Squashes, then calls ChangeSize halfway so the current dukeSize shows at the low point, then
	/// stretches. It hands off to AnimateIdle, whose Kill ends this sequence as its last step.
	/// </summary>
	public override void AnimateHurt() {
		DOTween.Kill(this.tweenID);
		Sequence sequence = DOTween.Sequence();
		sequence
		.AppendCallback(()=>{
			this.TurnOnSprite(Sprite.Cringe);
		})
		.Append(enemySprites.transform.DOScale(new Vector3(1.35f, .75f, 1f), .15f).SetEase(Ease.InQuad))
		.AppendCallback(()=>{
			ChangeSize();
		})
		.Append(enemySprites.transform.DOScale(new Vector3(.75f, 1.35f, 1f), .25f).SetEase(Ease.OutQuad))
		.AppendCallback(()=>{
			this.AnimateIdle();
		})
		.SetId(this.tweenID); 
	}
	/// <summary>
	/// Stretches for .15 s, switches to Inhale, then breathes in an endless .8 s squash/stretch
	/// loop until another pose kills tweenID.
	/// </summary>
	public override void AnimatePrime() {
		DOTween.Kill(this.tweenID);
		Sequence sequence = DOTween.Sequence();
		sequence.Append(enemySprites.transform.DOScale(new Vector3(.95f, 1.05f, 1f), .15f)).AppendCallback(()=>{
            	this.TurnOnSprite(Sprite.Inhale);
		});
		Sequence loopSequence = DOTween.Sequence();
		loopSequence
			.Append(enemySprites.transform.DOScale(new Vector3(1.05f, .95f, 1f), .35f))
			.Append(enemySprites.transform.DOScale(new Vector3(.95f, 1.05f, 1f), .45f))
			.SetLoops(-1);

		Sequence _sequence = DOTween.Sequence();
		_sequence.Append(sequence).Append(loopSequence).SetId(this.tweenID);
	}

	public override void AnimateBoogered(){
		DOTween.Kill(this.tweenID);
		// Reset first because the killed sequence may have left enemySprites mid-squash.
		this.enemySprites.transform.localScale = Vector3.one;
		this.TurnOnSprite(Sprite.Booger);

		// Add Gibs
		app.view.gibsView.Gibs(
			this.transform.position + new Vector3(0, 1.1f, 0),
			GibsView.Size.Boss,
			new List<GibsView.Type>(){GibsView.Type.Boogers, GibsView.Type.SplurtBoogers});

		Sequence idleAnimation = DOTween.Sequence();
			idleAnimation.Append(enemySprites.transform.DOScale(new Vector3(.5f, 1f, 2f), .1f))
			.Append(enemySprites.transform.DOScale(Vector3.one, .3f));

		Sequence normalAnimation = DOTween.Sequence();
		normalAnimation.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), .4f).SetEase(Ease.OutQuad))
			.Append(enemySprites.transform.DOScale(Vector3.one, .4f).SetEase(Ease.OutQuad))
			.SetLoops(-1);

		Sequence loopFloat = DOTween.Sequence();
		loopFloat.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.1f, 0), .15f));

		Sequence floatAnimation = DOTween.Sequence();
		floatAnimation.Append(enemySprites.transform.DOLocalMoveY(1.068065f, .2f).SetEase(Ease.OutQuad))
		.Append(enemySprites.transform.DOLocalMoveY(1.1f, .2f).SetEase(Ease.OutQuad))
		.SetLoops(-1);
		
		// loopFloat lifts the sprites to y 1.1 over 0–.15 s. From .15 s, floatAnimation bobs
		// between 1.068065 and 1.1 every .4 s forever. Meanwhile the scale track plays a one-off
		// .4 s pop and then the endless .8 s squash loop.
		Sequence sequence = DOTween.Sequence();
		sequence.Append(idleAnimation)
		.Append(normalAnimation)
		.Insert(0, loopFloat)
		.Insert(.15f, floatAnimation)
		.SetId(this.tweenID);
	}
	
	public override void AnimateAttack (){
		// Advanced before animating, so the condition checks see the next slot as soon as the
		// attack starts.
		this.NextAttackOrder();
		DOTween.Kill(this.tweenID);
		Sequence sequence = DOTween.Sequence();
		sequence
			.AppendCallback(()=>{this.TurnOnSprite(Sprite.Inhale);})
				.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), this.AttackAnimTime(.15f)))
				.Join(enemySprites.transform.DOLocalMove(new Vector3(0, 1.068065f, 0), this.AttackAnimTime(.15f)))
			.AppendCallback(()=>{this.TurnOnSprite(Sprite.Exhale);})
				.Join(enemySprites.transform.DOScale(new Vector3(.8f, 1.25f, 1f), this.AttackAnimTime(.25f)))
			.AppendCallback(()=>{this.MakeBullet(); }).AppendInterval(this.AttackAnimTime(.25f) * (app.model.mapModel.mapSize.y - 1 - this.battlefield_position.y))
			.Join(enemySprites.transform.DOScale(Vector3.one, .15f));

		if (!this.app.view.shitView.availableShit[this.battlefield_position.x].shielding) {
			sequence.AppendCallback(() => base.AnimateAttack());
		} else
		{
			sequence.AppendCallback(() => base.AnimateAttack());
		} 
		// EndEvent fires only after idle has started and a further AttackAnimTime(.5f) wait.
		sequence.AppendCallback(() => {
			AnimateIdle();
		}).AppendInterval(this.AttackAnimTime(.5f)).AppendCallback(() => {
			this.app.controller.eventsController.EndEvent();
		});
	}

	public void MakeBullet(){
		// The bullet comes from the "Bullets" pool and goes back there through Despawn at the end
		// of its flight.
		GameObject shooting_bullet = PoolManager.Pools["Bullets"].Spawn("Bullets Red",this.transform.Find("Bullet Origin").transform.position,Quaternion.identity).gameObject;
		// x is the number of rows from the boss to the last row, and both flight time and apex
		// grow with it. Example: origin y 2, target height 0 and x = 2 give apex (0 + 2) / 2 + 1 =
		// 2.
		int x = this.app.model.mapModel.mapSize.y - 1 - battlefield_position.y;
		float time = this.AttackAnimTime(.25f) * x;
		float apex = (this.app.view.bumboHurt.transform.position.y + .4f + this.transform.Find("Bullet Origin").transform.position.y
		)/2 + .5f * x;

		Sequence sequence = DOTween.Sequence();
		// If the shitView entry in the boss's column is shielding, the bullet stops at that
		// entry's z instead of bumboHurt's; both targets add .1.
		if (!this.app.view.shitView.availableShit[battlefield_position.x].shielding) {
			sequence.Append(shooting_bullet.transform.DOMoveZ(this.app.view.bumboHurt.transform.position.z + .1f, time).SetEase(Ease.Linear));
		}
		else {
			sequence.Append(shooting_bullet.transform.DOMoveZ(this.app.view.shitView.availableShit[battlefield_position.x].transform.position.z + .1f, time).SetEase(Ease.Linear));
		}
		// Y follows an arc, rising to apex with OutQuad over the first half and falling to
		// bumboHurt's y + .4 with InQuad over the second, alongside the linear Z move.
		sequence
		.Insert(0, shooting_bullet.transform.DOMoveY(apex, time/2).SetEase(Ease.OutQuad))
		.Insert(time/2, shooting_bullet.transform.DOMoveY(this.app.view.bumboHurt.transform.position.y + .4f, time/2).SetEase(Ease.InQuad))
		.AppendCallback(()=>{PoolManager.Pools["Bullets"].Despawn(shooting_bullet.transform);});
	}

	/// <summary>
	/// Redraws the stored pose so a dukeSize change shows. Passing true spawns flies first, which
	/// also advances attackOrder.
	/// </summary>
	public void ChangeSize(bool _spawn_fly = false) {
		if (_spawn_fly) {
			this.SpawnFly();
		}
		TurnOnSprite(this.currentSprite);
	}

	
	public override void Poison(int _amount) {
		// Only the first call has an effect: poison goes from 0 to 1 and the three views turn on.
		// A call while already poisoned leaves the count unchanged, and _amount is not used to set
		// it.
		if (this.poison == 0) {
			for (int i = 0; i < 3; i++) {
				this.poisonViews[i].TurnOn();
			}
			this.poison += 1;
		}
	}

	public override void Unpoison(bool _animate = true){
		if (this.poison > 0) {
			// Each tick deals 1 SuperAttack damage through this class's Hurt, so it also shrinks
			// the boss by one size, then clears the poison with a 50% chance.
			this.Hurt(1, AttackImmunity.SuperAttack);
			if (UnityEngine.Random.Range(0f,1f) < .5f) {
				this.poison -= 1;
			}
			if (this.poison <= 0) {
				for (int i = 0; i < 3; i++) {
					// Only views that are still active get the animated turn-off; inactive ones,
					// or any view when _animate is false, are simply hidden.
					if (_animate && this.poisonViews[i].gameObject.activeSelf) {
						this.poisonViews[i].TurnOff();
					}
					else {
						this.poisonViews[i].gameObject.SetActive(false);
					}
				}
				this.poison = 0;
			}
		}
		else {
			for (int i = 0; i < 3; i++) {
				this.poisonViews[i].gameObject.SetActive(false);
			}
		}
	}

 	public override void Blind(int _amount, bool _animate = true) {
		for (int i = 0; i < 3; i++) {
			// At any count of 0 or more, each call shows all three objects. The swing-in plays
			// only on the first blind (count 0) when animating.
			if (this.blind >= 0) {
				this.blindObjects[i].SetActive(true);
			}

			if (this.blind == 0 & _animate) {
				Sequence swing = DOTween.Sequence();
				this.blindObjects[i].transform.localScale = new Vector3(1.5f, 0, 1);
				swing
				.Append(this.blindObjects[i].transform.DOScale(new Vector3(.66f,1.5f,0), 0.25f).SetEase(Ease.InQuad))
				.Append(this.blindObjects[i].transform.DOScale(Vector3.one, 0.125f).SetEase(Ease.OutQuad));
			}
		}
		this.blind += 1;
	}

	public override void Unblind(bool _animate = true) {
		if (this.blind > 0) {
			// Removes one stack per call; the objects go away only when the count reaches 0, so
			// blind 2 needs two calls.
			this.blind -= 1;
		for (int i = 0; i < 3; i++) {
			if (this.blind <= 0) {
				if (_animate && this.blindObjects[i].activeSelf) {
					GameObject blindObject = this.blindObjects[i];
					Sequence swing = DOTween.Sequence();
					swing
						.Append(blindObject.transform.DOScale(new Vector3(.66f,1.5f,0),0.25f).SetEase(Ease.InQuad))
						.Append(blindObject.transform.DOScale(new Vector3(1.5f,0,1),0.125f).SetEase(Ease.OutQuad))
						.AppendCallback(() => {blindObject.SetActive(false);});
				}
				else {
					this.blindObjects[i].SetActive(false);
				}
				this.blind = 0;
			}
		}
		}
		else {
			// Not blind: make sure the overlays are hidden.
			for (int i = 0; i < 3; i++) {
			this.blindObjects[i].SetActive(false);

			}
		}
	}

	public void TurnOnSprite(Sprite _sprite) {
		// A positive boogerCounter forces the Booger pose whatever was requested, and
		// currentSprite stores that forced pose.
		if (this.boogerCounter > 0) {
			_sprite = Sprite.Booger;
		}
		this.currentSprite = _sprite; 

		print(this.dukeSize.ToString());
		// Each object array needs at least three entries. Only the sizeObjects entry at index
		// dukeSize (Small 0 to Large 2) is active, while the pose arrays are switched on all three
		// entries. Booger also shows the cringe objects.
		for (short i = 0; i < 3; i++) {
			this.sizeObjects[i].SetActive(i == (int)this.dukeSize);
			this.boogerObjects[i].SetActive(_sprite == Sprite.Booger);
			this.idleObjects[i].SetActive(_sprite == Sprite.Idle);
			this.inhaleObjects[i].SetActive(_sprite == Sprite.Inhale);
			this.exhaleObjects[i].SetActive(_sprite == Sprite.Exhale);
			this.cringeObjects[i].SetActive(_sprite == Sprite.Cringe || _sprite == Sprite.Booger);
		}
	}

	#endregion

	#region ReactionEffects

	public bool Nothing() {
		return true;
	}

	#endregion


	public override bool CanSpawn() {
		bool canSpawn = false;

		// Spawning is possible when at least one of columns 0–2 in row 1 has no Flying enemy.
		for (int i = 0; i < 3; i++) {
			if (this.app.controller.EnemyAtPosition(i, 1, Enemy.EnemyType.Flying) == null) {
				canSpawn = true;
				break;
			}
		}

		// True at slot 0, or at slot 2 when CanSpell is false. CanSpell is only reached at slot 2,
		// where its CanAttack branch is not evaluated, so the checks do not recurse endlessly.
		return canSpawn && (this.attackOrder == 0 || (this.attackOrder == 2 && !this.CanSpell()));
	}

	public override bool CanSpell() {
		// At slot 2 the boss inflates while it is below Large or its health is under 4. For
		// example, a Large boss with 5 health falls through to CanSpawn.
		return (this.attackOrder == 2 && ((int)this.dukeSize < 2 || this.getHealth() < 4)) || (this.attackOrder == 1 && !this.CanAttack());
	}

	/// <summary>
	/// Each hit while Medium or Large drops one size before damage applies, even when the damage is
	/// 0. Large takes at most 1 (3 → 1). Medium turns any damage above 1 into exactly 2 (1.5 → 2, 4
	/// → 2). Small passes damage through unchanged.
	/// </summary>
	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effects = null, int _column = -1) {
		switch (this.dukeSize) {
			case DukeSize.Medium:
				if (damage > 1f) {
					damage = 2f;
				}
				this.dukeSize -= 1;
				break;
			case DukeSize.Large:
				if (damage > 0) {
					damage = 1;
				}
				this.dukeSize -= 1;
				break;
			default:
				break;
		}
		
		base.Hurt(damage, _immunity, _status_effects, _column);
	}

	public bool Inflate() {
		this.NextAttackOrder();
		this.turnsMade += 1;
		DOTween.Kill(this.tweenID);
		bool spawnflies = false;
		// Grows one size, clamped at Large, so a Large boss stays Large; the mid-squash ChangeSize
		// then shows the new size.
		this.dukeSize = (DukeSize)Mathf.Clamp((int)this.dukeSize + 1, 0, 2);
		Sequence sequence = DOTween.Sequence();
		sequence
		.AppendCallback(()=>{
			this.TurnOnSprite(Sprite.Cringe);
		})
		.Append(enemySprites.transform.DOScale(new Vector3(1.35f, .75f, 1f), this.AttackAnimTime(.15f)).SetEase(Ease.InQuad))
		.AppendCallback(()=>{
			// spawnflies stays false, so no flies come from this path.
			this.ChangeSize(spawnflies);
		})
		.Append(enemySprites.transform.DOScale(new Vector3(.75f, 1.35f, 1f), this.AttackAnimTime(.25f)).SetEase(Ease.OutQuad))
		.AppendCallback(()=>{
			this.AnimateIdle();
		})
		.SetId(this.tweenID); 

		return true;
	}
		 

	public bool AnimateSpawn() {
		this.turnsMade += 1;
		DOTween.Kill(this.tweenID);
		Sequence sequence = DOTween.Sequence();
		// The exhale stretch is joined to the first callback, so it starts at time 0. SpawnFly
		// runs after the squash and advances attackOrder.
		sequence
			.AppendCallback(()=>{
				this.TurnOnSprite(Sprite.Exhale);
			}).Join(enemySprites.transform.DOScale(new Vector3(.8f, 1.25f, 1f), AttackAnimTime(.25f)))
			.AppendCallback(()=>{
				this.TurnOnSprite(Sprite.Cringe);
			}).Append(enemySprites.transform.DOScale(new Vector3(1.25f, .8f, 1f), AttackAnimTime(.15f)))
			.AppendCallback(()=>{
				this.SpawnFly();
			}).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(.15f)))
			.AppendCallback(()=>{
				this.AnimateIdle();
			}); 

		return true;
	}

	public bool SpawnFly() {
		this.NextAttackOrder();
		List<int> availableColumns = new List<int>();
		for (int i = 0; i < 3; i++) {
			// A column is free when the air slot one row in front of the boss (position.y + 1) has
			// no owner; battlefieldPositionIndex maps column and row to the position entry.
			if (this.app.model.aiModel.battlefieldPositions[this.app.model.aiModel.battlefieldPositionIndex[i, this.position.y + 1]].owner_air == null) {
				availableColumns.Add(i);	
			}
		}

		// Spawns up to two flies, each in a different random free column because the chosen column
		// is removed. Three free columns give two flies, one gives one, and none gives none.
		for (int i = 0; i < 2 && availableColumns.Count > 0; i++) {
			int chosen_column = Random.Range(0, availableColumns.Count);
			this.Spawn("Fly", availableColumns[chosen_column], this.position.y + 1);
			availableColumns.RemoveAt(chosen_column);
		}

		return true;
	}

}
