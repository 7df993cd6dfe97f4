using UnityEngine;
using DG.Tweening;

public class TadoEnemy : Enemy {

	/// <summary>
	/// Picks which child object TurnOnSprite shows. The two idle values share the idle body and
	/// differ only in which legs object is active.
	/// </summary>
	public enum Sprite {
		idle1,
		idle2,
		boogered,
		hurt,
		prime,
		attack1,
		attack2
	}

	/// <summary>
	/// These are child visuals that TurnOnSprite switches on and off. The animations rotate
	/// idleHead and boogerHead on their own, and the two idle leg objects take turns during the
	/// idle loop.
	/// </summary>
	public GameObject idle, booger, hurt, prime, attack1, attack2, idleHead, idleLegs1, idleLegs2, boogerHead;
		
	public TadoEnemy() {
	}
	
	/// <summary>
	/// The three reactions are added in this order. The first needs the same causes as the second
	/// plus Primed and leads to Attack. The second leads to Prime and produces Primed. The third
	/// only needs CanMove.
	/// </summary>
	public override void Init() {
		
		base.Init();
		turns = 1;
		
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
		
	}
	
	public override void AnimateIdle() {

		// Scales every duration in the looping part. For example, 2.0 turns the 0.25s swing into
		// 0.5s and the 0.633s head turn into 1.266s.
		float timeMultiplier = Random.Range(1.75f, 2.25f);

		// Killing with completion applies the old tween's end values before the new one starts.
		// The head rotation is then reset so the loop starts from upright.
		AnimTween.Kill(true);
		idleHead.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		// Runs once: settles the whole sprite back to unit scale over 0.15s, then shows the second
		// leg pose.
		Sequence s1 = DOTween.Sequence();
		s1.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).Join(idle.transform.DOLocalRotate(new Vector3(0, 0, -11.1f), 0.15f).SetEase(Ease.InQuad)).Join(idle.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad)).AppendCallback(delegate() { 
			TurnOnSprite(Sprite.idle2, true); 
		});
		
		Sequence s2 = DOTween.Sequence();
		// Sways the body one way while the head counter-rotates. It swaps to the first leg pose
		// and then turns the head the other way.
		s2.Append(idle.transform.DOLocalRotate(new Vector3(0,0,11.1f), 0.25f*timeMultiplier).SetEase(Ease.InQuad)).Join(idleHead.transform.DOLocalRotate(new Vector3(0,0,-23.3f), 0.25f*timeMultiplier).SetEase(Ease.OutQuad)).Join(idle.transform.DOScale(new Vector3(1.11f, 0.9f, 1f), 0.25f*timeMultiplier).SetEase(Ease.InOutQuad)).AppendCallback(delegate() { 
			TurnOnSprite(Sprite.idle1, true); 
		}).Join(idleHead.transform.DOLocalRotate(new Vector3(0,0,23.3f), 0.633f*timeMultiplier).SetEase(Ease.InOutQuad)).Join(idle.transform.DOScale(Vector3.one, 0.3165f*timeMultiplier).SetEase(Ease.InOutQuad));
		// The inserts overlap the joined tweens to swing the body back and squash again (at m=2
		// they start at 1.266s and 1.133s). The sequence then swaps legs and returns the head to
		// 0. SetLoops(int.MaxValue) keeps it repeating.
		s2.Insert(0.633f*timeMultiplier, idle.transform.DOLocalRotate(new Vector3(0,0,-11.1f), 0.25f*timeMultiplier).SetEase(Ease.InQuad)).Insert(0.5665f*timeMultiplier, idle.transform.DOScale(new Vector3(1.11f, 0.9f, 1f), 0.3165f*timeMultiplier).SetEase(Ease.InOutQuad)).AppendCallback(delegate() { 
			TurnOnSprite(Sprite.idle2, true); 
		}).Append(idleHead.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.25f*timeMultiplier).SetEase(Ease.InQuad)).Join(idle.transform.DOScale(Vector3.one, 0.25f*timeMultiplier).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue).SetId(tweenID);
		
		// s1 plays once, then s2 loops.
		AnimTween = DOTween.Sequence().Append(s1).Append(s2).SetId(tweenID);
		
	}

	public override void AnimateBoogered() {
		
		AnimTween.Kill(true);
		TurnOnSprite(Sprite.boogered, true);
		// The head starts at -7.3, the angle booger3 returns to each cycle, so the first loop
		// starts without a jump.
		boogerHead.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -7.3f));
		
		Sequence booger1 = DOTween.Sequence();
		// One-shot squash: 0.1s out, then 0.3s back to unit scale.
		booger1.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 1f, 2f), 0.2f*0.5f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.2f*1.5f));
		Sequence booger2 = DOTween.Sequence();
		booger2.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 1f, 0.9f), 0.2f*2.5f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.2f*1.5f)).SetLoops(int.MaxValue);
		Sequence booger3 = DOTween.Sequence();
		booger3.Append(boogerHead.transform.DOLocalRotate(new Vector3(0,0,5.3f), 0.2f*2.665f).SetEase(Ease.InOutQuad)).Append(boogerHead.transform.DOLocalRotate(new Vector3(0,0,-7.3f), 0.2f*2.355f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);
		
		// Join aligns booger3 with the start of booger2, so the body pulse and head sway both loop
		// after booger1 finishes.
		AnimTween = DOTween.Sequence().Append(booger1).Append(booger2).Join(booger3).SetId(tweenID);
	}

	public override void AnimateHurt() {
		
		AnimTween.Kill(true);
		
		// The two additive X rotations of -32 and +32 cancel out, so the hurt object ends at its
		// starting angle. The total run is 0.1 + 0.1 + 0.3 = 0.5s before DoneHurting.
		AnimTween = DOTween.Sequence().AppendCallback(delegate() { 
			TurnOnSprite(Sprite.hurt, true); 
		}).Append(hurt.transform.DOScale(new Vector3(0.8f, 1, 1.25f), 0.5f*0.2f).SetEase(Ease.OutQuad)).Join(hurt.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.5f*0.2f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)).Append(hurt.transform.DOScale(new Vector3(1.75f, 1, 0.5714f), 0.5f*0.2f)).Join(hurt.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.5f*0.2f, RotateMode.LocalAxisAdd)).Append(hurt.transform.DOScale(Vector3.one, 0.5f*0.6f)).SetId(tweenID).OnComplete(delegate() {
			DoneHurting();
		});	
		
	}

	public override void AnimatePrime() {
		
		AnimTween.Kill(true);
		
		// Settles the scale over 0.15s before the prime sprite appears. The pulse then repeats
		// every 0.35s.
		Sequence primer1 = DOTween.Sequence();
		primer1.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(delegate() { 
			TurnOnSprite(Sprite.prime, true); 
		});
		Sequence primer2 = DOTween.Sequence();
		primer2.Append(prime.transform.DOScale(new Vector3(1.1f, 1, 0.909f), 0.2f)).Append(prime.transform.DOScale(Vector3.one, 0.15f)).SetLoops(int.MaxValue).SetId(tweenID);
		
		AnimTween = DOTween.Sequence().Append(primer1).Append(primer2).SetId(tweenID);
		
	}

	public override void AnimateAttack() {
		// Attacks always use the melee animation.
		AnimateMelee();
	}

	public override void AnimateMelee() {
		
		AnimTween.Kill(true);
		
		TurnOnSprite(Sprite.attack1, true);
		// Resets the scale so a wind-up interrupted earlier does not start from a stretched size.
		attack1.transform.localScale = Vector3.one;
		Sequence attack = DOTween.Sequence();
		attack.Append(attack1.transform.DOScale(new Vector3(1.25f, 1, 0.8f), AttackAnimTime(0.3f))).AppendInterval(AttackAnimTime(0.15f)).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).AppendCallback(delegate() { 
			TurnOnSprite(Sprite.attack2, true); 
		}).AppendCallback(delegate() { 
			app.view.soundsView.TadoAttack();
		});
		
		// Captured before any movement, so the return leg goes back to this depth.
		Vector3 originalPos = enemySprites.transform.position;
		Sequence sequence = DOTween.Sequence();
		// If the item in this enemy's column is shielding, the enemy lunges to 0.4 past that item
		// with a higher hop. Otherwise it lunges toward the player's hurt object. In both cases
		// base.AnimateAttack runs at the point of impact.
		if (app.view.shitView.availableShit[battlefield_position.x].shielding) {
			sequence.Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).Join(enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad)).AppendCallback(delegate() { 
				base.AnimateAttack();
			});	
		} else {
			sequence.Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad)).AppendCallback(delegate() { 
				base.AnimateAttack();
			});	
		}
		// Duration() is read after the return move is appended, so the descent starts
		// AttackAnimTime(0.1f) before the end and lands with it. The event is ended before idle
		// resumes.
		sequence.Append(enemySprites.transform.DOMoveZ(originalPos.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(sequence.Duration() - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad)).AppendCallback(delegate() {
			app.controller.eventsController.EndEvent();
		}).AppendCallback(delegate() {
			AnimateIdle();	
		});
		
		// The wind-up plays first, then the lunge and return.
		AnimTween = DOTween.Sequence().Append(attack).Append(sequence).SetId(tweenID);
		
	}

	public override void OnDeath() {
		// Base death handling runs before the spawn check.
		base.OnDeath();
		OnTadoDeath();
	}

	public virtual void OnTadoDeath() { // 33% to spawn a hopper
		// A spawn also needs the ground slot at this cell to be unowned, looked up through the
		// position index table.
		if (Random.Range(0f, 1f) < 0.3333f && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y]].owner_ground == null) {
			Spawn("Hopper", position.x, position.y, false);
		}
	}

	public virtual void TurnOnSprite(Sprite _sprite, bool _inherent_scale) {

		// While boogerCounter is above zero, only the booger object stays visible, whatever sprite
		// is requested. The leg objects change only for the idle values and otherwise keep their
		// last state.
		idle.SetActive((_sprite == Sprite.idle1 || _sprite == Sprite.idle2) && boogerCounter == 0);
		if (_sprite == Sprite.idle1 && boogerCounter == 0) {
			idleLegs1.SetActive(true);
			idleLegs2.SetActive(false);
		} else if (_sprite == Sprite.idle2 && boogerCounter == 0) {
			idleLegs1.SetActive(false);
			idleLegs2.SetActive(true);
		}
		booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
		hurt.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
		prime.SetActive(_sprite == Sprite.prime && boogerCounter == 0);
		attack1.SetActive(_sprite == Sprite.attack1 && boogerCounter == 0);
		attack2.SetActive(_sprite == Sprite.attack2 && boogerCounter == 0);
	}

	public override bool CanMove() {
		// Any movement type except Stay allows moving.
		if (movementType != MovementType.Stay) {
			return true;
		} else {
			return false;
		}
	}
}
