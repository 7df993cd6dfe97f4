/*
 * Drives a two-turn enemy that walks to a guard spot, primes, then attacks, and switches its head
 * sprites and DOTween animations for each state. Init registers the reactions, and CanAttack and
 * CanMove decide which of them can fire on a turn. Each Animate method first kills the running
 * tween with completion, then builds a new sequence tagged with tweenID and keeps it in
 * currentTween, so only the latest animation drives enemySprites. AttackTwice chains priming into
 * an attack.
 */
using UnityEngine;
using DG.Tweening;

public class HangerEnemy : Enemy {
	public enum Sprite{idle1, idle2, prime, hurt, cringe, boogered};
	/// <summary>
	/// Only the head sprites, booger and primeHead are switched here; head, attackHead and body are
	/// not touched by TurnOnSprite.
	/// </summary>
	public GameObject head, attackHead, cringeHead, hurtHead, idleHead1, idleHead2, primeHead, booger, body;
	Sequence currentTween;
	
	public override void Init () {
		base.Init ();
		// Two turns per round; CanMove and CanAttack compare turnsMade against 0 to tell the first
		// turn from later ones.
		turns = 2;
		// Flags are combined with bitwise OR, so this reaction needs both CanAttack and Primed,
		// while the next one needs only CanAttack and turns an unprimed enemy into a primed one.
		reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed,
			Attack,
			EnemyReaction.ReactionCause.Attacking
		));
		reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanAttack,
			Prime,
			EnemyReaction.ReactionCause.Primed
		));
		reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanMove,
			MoveToGuard,
			EnemyReaction.ReactionCause.Moving
		));
	}
	
	public override bool CanAttack() {
		if (this.primed)
		    return true;
		// Masked comparison: true only when every bit of Moving is set in conditions.
		if ((conditions & EnemyReaction.ReactionCause.Moving) == EnemyReaction.ReactionCause.Moving)
			return true;
		        
		EnemyPosition guard_position = PathFindToGuard();
		// Standing on the guard tile counts as able to attack only on the first turn of the round.
		if (guard_position.x == position.x && guard_position.y == position.y && turnsMade == 0)
			return true;
		return false;
	}
	
	public override bool CanMove() {
		if (turnsMade == 0)
			return true;
		return false; 
	}
	
	public void TurnOnSprite(Sprite _sprite) {
		idleHead1.SetActive(_sprite == Sprite.idle1);
		idleHead2.SetActive(_sprite == Sprite.idle2);
		// While boogerCounter is above zero the cringe head and booger stay visible whatever
		// sprite is asked for, so they layer over idle or hurt heads.
		cringeHead.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);
		hurtHead.SetActive(_sprite == Sprite.hurt);
		primeHead.SetActive(_sprite == Sprite.prime);
		booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
	}
	
	public override void AnimateIdle() {
		float timeModifier = UnityEngine.Random.Range(2.75f, 3.25f);
		// Kill(true) completes the old tween before killing it, so its final values and callbacks
		// apply before the new animation starts.
		currentTween.Kill(true);
		Sequence scaleSequence = DOTween.Sequence();
		scaleSequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(() => {TurnOnSprite(Sprite.idle1);});
		
		Sequence idleSequence = DOTween.Sequence();
		idleSequence
		.Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1f), 1f).SetEase(Ease.InOutQuad))
		.AppendCallback(() => {TurnOnSprite(Sprite.idle2);})
		.Append(enemySprites.transform.DOScale(Vector3.one, 1f).SetEase(Ease.InOutQuad))
		.AppendCallback(() => {TurnOnSprite(Sprite.idle1);})
		.SetLoops(int.MaxValue).SetId(tweenID);
		
		Sequence manualScale = DOTween.Sequence();
		manualScale.Append(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.15f));
		
		// For example, with timeModifier 3 the loop is 24 s, so the X sway takes 6 s to -0.1, 12 s
		// across to 0.1 and 6 s back to 0.
		float loopDuration = 8f * timeModifier;
		Sequence manualMove = DOTween.Sequence();
		manualMove
		.Append(enemySprites.transform.DOLocalMoveX(-0.1f, loopDuration/4f).SetEase(Ease.OutQuad))
		.Append(enemySprites.transform.DOLocalMoveX(0.1f, loopDuration/2f).SetEase(Ease.InOutQuad))
		.Append(enemySprites.transform.DOLocalMoveX(0f, loopDuration/4f).SetEase(Ease.InQuad));
		
		int numBobs = 6;
		// With a 24 s loop, durationPer is 2 s, so the six downward bobs start at 0, 4, 8, 12, 16
		// and 20 s and the upward ones 2 s after each; each bob tween lasts durationPer times
		// timeModifier, here 6 s.
		float durationPer = loopDuration / (float)(numBobs*2);
		for (short i = 0; i < numBobs; i++) {
			manualMove.Insert((float)i * durationPer * 2f, enemySprites.transform.DOLocalMoveY(-0.1f, durationPer * timeModifier).SetEase(Ease.InOutQuad));
			manualMove.Insert((float)i * durationPer * 2f + durationPer, enemySprites.transform.DOLocalMoveY(0f, durationPer * timeModifier).SetEase(Ease.InOutQuad));
		}
		int numSkews = 2;
		// With a 24 s loop, skewDurationPer is 6 s: Z moves to 0.1 at 0 and 12 s and back to 0 at
		// 6 and 18 s.
		float skewDurationPer = loopDuration / (float)(numSkews*2);
		for (short i = 0; i < numSkews; i++) {
			manualMove.Insert((float)i * skewDurationPer * 2f, enemySprites.transform.DOLocalMoveZ(0.1f, skewDurationPer * timeModifier).SetEase(Ease.InOutQuad));
			manualMove.Insert((float)i * skewDurationPer * 2f + skewDurationPer, enemySprites.transform.DOLocalMoveZ(0f, skewDurationPer * timeModifier).SetEase(Ease.InOutQuad));
		}
		manualMove.SetLoops(int.MaxValue).SetId(tweenID);
		Sequence upSeq = DOTween.Sequence();
		upSeq.Append(scaleSequence)
		.Append(idleSequence)
		.Insert(0f, manualScale)
		.Insert(0.15f, manualMove)
		.SetId(tweenID);
		
		currentTween = upSeq;
	}
	
	public override void AnimateBoogered() {
		currentTween.Kill(true);
		// Scale is reset at once rather than tweened, so the squash below always starts from 1.
		enemySprites.transform.localScale = Vector3.one;
		TurnOnSprite(Sprite.boogered);
		Sequence initScaleSequence = DOTween.Sequence();
		// A 0.1 s squash to (0.5, 1, 2) and a 0.3 s return play once before the 0.8 s wobble loop.
		initScaleSequence.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 1f, 2f), 0.1f))
		.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
		
		Sequence scaleSequence = DOTween.Sequence();
		scaleSequence.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f).SetEase(Ease.InOutQuad))
		.Append(enemySprites.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InOutQuad))
		.SetLoops(int.MaxValue).SetId(tweenID);
		
		Sequence manualScale = DOTween.Sequence();
		manualScale.Append(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.15f));
		
		Sequence manualMove = DOTween.Sequence();
		manualMove
		.Insert(0f, enemySprites.transform.DOLocalMoveY(-0.1f, 0.2f).SetEase(Ease.InOutQuad))
		.Insert(0.2f, enemySprites.transform.DOLocalMoveY(0f, 0.2f).SetEase(Ease.InOutQuad))
			.SetLoops(int.MaxValue).SetId(tweenID);
		
		Sequence upSeq = DOTween.Sequence();
		upSeq.Append(initScaleSequence)
		.Append(scaleSequence)
		.Insert(0f, manualScale)
		.Insert(0.15f, manualMove)
		.SetId(tweenID);
		
		currentTween = upSeq;
	}
	
	public override void AnimateHurt() {
		currentTween.Kill(true);
		enemySprites.transform.localScale = Vector3.one;
		Sequence scaleSequence = DOTween.Sequence();
		scaleSequence
		.AppendCallback(() => {TurnOnSprite(Sprite.hurt);})
		.Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f).SetEase(Ease.OutQuad))
		.Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
		.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f))
		.Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd))
		.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)) // Properly reset scale to normal after the tween finishes to avoid being off by a fraction when animations are restarted.
		.SetId(tweenID)
		.OnComplete(() => {DoneHurting();});
		currentTween = scaleSequence;
	}
	
	public override void AnimatePrime() {
		// The random factor staggers the prime pulse speed between enemies.
		float timeModifier = UnityEngine.Random.Range(0.75f, 1.1f);
		currentTween.Kill(true);
		Sequence primeToBlip = DOTween.Sequence();
		primeToBlip.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f * timeModifier));
		primeToBlip.Join(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.15f * timeModifier));
		primeToBlip.AppendCallback(() => {TurnOnSprite(Sprite.prime);});
		
		Sequence scaleUpDown = DOTween.Sequence();
		scaleUpDown
		.AppendCallback(() => {TurnOnSprite(Sprite.prime);}) // This is here to make sure the hurt image doesn't play immediately after the prime.
		.Append(enemySprites.transform.DOScale(new Vector3(1.15f, 0.87f, 1f), 0.3f * timeModifier).SetEase(Ease.InOutQuad))
		.AppendCallback(() => {TurnOnSprite(Sprite.cringe);})
		.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f * timeModifier).SetEase(Ease.InOutQuad))
		.SetLoops(int.MaxValue);
			
		Sequence upSeq = DOTween.Sequence();
		upSeq.Append(primeToBlip).Append(scaleUpDown).SetId(tweenID);
		
		currentTween = upSeq;
	}
	
	public override void AnimateAttack() {
		currentTween.Kill(true);
		Vector3 startPosition;
		Sequence lungeForward = DOTween.Sequence();
		lungeForward
		.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), AttackAnimTime(0.3f)))
		.AppendCallback(() => {TurnOnSprite(Sprite.idle1);})
		.AppendInterval(AttackAnimTime(0.15f))
		.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)));
		
		// World position is captured before any movement, so the return leg can target the
		// original Z.
		startPosition = enemySprites.transform.position;
		Sequence attackSeq = DOTween.Sequence();
		
		// The shit piece in this enemy's column decides whether the lunge reaches the player or
		// stops at that piece.
		if (!app.view.shitView.availableShit[battlefield_position.x].shielding) {
			attackSeq
			.AppendInterval(AttackAnimTime(0.375f))
			.Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
			.Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
			.Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
			.AppendCallback(()=>{base.AnimateAttack();});
			// The notification is sent while the sequence is being built, not when the lunge
			// lands.
			app.Notify("enemy.attack", this);
		}
		else {
			attackSeq
			.AppendInterval(AttackAnimTime(0.375f))
			.Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f))
				.SetEase(Ease.Linear))
			.Join(enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
			.Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
			.AppendCallback(()=>{base.AnimateAttack();});
			// A blocked attack lunges to the shield's Z with a higher hop to Y 1 and lands at Y 0.
			app.Notify("enemy.attack.blocked", this);
		}
		attackSeq
		.Append(enemySprites.transform.DOMoveZ(startPosition.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
		.Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
		.Insert(attackSeq.Duration()-AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
		.AppendInterval(AttackAnimTime(0.5f))
		.AppendCallback(()=>{app.controller.eventsController.EndEvent();})
		.AppendCallback(()=>{AnimateIdle();});
		
		currentTween = attackSeq;
	}
	
	
	public bool AttackTwice() {
		turnsMade++;
		primed = true;
		// The loaded Prime object is parented to this enemy and kept in primeObject.
		var primeObj = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prime"), parent: this.transform);
		primeObj.transform.position = new Vector3(this.transform.position.x-0.35f, 1.3f, this.transform.position.z-0.2f);
		primeObj.transform.rotation = Quaternion.Euler(new Vector3(-90f, 0f, 180f));
		primeObject = primeObj;
		AnimatePrime();
		
		Sequence attackSeq = DOTween.Sequence();
		// Both callbacks share the same time and run in insertion order, so the enemy is unprimed
		// before Attack runs.
		attackSeq
		.InsertCallback(AttackAnimTime(1f), ()=>{Unprime(true);})
		.InsertCallback(AttackAnimTime(1f), ()=>{Attack();});
		print("attacking twice!");
		return true;
	}
}
