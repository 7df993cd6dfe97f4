/*
 * An enemy that attacks only from row y == 2 and otherwise moves to guard, healing itself whenever
 * it primes, attacks or moves. Each Animate method first kills AnimTween with completion, then
 * builds a DOTween sequence: usually a short return to a neutral pose, then a looping or one-shot
 * motion. The sequence is tagged with tweenID and stored back in AnimTween, so the next animation
 * call stops it. TurnOnSprite picks which head and booger objects are visible, and boogerCounter
 * overrides the requested look. hasSpelled makes CanSpell report false after CastHeal until
 * ResetTurn clears it.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class MeatGolemEnemy : Enemy
{
    /// <summary>
    /// Names the visual states TurnOnSprite can request; boogered and cringe share the cringe head.
    /// </summary>
    public enum Sprite
    {
        idle,
        attack,
        hurt,
        prime,
        cringe,
        boogered,
    }

    /// <summary>
    /// Limb and body transforms rotated by the animations; the head* objects below are alternative
    /// head graphics toggled on and off by TurnOnSprite.
    /// </summary>
    public GameObject body;
    public GameObject head;
    public GameObject headAttack;
    public GameObject headCringe;
    public GameObject headHurt;
    public GameObject headIdle;
    public GameObject headPrime;
    public GameObject armLeft;
    public GameObject armRight;
    public GameObject legLeft;
    public GameObject legRight;
    public GameObject boogerGround;
    public GameObject boogerHead;
    /// <summary>
    /// Template cloned by Heal for each floating heart effect.
    /// </summary>
    public GameObject heart;

    /// <summary>
    /// Set by CastHeal and cleared in Init and ResetTurn, so the heal spell is offered at most once
    /// between resets.
    /// </summary>
    private bool hasSpelled;

    public MeatGolemEnemy()
        : base()
    {
    }

    public override void Init()
    {
        turns = 2;

        base.Init();

        // Cleared after base.Init() so a re-initialised golem can cast again.
        hasSpelled = false;

        //THESE REACTIONS NEED TO GO IN ORDER
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        // Each entry pairs a cause mask with a handler and a second cause; the combined CanAttack
        // | Primed entry added just above sits ahead of this CanAttack-only one.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToGuard, EnemyReaction.ReactionCause.Moving));
    }

    /// <summary>
    /// While boogerCounter is 0, at most one of the four plain heads is shown, the one matching
    /// _sprite. Any positive boogerCounter hides all four and forces the cringe head and both
    /// booger objects on, whatever is requested. Example: TurnOnSprite(idle) with boogerCounter 2
    /// shows headCringe, boogerGround and boogerHead, and headIdle stays off.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite)
    {
        headIdle.SetActive(_sprite == Sprite.idle && boogerCounter == 0);
        headHurt.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
        headPrime.SetActive(_sprite == Sprite.prime && boogerCounter == 0);
        headAttack.SetActive(_sprite == Sprite.attack && boogerCounter == 0);
        headCringe.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);


        boogerGround.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
        boogerHead.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
    }

    /// <summary>
    /// CanAttack and CanMove are exact complements. At y == 2 the golem can attack but not move; at
    /// y == 1 it can move but not attack.
    /// </summary>
    public override bool CanAttack()
    {
        return position.y == 2;
    }

    public override bool CanMove()
    {
        return position.y != 2;
    }

    public override bool CanSpell()
    {
        // Uses != rather than <, so any health value differing from initialHealth counts as
        // damaged.
        return health != initialHealth && !hasSpelled;
    }

    public override void ResetTurn()
    {
        hasSpelled = false;

        base.ResetTurn();
    }

    public bool CastHeal()
    {
        // Set before Heal, so the spell is spent even when Heal does nothing because health is
        // already at initialHealth.
        hasSpelled = true;

        Heal();
        return true;
    }

    public void Heal()
    {
        // At or above initialHealth no heart is spawned and no health is added.
        if (health < initialHealth)
        {
            GameObject new_heart = GameObject.Instantiate(heart);

            // Parented to the golem before the scale is set, so localScale 1 is relative to the
            // golem. The heart is then placed 0.61 above and 0.129 back along z from the golem's
            // position.
            new_heart.transform.parent = gameObject.transform;
            
            new_heart.transform.localScale = Vector3.one;
            new_heart.transform.position = transform.position + new Vector3(0, 0.61f, -0.129f);
            new_heart.transform.rotation = Quaternion.Euler(new Vector3(-90, -180, 0));
            new_heart.SetActive(true);

            // Health is added by the sequence's first callback rather than directly in Heal. The
            // heart then rises 0.5 over 0.325s, collapses its y scale to 0 over 0.15s and is
            // destroyed. The sequence has no tweenID and is not stored in AnimTween, so the
            // AnimTween.Kill calls elsewhere in this class do not stop it.
            Sequence red_sequence = DOTween.Sequence();
            red_sequence.AppendCallback(() => { AddHealth(1); });
            red_sequence.Append(new_heart.transform.DOMoveY(new_heart.transform.position.y + 0.5f, 0.325f).SetEase(Ease.OutQuad));
            red_sequence.Append(new_heart.transform.DOScale(new Vector3(1.5f, 0, 1), 0.15f).SetEase(Ease.InOutQuad));
            red_sequence.AppendCallback(() => { GameObject.Destroy(new_heart); });
        }
    }

    public override void AnimateIdle()
    {
        // Duration of each half of the breathing cycle, randomised from 1.25 to 1.5 seconds.
        float moveTime = UnityEngine.Random.Range(1.25f, 1.5f);

        // Kill(true) completes the running tween first, so its end values and callbacks land
        // before the new sequence takes over.
        AnimTween.Kill(true);

        // Returns every animated part to its neutral pose over 0.15s, then shows the idle head.
        Sequence idle_restore_sequence = DOTween.Sequence();
        idle_restore_sequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f));
        idle_restore_sequence.Join(head.transform.DOLocalRotate(new Vector3(0, 0, -2.786f), 0.15f).SetEase(Ease.InOutQuad));
        idle_restore_sequence.Join(body.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        idle_restore_sequence.Join(legLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        idle_restore_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        idle_restore_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        idle_restore_sequence.AppendCallback(() => { TurnOnSprite(Sprite.idle); });

        Sequence idle_sequence = DOTween.Sequence();
        // One breath squashes to 1.1 by 0.91 while twisting the head, body, left leg and both
        // arms, then eases back over the same moveTime. SetLoops(int.MaxValue) repeats it until
        // killed.
        idle_sequence.Append(enemySprites.transform.DOScale(new Vector3(1.1f, 0.91f, 1), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(head.transform.DOLocalRotate(new Vector3(0, 18, -2.786f), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(body.transform.DOLocalRotate(new Vector3(0, 0, 12), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(legLeft.transform.DOLocalRotate(new Vector3(0, 0, 18), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, 18, 0), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, 38, 0), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Append(enemySprites.transform.DOScale(Vector3.one, moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(head.transform.DOLocalRotate(new Vector3(0, 0, -2.786f), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(body.transform.DOLocalRotate(new Vector3(0, 0, 0), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(legLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, 0, 0), moveTime).SetEase(Ease.InOutQuad));
        idle_sequence.SetLoops(int.MaxValue);

        // The wrapper plays the restore once, then the endless loop. It holds tweenID and is
        // stored in AnimTween so the next animation call can kill it.
        Sequence tween_sequence = DOTween.Sequence();
        tween_sequence.Append(idle_restore_sequence);
        tween_sequence.Append(idle_sequence);
        tween_sequence.SetId(tweenID);
        AnimTween = tween_sequence;
    }

    public override void AnimatePrime()
    {
        // Every prime also heals by one if the golem is damaged.
        Heal();

        // A shorter random half-cycle of 0.35 to 0.55s gives a quicker pulse than idle.
        float moveTime = UnityEngine.Random.Range(0.35f, 0.55f);

        AnimTween.Kill(true);

        Sequence prime_reset_sequence = DOTween.Sequence();
        prime_reset_sequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f));
        prime_reset_sequence.Join(head.transform.DOLocalRotate(new Vector3(0, 0, -2.786f), 0.15f).SetEase(Ease.InOutQuad));
        prime_reset_sequence.Join(body.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        prime_reset_sequence.Join(legLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        prime_reset_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        prime_reset_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        prime_reset_sequence.AppendCallback(() => { TurnOnSprite(Sprite.prime); });

        Sequence prime_sequence = DOTween.Sequence();
        // Stretches tall (0.91 by 1.1), the inverse of the idle squash, and swings both arms the
        // opposite way to idle.
        prime_sequence.Append(enemySprites.transform.DOScale(new Vector3(0.91f, 1.1f, 1), moveTime).SetEase(Ease.InOutQuad));
        prime_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, -18, 0), moveTime).SetEase(Ease.InOutQuad));
        prime_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, -38, 0), moveTime).SetEase(Ease.InOutQuad));
        prime_sequence.Append(enemySprites.transform.DOScale(Vector3.one, moveTime).SetEase(Ease.InOutQuad));
        prime_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), moveTime).SetEase(Ease.InOutQuad));
        prime_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, 0, 0), moveTime).SetEase(Ease.InOutQuad));
        prime_sequence.SetLoops(int.MaxValue);

        Sequence tween_sequence = DOTween.Sequence();
        tween_sequence.Append(prime_reset_sequence);
        tween_sequence.Append(prime_sequence);
        tween_sequence.SetId(tweenID);
        AnimTween = tween_sequence;
    }

    public override void AnimateAttack()
    {
        Heal();

        AnimTween.Kill(true);

        Sequence attack_reset_sequence = DOTween.Sequence();
        attack_reset_sequence.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)));
        attack_reset_sequence.Join(head.transform.DOLocalRotate(new Vector3(0, 0, -2.786f), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
        attack_reset_sequence.Join(body.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
        attack_reset_sequence.Join(legLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
        attack_reset_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
        attack_reset_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
        attack_reset_sequence.AppendCallback(() => { TurnOnSprite(Sprite.idle); });

        Sequence prepare_attack_sequence = DOTween.Sequence();
        // Wind-up: squash to 1.25 by 0.8, switch to the cringe head, then spring back to scale 1.
        prepare_attack_sequence.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), AttackAnimTime(0.3f)));
        prepare_attack_sequence.AppendCallback(() => { TurnOnSprite(Sprite.cringe); });
        prepare_attack_sequence.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)));

        // Captured before the charge so the return leg goes back to this z.
        Vector3 enemySpritePos = enemySprites.transform.position;

        Sequence charge_sequence = DOTween.Sequence();



        // Branches on the shielding flag of the availableShit entry at this enemy's x column. When
        // it is not shielding, the golem charges to 0.4 in front of bumboHurt in z, calls
        // base.AnimateAttack and then ReduceActionPoints. When it is shielding, it charges to 0.4
        // in front of that entry with a higher hop from 1 to 0 and calls base.AnimateAttack only.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            charge_sequence.AppendCallback(() => { TurnOnSprite(Sprite.attack); });
            charge_sequence.Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear));
            charge_sequence.Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad));
            // Insert starts the descent at AttackAnimTime(0.1f), where the rise ends, so the hop
            // finishes together with the forward move.
            charge_sequence.Insert(AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad));
            charge_sequence.AppendCallback(() => { base.AnimateAttack(); });
            charge_sequence.AppendCallback(() => { ReduceActionPoints(); });
        }
        else
        {
            charge_sequence.AppendCallback(() => { TurnOnSprite(Sprite.attack); });
            charge_sequence.Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear));
            charge_sequence.Join(enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad));
            charge_sequence.Insert(AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad));
            charge_sequence.AppendCallback(() => { base.AnimateAttack(); });
        }

        // Return leg: slides back to the captured z with its own hop.
        charge_sequence.Append(enemySprites.transform.DOMoveZ(enemySpritePos.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear));
        charge_sequence.Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad));
        // Duration(true) is read after the return move is appended, so this drop starts
        // AttackAnimTime(0.1f) before the sequence's end and lands with it. Example: if the
        // sequence lasts D seconds, the drop runs from D minus 0.1 to D when AttackAnimTime
        // returns 0.1.
        charge_sequence.Insert(charge_sequence.Duration(true) - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad));
        // Ends the event only after the golem has landed back in place, then hands control to the
        // idle loop.
        charge_sequence.AppendCallback(() => { app.controller.eventsController.EndEvent(); });
        charge_sequence.AppendCallback(() => { AnimateIdle(); });

        Sequence tween_sequence = DOTween.Sequence();
        tween_sequence.Append(attack_reset_sequence);
        tween_sequence.Append(prepare_attack_sequence);
        tween_sequence.Append(charge_sequence);
        tween_sequence.SetId(tweenID);
        AnimTween = tween_sequence;
    }

    public override void AnimateHurt()
    {
        AnimTween.Kill(true);

        // Scale is snapped to 1 so the squash values below start from a known size.
        enemySprites.transform.localScale = Vector3.one;

        Sequence red_sequence = DOTween.Sequence();
        red_sequence.AppendCallback(() => { TurnOnSprite(Sprite.hurt); });
        // 0.5714 is about 1/1.75, so each squash and stretch roughly keeps the area. The -32 and
        // +32 additive tilts cancel, leaving the rotation where it started.
        red_sequence.Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1), 0.1f).SetEase(Ease.OutQuad));
        red_sequence.Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad));
        red_sequence.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1), 0.1f));
        red_sequence.Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd));
        red_sequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
        red_sequence.SetId(tweenID);
        // Not looped; DoneHurting runs when the sequence finishes, and no idle animation is
        // started here.
        red_sequence.OnComplete(() => { DoneHurting(); });

        AnimTween = red_sequence;
    }

    public override void AnimateBoogered()
    {
        AnimTween.Kill(true);

        enemySprites.transform.localScale = Vector3.one;
        // Shown immediately rather than through a callback. Because boogerCounter is checked, the
        // cringe and booger objects stay on if it is already positive.
        TurnOnSprite(Sprite.boogered);

        Sequence reset_sequence = DOTween.Sequence();
        // A 0.5 by 2 stretch, then a 0.3s return to scale 1 while the parts rotate back to neutral
        // over 0.15s.
        reset_sequence.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1), 0.1f));
        reset_sequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
        reset_sequence.Join(head.transform.DOLocalRotate(new Vector3(0, 0, -2.786f), 0.15f).SetEase(Ease.InOutQuad));
        reset_sequence.Join(body.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        reset_sequence.Join(legLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        reset_sequence.Join(armLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));
        reset_sequence.Join(armRight.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));

        Sequence breath_sequence = DOTween.Sequence();
        // Slow breathing: durations are doubled to 0.5s and 0.3s, and the loop repeats until
        // killed.
        breath_sequence.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1), 0.25f * 2));
        breath_sequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f * 2));
        breath_sequence.SetLoops(int.MaxValue);

        Sequence red_sequence = DOTween.Sequence();
        red_sequence.Append(reset_sequence);
        red_sequence.Append(breath_sequence);
        red_sequence.SetId(tweenID);
        AnimTween = red_sequence;
    }

    public override bool MoveToGuard()
    {
        // Heals before the base movement, so each move to guard also restores one health if the
        // golem is damaged.
        Heal();

        return base.MoveToGuard();
    }
}
