/*
 * Drives a ghost boss that curses the player, lunges at them from the row where position.y is 2,
 * and screams once both of those have happened in the same turn. Init registers four reactions.
 * Each one is gated by a Can* override that reads the per-turn flags hasAttacked and hasCursed,
 * and ResetTurn clears those flags. Every animation method first stops the running tweens through
 * KillAnimations and then stores its new DOTween sequence in the animations list. Many of these
 * sequences end by calling AnimateIdle, so the boss falls back into its idle bob. Hurt turns any
 * positive hit into one damage plus one curse.
 */
using System;
using UnityEngine;
using DG.Tweening;

using System.Collections.Generic;

public class BygoneGhostBoss : Boss
{
	public GameObject ghostObject;
	public List<GameObject> boogerObjects;
	public GameObject ghostHeadIdle1;
	public GameObject ghostHeadIdle2;
	public GameObject ghostHeadCringe;
	public GameObject ghostHeadAttack1;
	public GameObject ghostHeadAttack2;
	public GameObject ghostHeadScream;
	public GameObject ghostHeadHurt;
	public GameObject ghostTail;

	/// <summary>
	/// Holds the sequences that are playing now, so KillAnimations can stop them before a new one
	/// starts. It stays null until the first KillAnimations call.
	/// </summary>
	private List<Sequence> animations;

	/// <summary>
	/// Set by AnimateAttack, not by the Attack reaction. CanAttack reads it to refuse a second
	/// attack, and CanSpell reads it as one half of the scream gate.
	/// </summary>
	private bool hasAttacked;
	/// <summary>
	/// Set as soon as CursePlayer starts, before its animation plays, so CanSpawn turns false at
	/// once.
	/// </summary>
	private bool hasCursed;

