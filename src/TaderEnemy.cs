/*
 * Drives a two-turn enemy that heals itself, primes before attacking and moves to the front row.
 * It also swaps body-part sprites and plays DOTween animations for its idle, prime, attack, hurt
 * and boogered states. Init registers reactions that chain priming into attacking. Each Animate
 * method first kills every tween tagged with tweenID, then builds a new sequence under the same
 * ID, so only one state animation runs at a time. TurnOnSprite sets which child objects show, and
 * the sequences call it from callbacks at the right moment.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class TaderEnemy : Enemy
{
    /// <summary>
    /// Poses passed to TurnOnSprite; one value can enable several child objects at once, and a
    /// positive boogerCounter adds to whatever pose is chosen.
    /// </summary>
    public enum Sprite
    {
        idle1, idle2, attack, cringe, hurt, prime, boogered
    }
    
    /// <summary>
    /// Transforms that the animations rotate; the head, arms and legs are posed on their local Z
    /// axis.
    /// </summary>
    public GameObject head;
    /// <summary>
    /// Alternative head sprites; TurnOnSprite enables at most one of these unless boogerCounter
    /// forces cringeHead on as well.
    /// </summary>
    public GameObject idleHead;
    public GameObject attackHead;
    public GameObject hurtHead;
    public GameObject cringeHead;
    public GameObject primeHead;

    public GameObject leftArm;
    public GameObject rightArm;
    public GameObject legs;

    /// <summary>
    /// Alternative leg sprites, chosen by pose in TurnOnSprite.
    /// </summary>
    public GameObject idle1Legs;
    public GameObject idle2Legs;
    public GameObject deadLegs;

    /// <summary>
    /// Shown while boogered or while boogerCounter is above zero.
    /// </summary>
    public GameObject booger;

    public override void Init()
    {
        // Set before base.Init so the value is already in place when the base initialisation runs.
        turns = 2;
        base.Init();
        // Each reaction pairs required cause flags, combined with bitwise OR, with an action and
        // the cause it produces. Attack needs Primed on top of the flags Prime needs, and Prime
        // produces Primed, so the enemy must prime before it can attack.
        reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanAttack |
            EnemyReaction.ReactionCause.InFrontRow |
            EnemyReaction.ReactionCause.Primed,
            Attack,
            EnemyReaction.ReactionCause.Attacking));
        
        reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanAttack |
            EnemyReaction.ReactionCause.InFrontRow,
            Prime,
            EnemyReaction.ReactionCause.Primed));
        
        // Moving needs only CanMove, with no front-row condition.
        reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanMove,
            MoveToFront,
            EnemyReaction.ReactionCause.Moving));
    }
    
    public override void ResetTurn()
    {
        // Heals one point per turn reset, but only when below initialHealth, so health never
        // climbs past its starting value here. This runs before base.ResetTurn.
        if (health < initialHealth)
        {
            AddHealth(1);
        }
        base.ResetTurn();
    }

    public void TurnOnSprite(Sprite _sprite)
    {
        // Each object's visibility is recomputed on every call, so no earlier pose lingers.
        // Example: idle2 with boogerCounter 2 shows idleHead and cringeHead together, hides
        // idle2Legs and shows booger.
        idleHead.SetActive(_sprite == Sprite.idle1 || _sprite == Sprite.idle2);
        primeHead.SetActive(_sprite == Sprite.prime);
        cringeHead.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);
        attackHead.SetActive(_sprite == Sprite.attack);
        hurtHead.SetActive(_sprite == Sprite.hurt);

        // Legs hide while boogerCounter is positive. deadLegs shows only for attack and hurt, so
        // in a boogered pose with a positive counter no legs are enabled.
        idle1Legs.SetActive((_sprite == Sprite.idle1 || _sprite == Sprite.cringe || _sprite == Sprite.prime || _sprite == Sprite.boogered) && boogerCounter == 0);
        idle2Legs.SetActive(_sprite == Sprite.idle2 && boogerCounter == 0);
        deadLegs.SetActive(_sprite == Sprite.attack || _sprite == Sprite.hurt);

        booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
    }
    
    public override void AnimateIdle()
    {
        // Random speed factor, about ±25%, applied to most loop durations.
        var idleTimeMultiplier = Random.Range(0.75f, 1.25f);
        // false kills without completing, so parts stay where they were and the first sequence
        // eases them from there.
        DOTween.Kill(tweenID, false);
        
        var firstTween = DOTween.Sequence();
        // Over 0.15s, moves from the current pose into the same pose the loop ends on (head 17.22,
        // right arm 42, legs -18, raised 0.025), so the loop starts without a jump.
        firstTween.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, 17.22f), 0.15f).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, 42), 0.15f).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 14.58f), 0.15f).SetEase(Ease.InOutQuad))
            .Join(legs.transform.DOLocalRotate(new Vector3(0, 0, -18), 0.15f).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0.025f, 0), 0.15f).SetEase(Ease.InOutQuad));

        var secondTween = DOTween.Sequence();
        // Two half-cycles of 0.5*m each, switching between idle1 and idle2. Each half drops the
        // body to 0 and raises it back to 0.025 by inserts at absolute offsets. With m=1, the bobs
        // start at 0.25, 0.5 and 0.75.
        secondTween
            .AppendCallback(() => TurnOnSprite(Sprite.idle1))
            .Append(head.transform.DOLocalRotate(new Vector3(0, 0, -10.88f), 0.5f * idleTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f * idleTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, -14), 0.5f * idleTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(legs.transform.DOLocalRotate(new Vector3(0, 0, 18), 0.5f * idleTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.25f * idleTimeMultiplier).SetEase(Ease.InQuad))
            .Insert(0.25f * idleTimeMultiplier, enemySprites.transform.DOLocalMove(new Vector3(0, 0.025f, 0), 0.25f * idleTimeMultiplier).SetEase(Ease.OutQuad))
            .AppendCallback(() => TurnOnSprite(Sprite.idle2))
            .Append(head.transform.DOLocalRotate(new Vector3(0, 0, 17.22f), 0.5f * idleTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, 42), 0.5f * idleTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 14.58f), 0.5f * idleTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(legs.transform.DOLocalRotate(new Vector3(0, 0, -18), 0.5f).SetEase(Ease.InOutQuad))
            .Insert(0.5f * idleTimeMultiplier, enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.25f * idleTimeMultiplier).SetEase(Ease.InQuad))
            .Insert(0.75f * idleTimeMultiplier, enemySprites.transform.DOLocalMove(new Vector3(0, 0.025f, 0), 0.25f * idleTimeMultiplier).SetEase(Ease.OutQuad))
            .SetId(tweenID)
            .SetLoops(int.MaxValue);

        var tween = DOTween.Sequence();
        // The outer sequence also carries tweenID, so the next DOTween.Kill(tweenID) stops the
        // wrapper and both inner parts.
        tween.Append(firstTween).Append(secondTween).SetId(tweenID);
    }

    public override void AnimatePrime()
    {
        // Narrower random range than idle, only ±5%.
        var primeTimeMultiplier = Random.Range(0.95f, 1.05f);
        DOTween.Kill(tweenID, false);
        
        var firstTween = DOTween.Sequence();
        // Settles into a neutral stance over 0.15s: head, legs and position go to zero and the
        // arms go to their rest angles.
        firstTween.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, 42), 0.15f).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, -14.58f), 0.15f).SetEase(Ease.InOutQuad))
            .Join(legs.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InOutQuad));

        var secondTween = DOTween.Sequence();
        // Loops a squash that widens to 1.1 and flattens to 0.909, with the prime head and arms
        // thrown out. It then relaxes to scale 1 showing the cringe head.
        secondTween
            .AppendCallback(() => TurnOnSprite(Sprite.prime))
            .Append(enemySprites.transform.DOScale(new Vector3(1.1f, 0.909f, 1), 0.4f * primeTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, -30), 0.4f * primeTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 30), 0.4f * primeTimeMultiplier).SetEase(Ease.InOutQuad))
            .AppendCallback(() => TurnOnSprite(Sprite.cringe))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.35f * primeTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, 42), 0.35f * primeTimeMultiplier).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, -14.58f), 0.35f * primeTimeMultiplier).SetEase(Ease.InOutQuad))
            .SetId(tweenID)
            .SetLoops(int.MaxValue);
        var tween = DOTween.Sequence();
        tween.Append(firstTween).Append(secondTween).SetId(tweenID);
    }
    
    public override void AnimateAttack()
    {
        DOTween.Kill(tweenID, false);

        var firstTween = DOTween.Sequence();
        // Wind-up: a stronger squash of 1.25 by 0.8 with the prime head. It switches to the attack
        // sprite only once the wind-up finishes.
        firstTween
            .AppendCallback(() => TurnOnSprite(Sprite.prime))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), AttackAnimTime(0.3f)))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, -40), AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 40), AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad))
            .Join(legs.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad))
            .AppendCallback(() => TurnOnSprite(Sprite.attack));
        // World position saved before any motion, so the return leg lands on the starting Z even
        // though the lunge changes it.
        var originPos = enemySprites.transform.position;
        var secondTween = DOTween.Sequence();
        // Picks the lunge target from availableShit at this enemy's column. When that entry is not
        // shielding, the enemy hits bumboHurt and the puzzle is shuffled. Otherwise it stops at
        // the shielding object with a higher hop and no shuffle.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            secondTween
                .Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
                .Insert(AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                .AppendCallback(() =>
                {
                    // Runs after the lunge lands, then the puzzle shuffle.
                    base.AnimateAttack();
                })
                .AppendCallback(() =>
                {
                    app.view.puzzle.Shuffle();
                });
        }
        else
        {
            secondTween
                .Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
                .Insert(AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                .AppendCallback(() =>
                {
                    base.AnimateAttack();
                });
        }
        secondTween
            .Append(enemySprites.transform.DOMoveZ(originPos.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
            .Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
            .Insert(secondTween.Duration() - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
            .AppendCallback(() =>
            {
                // The event ends before idle starts. AnimateIdle kills every tween with tweenID,
                // including this sequence, so it must stay the final callback.
                app.controller.eventsController.EndEvent(); 
            })
            .AppendCallback(() =>
            {
                AnimateIdle();
            });

        var tween = DOTween.Sequence();
        tween.Append(firstTween).Append(secondTween).SetId(tweenID);
    }
    
    public override void AnimateHurt()
    {
        DOTween.Kill(tweenID, false);
        // A killed tween can leave the body mid-squash, so scale is reset before new scale tweens
        // start from it.
        enemySprites.transform.localScale = Vector3.one;

        var tween = DOTween.Sequence()
            .AppendCallback(() =>
            {
                TurnOnSprite(Sprite.hurt);
            })
            .Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.1f).SetEase(Ease.OutQuad))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, -40), 0.1f).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 40), 0.1f).SetEase(Ease.InOutQuad))
            .Join(legs.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetId(tweenID)
            .OnComplete(DoneHurting);
    }
    
    public override void AnimateBoogered()
    {
        DOTween.Kill(tweenID, false);
        enemySprites.transform.localScale = Vector3.one;
        // Set directly rather than from a callback, so the boogered pose shows before the first
        // tween frame.
        TurnOnSprite(Sprite.boogered);
        
        var boogeredTween = DOTween.Sequence();
        boogeredTween
            .Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, -40), 0.1f).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 40), 0.1f).SetEase(Ease.InOutQuad))
            .Join(legs.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.1f).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
        
        var wiggleTween = DOTween.Sequence();
        // The arms are already at ±40 after the hit, so this loop mainly pulses scale between
        // 1.111 by 0.9 and 1, over a 0.8s cycle.
        wiggleTween
            .Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, -40), 0.5f).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 40), 0.5f).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InOutQuad))
            .Join(rightArm.transform.DOLocalRotate(new Vector3(0, 0, -40), 0.3f).SetEase(Ease.InOutQuad))
            .Join(leftArm.transform.DOLocalRotate(new Vector3(0, 0, 40), 0.3f).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);
        
        var tween = DOTween.Sequence();
        tween.Append(boogeredTween).Append(wiggleTween).SetId(tweenID);
    }
}
