/*
 * Sets up one enemy's reactions and drives its sprite animations with DOTween. Each Animate method
 * first kills the running AnimTween, completing it, and picks the head and legs through
 * TurnOnSprite. It then builds a one-shot intro and, for idle, boogered and prime, an endlessly
 * looping part that is chained after the intro and stored as the new AnimTween. The melee attack
 * also moves the body to its target and back, ends the current event and returns to idle. Every
 * squash pairs scales whose x times y stays near 1 (0.8 × 1.25, 1.11 × 0.9), so the sprite keeps
 * its area while it deforms.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ImposterEnemy : Enemy
{
	/// <summary>
	/// Rotated on its own, apart from enemySprites, so the head can swing against the body.
	/// </summary>
	public GameObject head;

	public Enemy.EnemySprite booger;

	public Enemy.EnemySprite idleHead;

	public Enemy.EnemySprite hurtHead;

	public Enemy.EnemySprite attack1Head;

	public Enemy.EnemySprite attack2Head;

	public Enemy.EnemySprite primeHead;

	/// <summary>
	/// Two leg poses; TurnOnSprite shows one at a time, and only idle2 selects the second.
	/// </summary>
	public GameObject idleLegs1;

	public GameObject idleLegs2;

	public override void Init()
	{
		base.Init();
		this.turns = 1;
		this.enemyName = EnemyName.Imposter;
		// Reactions go from the most to the least demanding condition: attacking needs attack
		// ability, the front row and a prime; priming needs only the first two; moving forward
		// needs only the ability to move.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, new EnemyReaction.Effect(this.Attack), EnemyReaction.ReactionCause.Attacking));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, new EnemyReaction.Effect(this.Prime), EnemyReaction.ReactionCause.Primed));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, new EnemyReaction.Effect(this.MoveToFront), EnemyReaction.ReactionCause.Moving));
	}

	public override void AnimateIdle()
	{
		// Random tempo factor; every looped duration is multiplied by it, so enemies sway out of
		// step. At 2.0 one loop lasts 1.133 × 2 = 2.266 s.
		float single = UnityEngine.Random.Range(1.75f, 2.25f);
		// Passing true completes the previous animation before killing it, so its end state is
		// applied before the resets below.
		TweenExtensions.Kill(this.AnimTween, true);
		this.enemySprites.transform.localPosition = Vector3.zero;
		this.head.transform.localRotation = Quaternion.Euler(Vector3.zero);
		this.TurnOnSprite(ImposterEnemy.Sprite.idle2, true);
		Sequence sequence = DOTween.Sequence();
		// Intro of 0.15 s: restores scale, tilts the body to -11.1°, which is the pose the loop
		// starts from, and levels the head.
		TweenSettingsExtensions.Join(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.15f)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new Vector3(0f, 0f, -11.1f), 0.15f, RotateMode.Fast), Ease.InQuad)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, new Vector3(0f, 0f, 0f), 0.15f, RotateMode.Fast), Ease.InQuad));
		Sequence sequence1 = DOTween.Sequence();
		// Loop, in units of single: the body swings from -11.1° to 11.1° over 0.25 while the head
		// tilts to -23.3° and the body squashes. The joins after the callback start at 0.25, where
		// the legs switch to idle1 and the head swings to 23.3° over 0.633. The inserts at 0.633
		// (body back to -11.1°) and 0.5665 (second squash) both end at 0.883, as the head swing
		// does, and idle2 returns there. The final 0.25 levels the head and restores scale, giving
		// a 1.133 cycle.
		TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.SetLoops<Sequence>(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.Insert(TweenSettingsExtensions.Insert(TweenSettingsExtensions.Join(TweenSettingsExtensions.Join(TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.Join(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(sequence1, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new Vector3(0f, 0f, 11.1f), 0.25f * single, RotateMode.Fast), Ease.InQuad)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, new Vector3(0f, 0f, -23.3f), 0.25f * single, RotateMode.Fast), Ease.OutQuad)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(1.11f, 0.9f, 1f), 0.25f * single), Ease.InOutQuad)), () => {
			TurnOnSprite(Sprite.idle1, true);
			return;
		}), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, new Vector3(0f, 0f, 23.3f), 0.633f * single, RotateMode.Fast), Ease.InOutQuad)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.3165f * single), Ease.InOutQuad)), 0.633f * single, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new Vector3(0f, 0f, -11.1f), 0.25f * single, RotateMode.Fast), Ease.InQuad)), 0.5665f * single, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(1.11f, 0.9f, 1f), 0.3165f * single), Ease.InOutQuad)), () => {
			this.TurnOnSprite(Sprite.idle2, true);
			return;
		}), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, new Vector3(0f, 0f, 0f), 0.25f * single, RotateMode.Fast), Ease.InQuad)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.25f * single), Ease.InOutQuad)), int.MaxValue), this.tweenID);
		Sequence sequence2 = DOTween.Sequence();
		// The intro plays once and is then followed by the loop; the whole chain carries tweenID
		// so it can be found by that id.
		TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence2, sequence), sequence1), this.tweenID);
		this.AnimTween = sequence2;
	}

	public override void AnimateBoogered()
	{
		TweenExtensions.Kill(this.AnimTween, true);
		this.TurnOnSprite(ImposterEnemy.Sprite.boogered, true);
		Sequence sequence = DOTween.Sequence();
		// Intro: within 0.1 s it stretches the sprite to 0.5 × 2, levels the body and tips the
		// head to -7.3°, then eases back to normal scale over 0.3 s, 0.4 s in all.
		TweenSettingsExtensions.Append(TweenSettingsExtensions.Join(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(0.5f, 2f, 1f), 0.1f)), ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, Vector3.zero, 0.1f, RotateMode.Fast)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, new Vector3(0f, 0f, -7.3f), 0.1f, RotateMode.Fast), Ease.InOutQuad)), ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.3f));
		Sequence sequence1 = DOTween.Sequence();
		// Breathing loop with a 0.8 s cycle.
		TweenSettingsExtensions.SetLoops<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence1, ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(1.111f, 0.9f, 1f), 0.5f)), ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.3f)), int.MaxValue);
		Sequence sequence2 = DOTween.Sequence();
		// Head rock loop of 0.533 + 0.471 = 1.004 s. Its period differs from the breathing loop's,
		// so the two drift out of phase over time.
		TweenSettingsExtensions.SetLoops<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence2, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, new Vector3(0f, 0f, 5.3f), 0.533f, RotateMode.Fast), Ease.InOutQuad)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, new Vector3(0f, 0f, -7.3f), 0.471f, RotateMode.Fast), Ease.InOutQuad)), int.MaxValue);
		Sequence sequence3 = DOTween.Sequence();
		// Join starts the head rock together with the breathing loop, right after the 0.4 s intro.
		TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence3, sequence), sequence1), sequence2), this.tweenID);
		this.AnimTween = sequence3;
	}

	public override void AnimateHurt()
	{
		TweenExtensions.Kill(this.AnimTween, true);
		// The two X turns below use LocalAxisAdd, so -32° then +32° return to whatever rotation
		// they started from; zeroing first makes that end pose level.
		this.head.transform.localRotation = Quaternion.Euler(Vector3.zero);
		this.enemySprites.transform.localRotation = Quaternion.Euler(Vector3.zero);
		Sequence sequence = DOTween.Sequence();
		// Runs 0.5 s: it stretches to 0.8 × 1.25 while tipping back, squashes to 1.75 × 0.5714
		// while tipping forward, then takes 0.3 s to reach normal scale. DoneHurting runs when the
		// sequence completes.
		TweenSettingsExtensions.OnComplete<Sequence>(TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(TweenSettingsExtensions.AppendCallback(sequence, () => {
			TurnOnSprite(Sprite.hurt, true);
			return;
		}), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(0.8f, 1.25f, 1f), 0.1f), Ease.OutQuad)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd), Ease.OutQuad)), ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(1.75f, 0.5714f, 1f), 0.1f)), ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)), ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.3f)), this.tweenID), () => {
			this.DoneHurting();
			return;
		});
		this.AnimTween = sequence;
	}

	public override void AnimatePrime()
	{
		float single = UnityEngine.Random.Range(1.85f, 2.25f);
		TweenExtensions.Kill(this.AnimTween, true);
		this.TurnOnSprite(ImposterEnemy.Sprite.prime, true);
		Sequence sequence = DOTween.Sequence();
		TweenSettingsExtensions.Append(TweenSettingsExtensions.Join(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(0.5f, 2f, 1f), 0.1f)), ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, Vector3.zero, 0.1f, RotateMode.Fast)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOLocalRotate(this.head.transform, Vector3.zero, 0.1f, RotateMode.Fast), Ease.InOutQuad)), ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.3f));
		Sequence sequence1 = DOTween.Sequence();
		// The loop alternates heads: prime during a 0.2 × single squash and attack1 during a 0.15
		// × single recovery. At single = 2 one cycle takes 0.7 s.
		TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.SetLoops<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.Append(TweenSettingsExtensions.AppendCallback(sequence1, () => {
			TurnOnSprite(Sprite.prime, true);
			return;
		}), ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(1.1f, 0.909f, 1f), 0.2f * single)), () => {
			TurnOnSprite(Sprite.attack1, true);
			return;
		}), ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, 0.15f * single)), int.MaxValue), this.tweenID);
		Sequence sequence2 = DOTween.Sequence();
		TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence2, sequence), sequence1), this.tweenID);
		this.AnimTween = sequence2;
	}

	public override void AnimateAttack()
	{
		this.AnimateMelee();
	}

	public override void AnimateMelee()
	{
		TweenExtensions.Kill(this.AnimTween, true);
		this.TurnOnSprite(ImposterEnemy.Sprite.prime, true);
		Sequence sequence = DOTween.Sequence();
		// Wind-up: squash to 1.25 × 0.8, hold, recover, then show attack2 and play the attack
		// sound. Every duration in the attack passes through AttackAnimTime.
		TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.Append(TweenSettingsExtensions.AppendInterval(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOScale(this.enemySprites.transform, new Vector3(1.25f, 0.8f, 1f), this.AttackAnimTime(0.3f))), this.AttackAnimTime(0.15f)), ShortcutExtensions.DOScale(this.enemySprites.transform, Vector3.one, this.AttackAnimTime(0.15f))), () => {
			this.TurnOnSprite(Sprite.attack2, true);
			return;
		}), () => {
			app.view.soundsView.TadoAttack();
			return;
		});
		// World position taken before any move, so that the return leg can restore the body's Z.
		Vector3 vector3 = this.enemySprites.transform.position;
		Sequence sequence1 = DOTween.Sequence();
		// The availableShit entry in this enemy's column decides the target: when it is shielding,
		// the lunge stops at that entry instead of at the bumboHurt view.
		if (!app.view.shitView.availableShit[this.battlefield_position.x].shielding)
		{
			// Unshielded lunge: move to bumboHurt Z + 0.4 while hopping to world Y 0.5 and
			// dropping to 0.1; then the base attack animation and AttackResult run.
			TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.Insert(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(sequence1, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveZ(this.enemySprites.transform, this.app.view.bumboHurt.transform.position.z + 0.4f, this.AttackAnimTime(0.2f), false), Ease.Linear)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveY(this.enemySprites.transform, 0.5f, this.AttackAnimTime(0.1f), false), Ease.OutQuad)), this.AttackAnimTime(0.175f), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveY(this.enemySprites.transform, 0.1f, this.AttackAnimTime(0.1f), false), Ease.InQuad)), () => {
				base.AnimateAttack();
				return;
			}), () => {
				this.AttackResult();
				return;
			});
		}
		else
		{
			// Shielded lunge: hops higher, to Y 1 and back down to 0, and runs only the base
			// attack animation, without AttackResult.
			TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.Insert(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(sequence1, TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveZ(this.enemySprites.transform, this.app.view.shitView.availableShit[this.battlefield_position.x].transform.position.z + 0.4f, this.AttackAnimTime(0.2f), false), Ease.Linear)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveY(this.enemySprites.transform, 1f, this.AttackAnimTime(0.1f), false), Ease.OutQuad)), this.AttackAnimTime(0.175f), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveY(this.enemySprites.transform, 0f, this.AttackAnimTime(0.1f), false), Ease.InQuad)), () => {
				base.AnimateAttack();
				return;
			});
		}
		// Return leg: the Y drop is inserted at the sequence duration minus AttackAnimTime(0.1).
		// That duration is read after the Z return has been joined, so the drop lands exactly as
		// the Z move ends. The current event then ends before idle restarts.
		TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.AppendCallback(TweenSettingsExtensions.Insert(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(TweenSettingsExtensions.AppendCallback(sequence1, () => {
			this.TurnOnSprite(Sprite.attack1, true);
			return;
		}), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveZ(this.enemySprites.transform, vector3.z, this.AttackAnimTime(0.2f), false), Ease.Linear)), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveY(this.enemySprites.transform, 0.5f, this.AttackAnimTime(0.1f), false), Ease.OutQuad)), sequence1.Duration(true) - this.AttackAnimTime(0.1f), TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMoveY(this.enemySprites.transform, 0f, this.AttackAnimTime(0.1f), false), Ease.InQuad)), () => {
			app.controller.eventsController.EndEvent();
			return;
		}), () => {
			this.AnimateIdle();
			return;
		});
		Sequence sequence2 = DOTween.Sequence();
		// The wind-up is followed by the lunge and return; the chain becomes the new AnimTween
		// under tweenID.
		TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence2, sequence), sequence1), this.tweenID);
		this.AnimTween = sequence2;
	}

	/// <summary>
	/// Hook run only after an unshielded melee lunge; it is empty here and may be overridden by
	/// subclasses.
	/// </summary>
	public virtual void AttackResult()
	{
	}

    /// <summary>
    /// The idle head shows for idle1, idle2 and boogered, and each other head shows only for its
    /// own value. idle2 selects the second leg pose and the other listed values select the first,
    /// while attack2, spell1 and spell2 leave the legs as they were.
    /// </summary>
    public virtual void TurnOnSprite(Sprite _sprite, bool _inherent_scale)
    {
        bool flag = true;
        if (_sprite == ImposterEnemy.Sprite.idle1 || _sprite == ImposterEnemy.Sprite.idle2 || _sprite == ImposterEnemy.Sprite.boogered)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        this.idleHead.spriteObject.SetActive(flag);
        if (_sprite == ImposterEnemy.Sprite.idle1 || _sprite == ImposterEnemy.Sprite.boogered || _sprite == ImposterEnemy.Sprite.hurt || _sprite == ImposterEnemy.Sprite.prime || _sprite == ImposterEnemy.Sprite.attack1)
        {
            this.idleLegs1.SetActive(true);
            this.idleLegs2.SetActive(false);
        }
        else if (_sprite == ImposterEnemy.Sprite.idle2)
        {
            this.idleLegs1.SetActive(false);
            this.idleLegs2.SetActive(true);
        }
        this.booger.spriteObject.SetActive(_sprite == ImposterEnemy.Sprite.boogered);
        this.hurtHead.spriteObject.SetActive(_sprite == ImposterEnemy.Sprite.hurt);
        this.primeHead.spriteObject.SetActive(_sprite == ImposterEnemy.Sprite.prime);
        this.attack1Head.spriteObject.SetActive(_sprite == ImposterEnemy.Sprite.attack1);
        this.attack2Head.spriteObject.SetActive(_sprite == ImposterEnemy.Sprite.attack2);
    }

	public enum Sprite
	{
		idle1,
		idle2,
		boogered,
		hurt,
		prime,
		attack1,
		attack2,
		spell1,
		spell2,
		/// <summary>
		/// An alias of idle1, so both share value 0.
		/// </summary>
		idle = idle1
	}
}
