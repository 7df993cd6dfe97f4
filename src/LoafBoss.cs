/*
 * Runs a three-column boss enemy. It registers five reactions in Init that tie turn conditions to
 * its actions: a one-time big goo spell, attacking, attacking twice, priming and stepping forward.
 * TurnOnSprite switches layered head, arm and leg sprites to fit each pose. The Animate methods
 * kill the running AnimTween and store a new DOTween sequence in its place. Attacks hurt the
 * player or any shielding poops and goo random puzzle blocks. Stepping forward crushes whatever
 * stands in the row ahead, and crushed CornyDips fire corn bullets. Taking damage while alive
 * spawns dips beside the boss, and ChangeOwnership claims all three columns of a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class LoafBoss : Boss {

	/// <summary>
	/// Parent sprites that AnimateIdle scales and rotates as a whole; the other animations reset
	/// the arms rotation to a 0.5 degree tilt.
	/// </summary>
	public Enemy.EnemySprite heads;
	public Enemy.EnemySprite arms;

	/// <summary>
	/// Pose parts that TurnOnSprite toggles on and off.
	/// </summary>
	public Enemy.EnemySprite headGag1;
	public Enemy.EnemySprite headGag2;
	public Enemy.EnemySprite headIdle1;
	public Enemy.EnemySprite headIdle2;
	public Enemy.EnemySprite headSmile;
	public Enemy.EnemySprite headStrain1;
	public Enemy.EnemySprite headStrain2;
	public Enemy.EnemySprite headBooger;
	public Enemy.EnemySprite armsIdle;
	public Enemy.EnemySprite armsCelebrate;
	public Enemy.EnemySprite armsAttack1;
	public Enemy.EnemySprite armsAttack2;
	public Enemy.EnemySprite legsIdle;
	public Enemy.EnemySprite legsWalk;
	public Enemy.EnemySprite legsBooger;

	/// <summary>
	/// Projectile that BigGooProjectile shows, flies forward and then hides.
	/// </summary>
	public GameObject bigGooObject;

	/// <summary>
	/// Poses that TurnOnSprite maps to a set of head, arm and leg parts. Inside this class the name
	/// hides UnityEngine.Sprite.
	/// </summary>
	public enum Sprite{
		idle
		, hurt
		, attack1
		, attack2
		, boogered
		, stepping1
		, stepping2
		, prime1
		, prime2
		, goo1
		, goo2
		, celebrate
	}

	/// <summary>
	/// Turns each part on only when the pose is in that part's list, so several parts can be active
	/// at once. For example, celebrate turns on headSmile, armsCelebrate and legsIdle, and turns
	/// off every other part except the booger parts while boogerCounter &gt; 0.
	/// </summary>
	public void TurnOnSprite(Sprite _sprite, bool _inherent_scale){
		// Each stepping1 call flips legsWalk's x scale, and nothing here flips it back, so the
		// walking legs alternate facing from step to step.
		if(_sprite == Sprite.stepping1){
			legsWalk.spriteObject.transform.localScale = new Vector3(legsWalk.spriteObject.transform.localScale.x * -1,
				legsWalk.spriteObject.transform.localScale.y,
				legsWalk.spriteObject.transform.localScale.z);
		}
		headGag1.spriteObject.SetActive(_sprite == Sprite.goo1);
		headGag2.spriteObject.SetActive(_sprite == Sprite.goo2);
		headIdle1.spriteObject.SetActive(_sprite == Sprite.stepping2 || _sprite == Sprite.attack2);
		headIdle2.spriteObject.SetActive(_sprite == Sprite.stepping1 || _sprite == Sprite.idle || _sprite == Sprite.attack1);
		headSmile.spriteObject.SetActive(_sprite == Sprite.celebrate);
		headStrain1.spriteObject.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.boogered || _sprite == Sprite.prime1);
		headStrain2.spriteObject.SetActive(_sprite == Sprite.prime2);
		// The booger head and legs stay on while boogerCounter > 0, whatever the pose, so they can
		// show beside another head part.
		headBooger.spriteObject.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
		
		// Idle arms cover every pose except attack1, attack2 and celebrate, which have their own
		// arm parts.
		armsIdle.spriteObject.SetActive(_sprite == Sprite.goo1
			|| _sprite == Sprite.goo2
			|| _sprite == Sprite.stepping1
			|| _sprite == Sprite.stepping2
			|| _sprite == Sprite.idle
			|| _sprite == Sprite.hurt
			|| _sprite == Sprite.boogered
			|| _sprite == Sprite.prime1
			|| _sprite == Sprite.prime2);
		armsAttack1.spriteObject.SetActive(_sprite == Sprite.attack1);
		armsAttack2.spriteObject.SetActive(_sprite == Sprite.attack2);
		armsCelebrate.spriteObject.SetActive(_sprite == Sprite.celebrate);
		// Idle legs cover every pose except hurt and stepping1, which use legsWalk on the line
		// below.
		legsIdle.spriteObject.SetActive(_sprite == Sprite.goo1
			|| _sprite == Sprite.goo2
			|| _sprite == Sprite.celebrate
			|| _sprite == Sprite.stepping2
			|| _sprite == Sprite.idle
			|| _sprite == Sprite.attack1
			|| _sprite == Sprite.attack2
			|| _sprite == Sprite.boogered
			|| _sprite == Sprite.prime1
			|| _sprite == Sprite.prime2);
		legsWalk.spriteObject.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.stepping1);
		legsBooger.spriteObject.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
	}
	
	public override void Init() {
		heads.SetTransform();
		arms.SetTransform();

		headIdle1.SetTransform();
		armsIdle.SetTransform();
		legsIdle.SetTransform();
		// Two actions per turn. AnimateMove compares turnsMade + 1 with this to detect the last
		// action.
		turns = 2;

		// A non-zero initialHealth resets health to it. Otherwise the current health becomes the
		// baseline that CanSpell and SpawnDips halve.
		if (initialHealth != 0) {
			health = initialHealth;
		}

		initialHealth = (int) health;
		base.Init();
		// Cleared on every Init, so the big goo can be cast once after each Init.
		hasCastBigGoo = false;

		boss = true;
		enemyWidth = 3;

		PermanentKnockback = true;
		// Each reaction pairs a set of cause flags with an action and the cause it produces. They
		// are added in this order: big goo, primed attack, double attack, prime, move.
		reactions.Add(
			new EnemyReaction(
				EnemyReaction.ReactionCause.CanSpell
				, BigGooSpell
				, EnemyReaction.ReactionCause.Nothing
			));
		// A primed boss in the front row attacks, and the reaction yields Attacking.
		reactions.Add(
			new EnemyReaction(
				EnemyReaction.ReactionCause.CanAttack
					| EnemyReaction.ReactionCause.InFrontRow
					| EnemyReaction.ReactionCause.Primed
				, Attack
				, EnemyReaction.ReactionCause.Attacking
			));
		// Same conditions as above, but with TwoActions instead of Primed, leading to AttackTwice.
		reactions.Add(
			new EnemyReaction(
				EnemyReaction.ReactionCause.CanAttack
					| EnemyReaction.ReactionCause.InFrontRow
					| EnemyReaction.ReactionCause.TwoActions
				, AttackTwice
				, EnemyReaction.ReactionCause.Attacking
			));
		// In the front row without the extra flags, the boss primes. This sets up the Primed
		// reaction above.
		reactions.Add(
			new EnemyReaction(
				EnemyReaction.ReactionCause.CanAttack
					| EnemyReaction.ReactionCause.InFrontRow
				, Prime
				, EnemyReaction.ReactionCause.Primed
			));
		reactions.Add(
			new EnemyReaction(
				EnemyReaction.ReactionCause.CanMove
				, MoveToFront
				, EnemyReaction.ReactionCause.Moving
			));
	}

	/// <summary>
	/// Row 2 is the last row, since MoveToFront only looks ahead while position.y + 1 &lt; 3, so
	/// the boss can't step past it.
	/// </summary>
	public override bool CanMove(){
		if(position.y == 2){
			return false;
		}
		return true;
	}

	public override bool CanSpell(){
		// True only at or below half the baseline, after exactly one action this turn, and before
		// any big goo. Example: with initialHealth 40, health 20 qualifies but 21 does not.
		if(health <= initialHealth / 2f && turnsMade == 1 && !hasCastBigGoo){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Set by BigGooSpell and cleared by Init.
	/// </summary>
	bool hasCastBigGoo = false;

	public override bool WillMove() {
		return CanMove();
	}

	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effects = null, int _column = -1) {
		// Captures the row before base.Hurt runs. Row 0 maps to row 1, so dips from a boss at the
		// back land one row ahead.
		var row = position.y == 0 ? 1 : position.y;
		base.Hurt(damage, _immunity, _status_effects, _column);
		print("Loaf health is at " + getHealth());
		// Spawn some dips
		if(getHealth() > 0){
			// Dips spawn only while the boss is still alive after the hit.
			SpawnDips(row);
		}
	}

	public override void AnimateIdle(){
		// Random factor between 0.95 and 1.15 that stretches every phase of this breath cycle.
		var breathTime = UnityEngine.Random.Range(0.95f, 1.15f);
		// Kill(true) finishes the old tween first, so its end state is applied before the resets
		// below.
		AnimTween.Kill(true);
		TurnOnSprite(Sprite.idle, true);
		enemySprites.transform.localScale = Vector3.one;
		arms.spriteObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0.5f));
		headIdle1.spriteObject.transform.localScale = Vector3.one;
		headIdle2.spriteObject.transform.localScale = Vector3.one;
		
		// A breath has three phases: stretch over 1×, squash over 1.5× while the head swaps from
		// idle2 to idle1, then settle over 1× while it swaps back. 0.9524 is about 1 / 1.05, so
		// each stretch roughly keeps volume.
		Sequence breathe = DOTween.Sequence();
		breathe.Append(
			enemySprites.transform.DOScale(new Vector3(0.9524f, 1.05f, 0.9524f), 1*breathTime).SetEase(Ease.OutQuad)
		).Join(
			heads.spriteObject.transform.DOScale(new Vector3(0.9524f, 1f, 1.05f), 1*breathTime).SetEase(Ease.OutQuad)
		).Join(
			arms.spriteObject.transform.DOLocalRotate(new Vector3(0,0,-3.25f), 1*breathTime).SetEase(Ease.OutQuad)
		).Join(
			heads.spriteObject.transform.DOLocalRotate(new Vector3(-90,0,0), 1*breathTime).SetEase(Ease.InOutQuad)
		).AppendCallback(() => headIdle1.spriteObject.SetActive(true)
		).AppendCallback(() => headIdle2.spriteObject.SetActive(false)
		).Append(
			enemySprites.transform.DOScale(new Vector3(1.025f, 0.9756f, 1.025f), 1.5f*breathTime).SetEase(Ease.InOutQuad)
		).Join(
			heads.spriteObject.transform.DOScale(new Vector3(1.05f, 0.9524f, 1f), 1.5f*breathTime).SetEase(Ease.InOutQuad)
		).Join(
			arms.spriteObject.transform.DOLocalRotate(new Vector3(0,0,4.25f), 1.5f*breathTime).SetEase(Ease.InOutQuad)
		).Join(
			heads.spriteObject.transform.DOLocalRotate(new Vector3(-83.064f,0,0), 1*breathTime).SetEase(Ease.InOutQuad)
		).AppendCallback(() => headIdle1.spriteObject.SetActive(false)
		).AppendCallback(() => headIdle2.spriteObject.SetActive(true)
		).Append(
			enemySprites.transform.DOScale(Vector3.one, 1*breathTime).SetEase(Ease.InQuad)
		).Join(
			heads.spriteObject.transform.DOScale(Vector3.one, 1*breathTime).SetEase(Ease.InQuad)
		).Join(
			arms.spriteObject.transform.DOLocalRotate(new Vector3(0,0,0.5f), 1*breathTime).SetEase(Ease.InQuad)
		).SetLoops(Int32.MaxValue);

		// The wrapper carries tweenID, so the looping breath can be found by that id.
		Sequence animationSequence = DOTween.Sequence();
		animationSequence.Append(breathe).SetId(tweenID);
		AnimTween = animationSequence;
	}

	public override void AnimatePrime(){
		AnimTween.Kill(true);

		// Two quick 0.15 s squashes lead into the prime2 pose before the endless primed loop.
		Sequence toPrime = DOTween.Sequence();
		toPrime.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f)
		).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f)
		).AppendCallback(() => TurnOnSprite(Sprite.prime2, true));

		// Loops forever, pulsing between a wide squash and a milder one while it alternates the
		// prime1 and prime2 poses.
		Sequence primed = DOTween.Sequence();
		primed.Append(
			enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.25f)
		).AppendCallback(() => TurnOnSprite(Sprite.prime1, true)
		).Append(
			enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.3f)
		).AppendCallback(() => TurnOnSprite(Sprite.prime2, true)
		).Append(
			enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.25f)
		).AppendCallback(() => TurnOnSprite(Sprite.prime1, true)
		).Append(
			enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.3f)
		).AppendCallback(() => TurnOnSprite(Sprite.prime2, true)
		).SetLoops(Int32.MaxValue);

		Sequence animationSequence = DOTween.Sequence();
		// toPrime plays once, then primed repeats, all under tweenID.
		animationSequence.Append(toPrime).Append(primed).SetId(tweenID);
		AnimTween = animationSequence;
	}

	public override void AnimateMove(Vector3 _position, float _time){
		// Only a move that lowers z gets the custom walk. Any other move uses the base animation.
		if(_position.z > transform.position.z){
			// Move up, do regular behavior
			base.AnimateMove(_position, _time);
			return;
		}else{
			// Move down, do a special something
			AnimTween.Kill(true);

			// Reset squash and stretch
			TurnOnSprite(Sprite.idle, true);
			// Clears any squash left by the killed tween, so the walk scales start from 1.
			enemySprites.transform.localScale = Vector3.one;
			arms.spriteObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0.5f));
			headIdle1.spriteObject.transform.localScale = Vector3.one;
			headIdle2.spriteObject.transform.localScale = Vector3.one;

			Sequence startSequence = DOTween.Sequence();
			// Scaled by MoveSpeed: squash 0.3, switch to stepping1 (which flips the legs), stretch
			// 0.2, squash 0.45, then camera shake. With MoveSpeed 1 the shake comes at 0.95 s.
			var walkStart = startSequence.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.3f * MoveSpeed))
				.AppendCallback(() => TurnOnSprite(Sprite.stepping1, false)
				).Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.2f * MoveSpeed)
				).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.45f * MoveSpeed)
				).AppendCallback(() => app.controller.ShakeCamera(0.25f, app.model.enemyAnimationSpeed));
			
			// With turns = 2 this is true when turnsMade is 1, meaning this step is the last
			// action. The boss then lands in idle instead of stepping2.
			if(turnsMade + 1 == turns){
				// We have no moves left
				walkStart.AppendCallback(() => TurnOnSprite(Sprite.idle, false));
			}else{
				walkStart.AppendCallback(() => TurnOnSprite(Sprite.stepping2, false));
			}
			walkStart.Append(
				enemySprites.transform.DOScale(Vector3.one, 0.2f * MoveSpeed)
			);
			// Insert returns the same sequence, so walk and walkStart are one object. The move
			// starts at 0.3 s and lasts 0.85 × MoveSpeed, alongside the squashes.
			var walk = walkStart.Insert(0.3f,
				transform.DOMove(_position, 0.85f * MoveSpeed).SetEase(Ease.InOutQuad)
			);
			// Only after the last action does the boss return to the idle loop once the step ends.
			if(turnsMade + 1 == turns){
				// We have no moves left
				walk.AppendCallback(() => AnimateIdle());
			}
			
			AnimTween = walkStart;
		}
	}
	
	public override void AnimateBoogered() {
		AnimTween.Kill(true);
		// Booger pose and gibs come first. Then a sharp stretch, followed by an endless slow
		// breathing loop.
		TurnOnSprite(Sprite.boogered, true);
		// Reset squash and stretch
		enemySprites.transform.localScale = Vector3.one;
		arms.spriteObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0.5f));
		headIdle1.spriteObject.transform.localScale = Vector3.one;
		headIdle2.spriteObject.transform.localScale = Vector3.one;
		// Throw up
		app.view.gibsView.Gibs(
			transform.position + new Vector3(0, 0.5f, gibsZOffset),
			GibsView.Size.Large,
			new List<GibsView.Type>() {
				GibsView.Type.Boogers,
				GibsView.Type.SplurtBoogers
			}
		);
		// Stretches to half width and double height in 0.1 s, then eases back over 0.3 s.
		Sequence getSick = DOTween.Sequence();
		getSick
		.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f)
		).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
		
		Sequence breathe = DOTween.Sequence();
		breathe.Append(
			enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f)
		).Append(
			enemySprites.transform.DOScale(Vector3.one, 0.3f)
		).SetLoops(Int32.MaxValue);

		Sequence animationSequence = DOTween.Sequence();
		animationSequence
		.Append(getSick
		).Append(breathe).SetId(tweenID);
		AnimTween = animationSequence;
	}

	public override void AnimateHurt(){
		// Random factor that stretches every phase of the recoil.
		var hitTime = UnityEngine.Random.Range(0.95f, 1.15f);
		AnimTween.Kill(true);
		TurnOnSprite(Sprite.hurt, true);
		Sequence hurt = DOTween.Sequence();
		// Recoils with a stretch while tilting x to -32.6 degrees, then eases back to (0, 180, 0)
		// and swaps to idle before settling to scale 1.
		hurt.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.175f*hitTime).SetEase(Ease.OutQuad)
		).Join(enemySprites.transform.DOLocalRotate(new Vector3(-32.6f, 180, 0), 0.175f*hitTime).SetEase(Ease.OutQuad)
		).Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.9524f, 1.05f), 0.25f*hitTime).SetEase(Ease.InOutQuad)
		).Join(enemySprites.transform.DOLocalRotate(new Vector3(0,180,0), 0.25f*hitTime).SetEase(Ease.OutQuad)
		).AppendCallback(() => TurnOnSprite(Sprite.idle, true)
		).Append(enemySprites.transform.DOScale(Vector3.one, 0.5f*hitTime).SetEase(Ease.InOutQuad));

		Sequence animationSequence = DOTween.Sequence();
		animationSequence
			.Append(hurt).OnComplete(() => DoneHurting()).SetId(tweenID);
		AnimTween = animationSequence;
	}

	public override void AnimateAttack(){
		// AttackAnimTime turns the random factor into the unit that every phase below is
		// multiplied by.
		var attackTime = AttackAnimTime(UnityEngine.Random.Range(0.95f, 1.15f));
		AnimTween.Kill(true);
		TurnOnSprite(Sprite.idle, true);
		// Reset squash and stretch
		enemySprites.transform.localScale = Vector3.one;
		arms.spriteObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0.5f));
		headIdle1.spriteObject.transform.localScale = Vector3.one;
		headIdle2.spriteObject.transform.localScale = Vector3.one;
		Sequence attack = DOTween.Sequence();
		// Each AppendInterval followed by Join runs the scale tween alongside the pause. With
		// attackTime 1, damage lands at 0.9 s, EndEvent fires at 1.35 s, and then the idle loop
		// starts.
		attack
		.AppendCallback(() => TurnOnSprite(Sprite.attack1, true)).AppendInterval(0.75f * attackTime).Join(
			enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.75f * attackTime)
		).AppendCallback(() => TurnOnSprite(Sprite.attack2, true)).AppendInterval(0.15f * attackTime).Join(
			enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 2f), 0.15f * attackTime)
		).AppendCallback(() => app.controller.ShakeCamera(1f, app.model.enemyAnimationSpeed)
		).AppendCallback(() => HurtAllPoopsOrDamage()
		).AppendInterval(0.25f * attackTime).Join(
			enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f * attackTime)
		).AppendInterval(0.2f * attackTime).AppendCallback(() => app.controller.eventsController.EndEvent())
		.AppendCallback(() => AnimateIdle());
		AnimTween = attack;
	}

	/// <summary>
	/// Resolves one hit against three shield slots, indexes 0 to 2. With no slot shielding, the
	/// player may take half a point. Otherwise each shielding slot loses 1 shield and the player is
	/// untouched.
	/// </summary>
	public void HurtAllPoopsOrDamage(){
		if(!app.view.shitView.availableShit[0].shielding
		&& !app.view.shitView.availableShit[1].shielding
		&& !app.view.shitView.availableShit[2].shielding){
			
			// Dodge chances from all trinkets are summed. The hit lands only when a roll in [0, 1]
			// exceeds the sum, so 0.25 gives roughly a 75% hit, and a sum of 1 or more never hits.
			var dodgeChance = 0f;
			for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++)
			{
				dodgeChance += app.controller.GetTrinket(i).AddToDodge();
			}
			print("dodge chance is " + dodgeChance);
			if (UnityEngine.Random.Range(0f, 1f) > dodgeChance ){
				app.view.bumboHurt.Hurt();
				// A negative amount here means damage, the same sign BulletsConnect accumulates.
				app.controller.TakeDamage(-0.5f, this);
			}
		}else{
			for(var i = 0; i < 3; i++){
				if(app.view.shitView.availableShit[i].shielding){
						app.view.shitView.availableShit[i].shieldDamage(1);
				}
			}
		}
	}

	/// <summary>
	/// The boss may spawn only while it is outside the front row.
	/// </summary>
	public override bool CanSpawn() {
		if(!InFrontRow()){
			return true;
		}
		return false;
	}

	/// <summary>
	/// After the base attack, five random non-goo blocks get goo, and no extra turn is spent.
	/// </summary>
	public override bool Attack()
	{
		var retVal = base.Attack();
		GooSpell(5);
		return retVal;
	}

	/// <summary>
	/// Counts one action, primes at once, then after AttackAnimTime(1f) unprimes and attacks. The
	/// two callbacks share one time and run in insertion order. This sequence isn't stored in
	/// AnimTween, so a later Kill there doesn't cancel it.
	/// </summary>
	public bool AttackTwice(){
		turnsMade++;
		primed = true;
		// A Prime marker is loaded from Resources, parented to the boss, and placed slightly left
		// of it, above it and toward the front. Prime builds the same marker.
		var prime = Instantiate((GameObject) Resources.Load("Prime"), transform);
		prime.transform.position = new Vector3(transform.position.x - 0.35f, 1.3f, transform.position.z - 0.2f);
		prime.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 180));
		primeObject = prime;
		
		AnimatePrime();
		Sequence twoAttacks = DOTween.Sequence();
		twoAttacks
		.InsertCallback(AttackAnimTime(1f), () => Unprime(true))
		.InsertCallback(AttackAnimTime(1f), () => Attack());
		print("attacking twice!");
		return true;
	}

	public bool BigGooSpell(){
		// Counting the action and setting the flag right away keeps CanSpell false for the rest of
		// the fight after this call.
		turnsMade++;
		hasCastBigGoo = true;
		var attackTime = AttackAnimTime(UnityEngine.Random.Range(0.95f, 1.15f));
		AnimTween.Kill(true);
		TurnOnSprite(Sprite.idle, true);
		// Reset squash and stretch
		enemySprites.transform.localScale = Vector3.one;
		arms.spriteObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0.5f));
		headIdle1.spriteObject.transform.localScale = Vector3.one;
		headIdle2.spriteObject.transform.localScale = Vector3.one;
		Sequence attack = DOTween.Sequence();
		// Goo1 windup over 0.75. Goo2 then launches the projectile during a 0.65 squash, followed
		// by celebrate, a bounce, idle, EndEvent and the idle loop.
		attack
		.AppendCallback(() => TurnOnSprite(Sprite.goo1, true)).AppendInterval(0.75f * attackTime).Join(
			enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.75f * attackTime)
		).AppendCallback(() => TurnOnSprite(Sprite.goo2, true))
		.AppendCallback(() => BigGooProjectile()).AppendInterval(0.65f * attackTime).Join(
			enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 2f), 0.65f * attackTime)
		).AppendCallback(() => TurnOnSprite(Sprite.celebrate, true)).Append(
			enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), 0.75f * attackTime)
		).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 2f), 0.175f * attackTime))
		.AppendCallback(() => TurnOnSprite(Sprite.idle, true)).Append(enemySprites.transform.DOScale(new Vector3(1f, 1f, 1f), 0.175f * attackTime))
		.AppendCallback(() => app.controller.eventsController.EndEvent())
		.AppendCallback(() => AnimateIdle());
		Sequence animationSequence = DOTween.Sequence();
		animationSequence.Append(attack).SetId(tweenID);
		AnimTween = animationSequence;
		// The blocks get goo right away, while the animation and projectile are still playing.
		BigGooSpellEffect();
		return true;
	}

	public void BigGooProjectile(){
		bigGooObject.SetActive(true);
		// Reset to the launch point on every cast, so repeated casts start from the same place.
		bigGooObject.transform.localPosition = new Vector3(0f, 0.664f, -0.251f);
		Sequence bigGooMove = DOTween.Sequence();
		// The goo arcs up to local y 1.15 and back down to 0.25, AttackAnimTime(0.25) each way.
		// Meanwhile world z travels to -4.5 over AttackAnimTime(0.5), and then the projectile
		// hides.
		bigGooMove.Append(
			bigGooObject.transform.DOLocalMoveY(1.15f, AttackAnimTime(0.25f)).SetEase(Ease.OutQuad)
		).Append(
			bigGooObject.transform.DOLocalMoveY(0.25f, AttackAnimTime(0.25f)).SetEase(Ease.OutQuad)
		).Insert(0f,
			bigGooObject.transform.DOMoveZ(-4.5f, AttackAnimTime(0.5f)).SetEase(Ease.OutQuad)
		).AppendCallback(() => bigGooObject.SetActive(false));
	}

	/// <summary>
	/// Gathers non-goo blocks from every row but only the columns 2 through width - 3. For a width
	/// of 6 that is columns 2 and 3. It then gooes up to six distinct ones.
	/// </summary>
	public void BigGooSpellEffect(){
		var possibleBlocks = new List<Block>();
		// Only CENTER columns, never edges
		for(short i = 0; i < app.view.puzzle.height; i++){
			for(short j = 2; j < app.view.puzzle.width-2; j++){
				// Blocks are indexed [column, row].
				if(app.view.puzzle.blocks[j,i].GetComponent<Block>().status != Block.BlockStatus.Goo){
					possibleBlocks.Add(app.view.puzzle.blocks[j,i].GetComponent<Block>());
				}
			}
		}
		// Put goo into random selection of blocks with a limit of 6
		for(var i = 6; i > 0 && possibleBlocks.Count > 0; i--){
			var rand = UnityEngine.Random.Range(0, possibleBlocks.Count);
			possibleBlocks[rand].Goo(true, false);
			possibleBlocks.RemoveAt(rand);
		}
	}

	/// <summary>
	/// The turn-spending version: four blocks, and turnsMade goes up.
	/// </summary>
	public bool GooSpell(){
		var retVal = GooSpell(4, true);
		return retVal;
	}
	/// <summary>
	/// Same random picking as BigGooSpellEffect, but over the whole board. It gooes up to
	/// _goo_amount distinct blocks, and none when the amount is zero or negative.
	/// </summary>
	public bool GooSpell(int _goo_amount, bool _spend_turn = false){
		var possibleBlocks = new List<Block>();
		for(short i = 0; i < app.view.puzzle.height; i++){
			for(short j = 0; j < app.view.puzzle.width; j++){
				if(app.view.puzzle.blocks[j,i].GetComponent<Block>().status != Block.BlockStatus.Goo){
					possibleBlocks.Add(app.view.puzzle.blocks[j,i].GetComponent<Block>());
				}
			}
		}
		for(short i = 0; i < _goo_amount && possibleBlocks.Count > 0; i++){
			var rand = UnityEngine.Random.Range(0, possibleBlocks.Count);
			possibleBlocks[rand].Goo(true, false);
			possibleBlocks.RemoveAt(rand);
		}
		if(_spend_turn)
		{
			turnsMade++;
		}
		return true;
	}

	/// <summary>
	/// Fills each free ground cell in row _spawn_y, for the columns x - 1 through x + 1 that fall
	/// within 0 to 2, with a Dip. At most one CornyDip may exist on the board.
	/// </summary>
	public bool SpawnDips(int _spawn_y){
		var dips = FindObjectsOfType<DipEnemy>();
		var numCorns = 0;
		// Integer half of the baseline: with initialHealth 41 the threshold is 20. Above it a
		// CornyDip has a 25% chance, and at or below it 50%.
		var cornChance = getHealth() > (initialHealth / 2) ? 0.25f : 0.5f;
		for(short i = 0; i < dips.Length; i++){
			if(dips[i].enemyName == EnemyName.CornyDip){
				numCorns += 1;
			}
		}
		for(short i = -1; i < 2; i++){
			if(position.x + i >= 0
			&& position.x + i < 3
			&& !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x + i, _spawn_y]].owner_ground){
				// Only when no CornyDip exists yet. numCorns goes up at once, so a single call
				// adds at most one.
				if(numCorns == 0 && UnityEngine.Random.Range(0f, 1f) < cornChance){
					Spawn("CornyDip", position.x + i, _spawn_y, false);
					numCorns += 1;
				}else{
					Spawn("Dip", position.x + i, _spawn_y, false);
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Clears the ground cells in row y + 1 for the columns in range. Each occupant is removed from
	/// the AI right away, but its gibs, death and despawn wait until 0.8 s into bulletsShoot. Every
	/// crushed CornyDip also queues a corn bullet for its slot. The base move decides the return
	/// value.
	/// </summary>
	public override bool MoveToFront()
	{
		
		var numGoos = 0;
		// Blocks of goo per crushed enemy.
		var boogerColumn = 2;
		var cornPresent = false;
		var bulletSpeed = 0.3f;
		var cornPosition = 0f;
		// Shield slots hit by corn bullets, indexed by offset i + 1, the same value passed as the
		// bullet column.
		var cornBullet = new bool[]{false, false, false};
		Sequence bulletsShoot = DOTween.Sequence();
		bulletsShoot
		.AppendInterval(0.8f);
		 
		for(short i = -1; i < 2; i++){
			if(position.x + i >= 0
			&& position.x + i < 3
			&& position.y + 1 < 3
			&& app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x + i, position.y + 1]].owner_ground != null){
				var squashedEnemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x + i, position.y + 1]].owner_ground.GetComponent<Enemy>();
				if(squashedEnemy.enemyName == EnemyName.CornyDip){
					cornPosition = position.y + 1;
					cornBullet[i + 1] = true;
					// Origin, column and row are declared inside the loop body, so each callback
					// captures its own copy and not the changing i.
					var origin = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x + i, position.y + 1]].owner_ground.transform.position + new Vector3(0,0.25f,0);
					var column = 1 + i;
					var row = position.y + 1;
					bulletsShoot
					.AppendCallback(() => MakeCornBullet(column, row, origin, bulletSpeed));
					cornPresent = true;
				}
				// Deleted from the AI model now, so the cell is free for base.MoveToFront below.
				app.controller.aiController.DeleteEnemy(squashedEnemy.gameObject, false, false);
				bulletsShoot
				.AppendCallback(() => squashedEnemy.DeathGibs())
				.AppendCallback(() => squashedEnemy.OnDeath())
				.AppendCallback(() => PoolManager.Pools["Enemies"].Despawn(squashedEnemy.transform));
				numGoos++;
			}
		}
		// Hits resolve at bulletSpeed × cornPosition + 0.9 s. For corn in row 1 that is 0.3 + 0.9
		// = 1.2 s, one call for all bullets.
		if(cornPresent){
			bulletsShoot
			.InsertCallback(
				bulletSpeed * cornPosition + 0.9f,
				() => BulletsConnect(cornBullet)
			);
		}
		if(numGoos > 0){
			// Two goo blocks per crushed enemy, so three crushed gives six. No turn is spent.
			GooSpell(numGoos * boogerColumn);
		}
		if(base.MoveToFront()){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each marked slot either rolls dodge or costs its shield 1. Unshielded hits add -0.5 each, so
	/// two hits become a single TakeDamage(-1).
	/// </summary>
	public void BulletsConnect(bool[] _bullet){
		var knockback = false;
		var damage = 0f;
		for(short i = 0; i < 3; i++){
			if(_bullet[i]){
				if(!app.view.shitView.availableShit[i].shielding){
					var dodgeChance = 0f;
					for (short j = 0; j < app.model.characterSheet.trinkets.Count; j++)
					{
						dodgeChance += app.controller.GetTrinket(j).AddToDodge();
					}
					if (UnityEngine.Random.Range(0f, 1f) > dodgeChance ) {
						damage -= 0.5f;
						knockback = true;
					}
				}else{
					app.view.shitView.availableShit[i].shieldDamage(1);
					knockback = true;
				}
			}
		}
		if(damage < 0f) {
			// Plays the Hurt trigger when the named object's first child has an Animator.
			// Otherwise the boss plays its own hurt animation.
			if(GameObject.Find("Bumbo Hurt").transform.GetChild(0).GetComponent<Animator>() != null){
				GameObject.Find("Bumbo Hurt").transform.GetChild(0).GetComponent<Animator>().SetTrigger("Hurt");
			}else {
				AnimateHurt();
			}
			app.controller.TakeDamage(damage, this);
		}
		// One camera shake, whether the hits landed on the player or on a shield.
		if(knockback){
			app.controller.ShakeCamera(1f, app.model.enemyAnimationSpeed);
		}
	}

	public void MakeCornBullet(int _column, int _row, Vector3 _bullet_origin, float _speed){
		var shootingBullet = PoolManager.Pools["Bullets"].Spawn("Corn_Bullet", _bullet_origin, Quaternion.Euler(new Vector3(270f, 0f, 0f))).gameObject;
        // Rows left to cross to the map's last row. For example, mapSize.y 3 and row 1 give one
        // row. On the last row this gives 0, and the flight takes no time.
        var rowsToHit = app.model.mapModel.mapSize.y - 1 - _row;
		var timeToTravel = AttackAnimTime(_speed) * rowsToHit;
		// The apex grows by 0.5 per row. With origin y 0.5 and one row, it is (0.4 + 0.5) / 2 +
		// 0.5 = 0.95.
		var jumpHeight = (0.4f + _bullet_origin.y) / 2f + 0.5f * rowsToHit;
		Sequence travel = DOTween.Sequence();
		// An unshielded slot lets the bullet fly to z -4.5. A shielded one stops it just in front
		// of that shield.
		if(!app.view.shitView.availableShit[_column].shielding){
			travel.Append(shootingBullet.transform.DOMoveZ(-4.5f, timeToTravel).SetEase(Ease.Linear));
		}else{
			travel.Append(shootingBullet.transform.DOMoveZ(app.view.shitView.availableShit[_column].transform.position.z + 0.1f, timeToTravel).SetEase(Ease.Linear));
		}
		// The rise and the fall each take half the flight, running alongside the straight z
		// travel. The bullet returns to the pool at the end.
		travel.Insert(0f, shootingBullet.transform.DOMoveY(jumpHeight, timeToTravel / 2f).SetEase(Ease.OutQuad)
		).Insert(timeToTravel / 2f, shootingBullet.transform.DOMoveY(0.25f, timeToTravel / 2f).SetEase(Ease.InQuad)
		).AppendCallback(() => PoolManager.Pools["Bullets"].Despawn(shootingBullet.transform));
	}

	/// <summary>
	/// Hurt gibs appear 0.5 above the boss with no z offset, unlike the booger gibs.
	/// </summary>
	public override void HurtGibs(){
		app.view.gibsView.Gibs(
			transform.position + new Vector3(0, 0.5f, 0),
			gibsHurtSize,
			gibsHurtTypes
		);
	}

	public override bool Prime(){
		// Sets the primed flag and counts an action. It plays the Animator trigger when the first
		// child has an Animator, and AnimatePrime otherwise.
		primed = true;
		turnsMade++;
		
		if(transform.GetChild(0) != null && transform.GetChild(0).GetComponent<Animator>() != null) {
			transform.GetChild(0).GetComponent<Animator>().SetTrigger("Prime Attack");
		}else {
			AnimatePrime();
		}
		var prime = Instantiate((GameObject) Resources.Load("Prime"), transform);
		prime.transform.position = new Vector3(transform.position.x - 0.35f, 1.3f, transform.position.z - 0.2f);
		prime.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 180));
		primeObject = prime;
		if(transform.GetChild(0) != null && transform.GetChild(0).GetComponent<Animator>() != null) {
			transform.GetChild(0).GetComponent<Animator>().SetTrigger("Prime Attack");
		}else {
			AnimatePrime();
		}
		
		return true;
	}

	/// <summary>
	/// Claims columns 0 through 2 of row y for this boss, whatever x is given, while
	/// battlefieldPosition records only cell (x, y).
	/// </summary>
	public override void ChangeOwnership(int x, int y){
		if(enemyType == EnemyType.ground){
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[0, y]].owner_ground = gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, y]].owner_ground = gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[2, y]].owner_ground = gameObject;
		}else{
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[0, y]].owner_air = gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, y]].owner_air = gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[2, y]].owner_air = gameObject;
		}
		this.battlefieldPosition = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[x, y]];
	}
	/// <summary>
	/// The same three-column claim for the given enemy, filed under ground or air by that enemy's
	/// type.
	/// </summary>
	public override void ChangeOwnership(int x, int y, GameObject _enemy){
		if(_enemy.GetComponent<Enemy>().enemyType == EnemyType.ground){
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[0, y]].owner_ground = _enemy.GetComponent<Enemy>().gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, y]].owner_ground = _enemy.GetComponent<Enemy>().gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[2, y]].owner_ground = _enemy.GetComponent<Enemy>().gameObject;
		}else{
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[0, y]].owner_air = _enemy.GetComponent<Enemy>().gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, y]].owner_air = _enemy.GetComponent<Enemy>().gameObject;
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[2, y]].owner_air = _enemy.GetComponent<Enemy>().gameObject;
		}
		_enemy.GetComponent<Enemy>().battlefield_position = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[x, y]];
	}
	
	/// <summary>
	/// Overrides the base method with an empty body, so the base behavior doesn't run.
	/// </summary>
	public override void BossTimeToDie() {

	}
}