	public override void Init()
	{
		// Also creates the animations list on the first call, since the Animate methods add to it
		// without a null check.
		KillAnimations();
		// When initialHealth already holds a value, health is restored to it. Otherwise the
		// current health is recorded; for example, health 6 with initialHealth 0 leaves both at 6.
		if (initialHealth != 0)
			health = initialHealth;
		initialHealth = (int)health;


		turns = 2;

		base.Init();

		hasAttacked = false;
		hasCursed = false;

		// The four reactions are bound to the Can* overrides below. CursePlayer is available until
		// the boss curses, Attack only at row 2, and Scream only after both the attack and the
		// curse.
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpawn, CursePlayer, EnemyReaction.ReactionCause.Spellcasting));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, Scream, EnemyReaction.ReactionCause.Spellcasting));
	}

	public override void ResetTurn()
	{
		// Clearing both flags lets the boss curse and attack again in the next turn.
		hasAttacked = false;
		hasCursed = false;

		base.ResetTurn();
	}

	public virtual void TurnOnSprite(Sprite _sprite)
	{
		// While any boogers remain, every requested sprite is replaced, so the boogered look
		// persists through idle, attack and scream callbacks.
		if (boogerCounter > 0)
		{
			_sprite = Sprite.boogered;
		}
		// Exactly one head is shown for each value except boogered, which shows the hurt head
		// together with the booger objects.
		ghostHeadIdle1.SetActive(_sprite == Sprite.idle);
		ghostHeadIdle2.SetActive(_sprite == Sprite.idle2);
		ghostHeadCringe.SetActive(_sprite == Sprite.cringe);
		ghostHeadAttack1.SetActive(_sprite == Sprite.attack1);
		ghostHeadAttack2.SetActive(_sprite == Sprite.attack2);
		ghostHeadScream.SetActive(_sprite == Sprite.scream);
		ghostHeadHurt.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.boogered);

		for (int i = 0; i < boogerObjects.Count; i++)
		{
			boogerObjects[i].SetActive(_sprite == Sprite.boogered);
		}
	}

	public override bool CanSpell()
	{
		return hasAttacked && hasCursed;
	}

	public override bool CanAttack()
	{
		// Attacks only from the row where y is 2, which is the row MoveToFront aims for.
		return position.y == 2 && !hasAttacked;
	}

	public override bool CanSpawn()
	{
		return !hasCursed;
	}

	public override bool CanMove()
	{
		// Moves only while away from row 2, and only if nothing occupies the air slot of the
		// battlefield cell indexed [1, 2].
		return position.y != 2 && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, 2]].owner_air == null;
	}

	public override void AnimateIdle()
	{
		KillAnimations();
		// Eases back to the rest pose in 0.15s, so the loop starts from a known scale, height and
		// tail angle.
		Sequence trans = DOTween.Sequence();
		trans.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad));
		trans.Join(enemySprites.transform.DOLocalMoveY(0f, 0.15f).SetEase(Ease.InOutQuad));
		trans.Join(ghostTail.transform.DOLocalRotate(Vector3.zero, 0.15f).SetEase(Ease.InOutQuad));
		trans.Join(ghostTail.transform.DOScale(new Vector3(1f, 0.8f, 1f), 0.15f).SetEase(Ease.InOutQuad));

		// One cycle lasts 1.88s: a 1.15s squash and sink with the idle2 head, then a 0.73s return
		// with the idle head.
		Sequence loop = DOTween.Sequence();
		loop.AppendCallback(() => { TurnOnSprite(Sprite.idle2); });
		loop.Append(enemySprites.transform.DOScale(new Vector3(1.1f, 0.91f, 1.1f), 1.15f).SetEase(Ease.InOutQuad));
		loop.Join(enemySprites.transform.DOLocalMoveY(-0.15f, 1.15f).SetEase(Ease.InOutQuad));
		loop.Join(ghostTail.transform.DOLocalRotate(new Vector3(0f, 0f, -20f), 1.15f).SetEase(Ease.InOutQuad));
		loop.Join(ghostTail.transform.DOScale(new Vector3(1f, 1f, 1f), 1.15f).SetEase(Ease.InOutQuad));
		loop.AppendCallback(() => { TurnOnSprite(Sprite.idle); });
		loop.Append(enemySprites.transform.DOScale(Vector3.one, 0.73f).SetEase(Ease.InOutQuad));
		loop.Join(enemySprites.transform.DOLocalMoveY(0f, 0.73f).SetEase(Ease.InOutQuad));
		loop.Join(ghostTail.transform.DOLocalRotate(Vector3.zero, 0.73f).SetEase(Ease.InOutQuad));
		loop.Join(ghostTail.transform.DOScale(new Vector3(1f, 0.8f, 1f), 0.73f).SetEase(Ease.InOutQuad));
		// Int32.MaxValue loops, so the idle bob runs until KillAnimations stops it.
		loop.SetLoops(Int32.MaxValue);

		Sequence wobbleSequence = DOTween.Sequence();
		wobbleSequence.Append(trans);
		wobbleSequence.Append(loop);
		animations.Add(wobbleSequence);
	}

	public override void AnimateHurt()
	{
		KillAnimations();
		// stretch
		Sequence wobbleSequence = DOTween.Sequence();
		wobbleSequence.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.57f, 1.75f), 0.1f).SetEase(Ease.OutQuad));
		wobbleSequence.Join(enemySprites.transform.DOLocalRotate(new Vector3(-30, 0, 0), 0.1f).SetEase(Ease.OutQuad));
		wobbleSequence.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.2f).SetEase(Ease.InOutQuad));
		wobbleSequence.Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.2f).SetEase(Ease.OutQuad));
		// The head goes back to idle mid-wobble. DoneHurting fires after the final 0.25s settle,
		// about 0.55s in total, and OnComplete then starts the idle loop.
		wobbleSequence.AppendCallback(() => { TurnOnSprite(Sprite.idle); });
		wobbleSequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InOutQuad));
		wobbleSequence.AppendCallback(() => { DoneHurting(); });
		wobbleSequence.OnComplete(() => { AnimateIdle(); });

		animations.Add(wobbleSequence);
	}

	public override void AnimateBoogered()
	{
		KillAnimations();
		TurnOnSprite(Sprite.boogered);
		// The gibs spawn half a unit above the boss's origin.
		app.view.gibsView.Gibs(transform.position + new Vector3(0, 0.5f, 0), GibsView.Size.huge, new List<GibsView.Type> { GibsView.Type.Boogers, GibsView.Type.SplurtBoogers });

		Sequence panicSequence = DOTween.Sequence();
		panicSequence.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1), 0.1f));
		panicSequence.Join(enemySprites.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f));
		panicSequence.Join(ghostTail.transform.DOLocalRotate(new Vector3(0, 0, -20), 0.1f).SetEase(Ease.InOutQuad));
		panicSequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)); // return to normal

		Sequence panicLoop = DOTween.Sequence();
		panicLoop.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f));
		panicLoop.Append(enemySprites.transform.DOScale((Vector3.one), 0.3f));
		panicLoop.SetLoops(Int32.MaxValue);

		Sequence panicTweak = DOTween.Sequence();
		panicTweak.Append(panicSequence);
		panicTweak.Append(panicLoop);
		// The tween ID goes only on this outer sequence, so killing by ID stops the panic loop and
		// its lead-in together.
		panicTweak.SetId(tweenID);

		animations.Add(panicTweak);
	}
	public bool Scream()
	{
		KillAnimations();
		// Scream and CursePlayer share the same animation. Only the mid-sequence callback differs:
		// ReduceActionPoints here, AddCurse(1) in CursePlayer.
		turnsMade++;

		Sequence trans = DOTween.Sequence();
		trans.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		trans.Join(enemySprites.transform.DOLocalMoveY(0f, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		trans.Join(ghostTail.transform.DOLocalRotate(Vector3.zero, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		trans.Join(ghostTail.transform.DOScale(new Vector3(1f, 0.8f, 1f), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));

		Sequence attack = DOTween.Sequence();
		attack.AppendCallback(() => { TurnOnSprite(Sprite.cringe); });
		attack.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.67f, 1.5f), AttackAnimTime(0.33f)).SetEase(Ease.InOutQuad));
		attack.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.20f)).SetEase(Ease.InOutQuad));
		// The attack sequence is 0.53 scaled seconds long at this point, so the scream head
		// appears partway through the stretch.
		attack.InsertCallback(AttackAnimTime(0.43f), () => { TurnOnSprite(Sprite.scream); });
		attack.AppendCallback(() => { ReduceActionPoints(); });
		attack.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.10f)).SetEase(Ease.InOutQuad));
		attack.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.10f)).SetEase(Ease.InOutQuad));
		attack.InsertCallback(AttackAnimTime(0.43f), () => { TurnOnSprite(Sprite.cringe); });
		attack.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		attack.AppendCallback(() => { AnimateIdle(); });

		Sequence screamSequence = DOTween.Sequence();
		screamSequence.Append(trans);
		screamSequence.Append(attack);

		animations.Add(screamSequence);

		return true;
	}
	public bool CursePlayer()
	{
		KillAnimations();

		// Set before the tweens are built, so the curse is counted even if the animation is killed
		// before AddCurse runs.
		hasCursed = true;
		turnsMade++;

		Sequence trans = DOTween.Sequence();
		trans.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		trans.Join(enemySprites.transform.DOLocalMoveY(0f, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		trans.Join(ghostTail.transform.DOLocalRotate(Vector3.zero, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		trans.Join(ghostTail.transform.DOScale(new Vector3(1f, 0.8f, 1f), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));

		Sequence attack = DOTween.Sequence();
		attack.AppendCallback(() => { TurnOnSprite(Sprite.cringe); });
		attack.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.67f, 1.5f), AttackAnimTime(0.33f)).SetEase(Ease.InOutQuad));
		attack.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.20f)).SetEase(Ease.InOutQuad));
		attack.InsertCallback(AttackAnimTime(0.43f), () => { TurnOnSprite(Sprite.scream); });
		attack.AppendCallback(() => { AddCurse(1); });
		attack.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.10f)).SetEase(Ease.InOutQuad));
		attack.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.10f)).SetEase(Ease.InOutQuad));
		attack.InsertCallback(AttackAnimTime(0.43f), () => { TurnOnSprite(Sprite.cringe); });
		attack.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		attack.AppendCallback(() => { AnimateIdle(); });

		Sequence screamSequence = DOTween.Sequence();
		screamSequence.Append(trans);
		screamSequence.Append(attack);

		animations.Add(screamSequence);

		return true;
	}

	public override void AnimateAttack()
	{
		hasAttacked = true;

		KillAnimations();

		// Holds the world depth to return to after the lunge toward the player.
		Vector3 posOrig = enemySprites.transform.position;

		Sequence prepSequence = DOTween.Sequence();
		prepSequence.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), AttackAnimTime(0.3f))); // expand stomach
		prepSequence.Join(enemySprites.transform.DOLocalMove(Vector3.zero, AttackAnimTime(0.3f)));
		prepSequence.AppendCallback(() => { TurnOnSprite(Sprite.cringe); });
		prepSequence.AppendInterval(AttackAnimTime(0.15f));
		prepSequence.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))); // return to normal
		// Equals the scaled 0.3 + 0.15 + 0.15 windup. The Insert below uses it to start the
		// ghost's drop just after its 0.1 rise, inside the 0.2 lunge.
		float prepTweakTime = prepSequence.Duration(true);

		prepSequence.AppendCallback(() => { TurnOnSprite(Sprite.attack1); });
		prepSequence.Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear));
		prepSequence.Join(ghostObject.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad));
		prepSequence.Join(ghostTail.transform.DOLocalRotate(new Vector3(0, 0, -90), AttackAnimTime(0.2f)).SetEase(Ease.InOutQuad));
		prepSequence.Insert(AttackAnimTime(0.1f) + prepTweakTime, ghostObject.transform.DOMoveY(0.3f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad));
		prepSequence.AppendCallback(() => { TurnOnSprite(Sprite.attack2); });
		// The base attack fires at the peak of the lunge, after the head has switched to attack2.
		prepSequence.AppendCallback(() => { base.AnimateAttack(); });
		prepSequence.Append(enemySprites.transform.DOMoveZ(posOrig.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear));
		prepSequence.Join(ghostTail.transform.DOLocalRotate(Vector3.zero, AttackAnimTime(0.2f)).SetEase(Ease.InOutQuad));
		prepSequence.Join(ghostObject.transform.DOMoveY(1.125f, AttackAnimTime(0.2f)).SetEase(Ease.OutQuad));
		prepSequence.AppendInterval(AttackAnimTime(0.25f));
		// The battle event ends only after the return trip and a 0.25 pause, and the idle loop
		// starts 0.1 later.
		prepSequence.AppendCallback(() => { app.controller.eventsController.EndEvent(); });
		prepSequence.AppendInterval(AttackAnimTime(0.1f));
		prepSequence.AppendCallback(() => { AnimateIdle(); });

		animations.Add(prepSequence);
	}

	/// <summary>
	/// Kill(false) stops sequences without completing them, so their OnComplete handlers, such as
	/// AnimateHurt's switch to idle, do not fire.
	/// </summary>
	void KillAnimations()
	{
		if (animations == null)
		{
			animations = new List<Sequence>();
			return;
		}

		foreach (Sequence animation in animations)
		{
			animation.Kill(false);
		}

		animations.Clear();
	}

	public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.SuperAttack, StatusEffect _status_effects = null, int _column = -1)
	{
		// takes one damage from any source
		if (damage > 0)
		{
			// Every positive hit adds one curse and deals exactly one damage, whatever its size.
			// Zero or negative damage passes through unchanged and adds no curse.
			AddCurse(1);
			damage = 1;
		}
		base.Hurt(damage, _immunity, _status_effects, _column);

		// initialHealth / 2 is integer division. With initialHealth 5 the threshold is 2, so
		// berserk turns on once, at health 2 or 1, and not on the killing blow.
		if (!berserk && getHealth() > 0 && getHealth() <= initialHealth / 2)
		{
			berserk = true;
			berserkView.TurnOn();
		}
	}

	/// <summary>
	/// Head states for TurnOnSprite. Boogered is also forced whenever boogerCounter is positive.
	/// </summary>
	public enum Sprite
	{
		idle,
		idle2,
		hurt,
		scream,
		cringe,
		boogered,
		attack1,
		attack2
	}
}
