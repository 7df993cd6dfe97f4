/*
 * Runs an enemy that switches between an upright state and a squashed passthrough state, tracked
 * by the inherited passthrough flag. Any hit sets passthrough. While it is set, later hits are
 * halved, the enemy cannot attack or move, and only its spell reaction (Unscrunch) can straighten
 * it back up. Each Animate method completes and replaces AnimTween with a new sequence tagged with
 * tweenID, so Unscrunch can kill it by id. TurnOnSprite picks which child object is visible and
 * lets a positive boogerCounter override the requested pose.
 */
using Mewlist.MassiveClouds;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using DG.Tweening;
using DG.Tweening.Core.Enums;
using System.Linq;

public class LongitEnemy : Enemy
{
    public GameObject normalObject;

    /// <summary>
    /// Shown for both Scrunch and Boogered, so the boogered look is this object with boogeredObject
    /// layered on it.
    /// </summary>
    public GameObject scrunchedObject;

    public GameObject boogeredObject;

    public GameObject attackObject;

    public GameObject primedObject;

    public GameObject dowelObject;

    /// <summary>
    /// Inside this class the name hides UnityEngine.Sprite; each value selects the child objects
    /// enabled in TurnOnSprite.
    /// </summary>
    public enum Sprite
    {
        Idle,
        Scrunch,
        Boogered,
        Attack,
        Prime
    }

    public override void Init()
    {
        HealthIconOffset = new Vector3(0.11f, 0.33f, 0);
        base.Init();
        // Set after base.Init, so it overwrites any turn count the base assigns.
        turns = 1;
        // Starts the enemy upright (passthrough false) with the upright idle loop running.
        Unscrunch();

        //Initalize all the possible reactions
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        // Differs from the reaction above only by lacking Primed among its causes.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
        // CanSpell is true only while passthrough, so this reaction is the route from squashed
        // back to upright.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, Unscrunch, EnemyReaction.ReactionCause.Nothing));
    }

    /// <summary>
    /// A positive boogerCounter forces Boogered whatever was requested. For example,
    /// TurnOnSprite(Attack) with boogerCounter 2 leaves attackObject off and turns scrunchedObject
    /// and boogeredObject on.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite)
    {
        if (boogerCounter > 0) {
            _sprite = Sprite.Boogered;
        }

        normalObject.SetActive(_sprite == Sprite.Idle);
        attackObject.SetActive(_sprite == Sprite.Attack);
        primedObject.SetActive(_sprite == Sprite.Prime);
        scrunchedObject.SetActive(_sprite == Sprite.Scrunch || _sprite == Sprite.Boogered);
        boogeredObject.SetActive(_sprite == Sprite.Boogered);
    }

    public override bool CanAttack()
    {
        return !passthrough;
    }

    public override bool CanSpell()
    {
        return passthrough;
    }

    /// <summary>
    /// Movement needs both the upright state and whatever the base allows.
    /// </summary>
    public override bool CanMove()
    {
        if (!passthrough) {
            if (base.CanMove()) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stops tweens tagged tweenID, eases the sprites back to local y 2.193 and clears passthrough
    /// before AnimateIdle, which reads the flag to choose the upright loop. It always returns true.
    /// </summary>
    public bool Unscrunch()
    {
        DOTween.Kill(tweenID);
        Sequence seq = DOTween.Sequence();
        seq.Append(enemySprites.transform.DOLocalMoveY(2.193f, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
        passthrough = false;
        AnimateIdle();
     
        return true;
    } 

    /// <summary>
    /// Damage is halved only when the enemy is already squashed; the first hit lands in full and
    /// then sets passthrough.
    /// </summary>
    public override void Hurt(float damage, Enemy.AttackImmunity _immunity = Enemy.AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1)
    {
        //Damage passthrough
        if (passthrough) {
            if (damage > 1) {
                // Floor can reach 0 for fractional damage between 1 and 2: 1.5 gives floor(0.75) =
                // 0, which is then raised to 1. Whole numbers give 2→1, 3→1, 5→2, and damage of 1
                // or less passes unchanged.
                damage = Mathf.Floor(damage / 2);
                if (damage == 0) {
                    damage = 1;
                }
            }
        }

        // Any hit cancels a pending prime.
        Unprime(true);

        //Actual hurt
        passthrough = true;
        base.Hurt(damage, _immunity, _status_effect, _column);
    }

    public override void AnimateHurt()
    {
        // The scrunched pose shows at once; the idle or boogered sequence then takes over, and
        // with passthrough now true AnimateIdle chooses its squashed loop.
        TurnOnSprite(Sprite.Scrunch);
        if (boogerCounter == 0) {
            AnimateIdle();
        } else {
            AnimateBoogered();
        }
    }

    public override void AnimateIdle()
    {
        // Only the upright loop uses this. With intensity 0.8 its halves last 0.677×0.8≈0.54s and
        // 0.4317×0.8≈0.35s, so the timing differs slightly each time it is rebuilt.
        float intensity = Random.Range(0.75f, 1f);
        // Kill(true) completes the previous tween first, so its end values apply before the new
        // sequence starts.
        AnimTween.Kill(true);
        if (passthrough) {
            TurnOnSprite(Sprite.Scrunch);
            Sequence jump = DOTween.Sequence();
            jump.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.57f, 1), 0.15f));
            jump.Join(enemySprites.transform.DOLocalMoveY(2.50f, 0.15f).SetEase(Ease.InOutQuad));

            Sequence loopAnim = DOTween.Sequence();
            loopAnim.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.667f, 1),  0.2f ).SetEase(Ease.InOutQuad));
            loopAnim.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.57f, 1), 0.233f).SetEase(Ease.InOutQuad));
            // int.MaxValue loops keep the squash cycle running until something kills it by tweenID
            // or through AnimTween.
            loopAnim.SetLoops(int.MaxValue);

            Sequence runningSeq = DOTween.Sequence();
            runningSeq.Append(jump);
            runningSeq.Append(loopAnim);
            runningSeq.SetId(tweenID);

            AnimTween = runningSeq;
        } else {
            TurnOnSprite(Sprite.Idle);
            Sequence jump = DOTween.Sequence();
            jump.Append(enemySprites.transform.DOScale(Vector3.one,  0.15f ));
            jump.Join(enemySprites.transform.DOLocalMoveY(2.193f, 0.15f).SetEase(Ease.InOutQuad));

            Sequence loopAnim = DOTween.Sequence();
            loopAnim.Append(enemySprites.transform.DOScale(new Vector3(1.35f, 0.7407f, 1),  0.677f * intensity ).SetEase(Ease.InOutQuad));
            loopAnim.Append(enemySprites.transform.DOScale(Vector3.one,  0.4317f * intensity).SetEase(Ease.InOutQuad));
            loopAnim.SetLoops(int.MaxValue);

            Sequence runningSeq = DOTween.Sequence();
            runningSeq.Append(jump);
            runningSeq.Append(loopAnim);
            runningSeq.SetId(tweenID);

            AnimTween = runningSeq;
        }
    }

    public override void AnimateAttack()
    {
        AnimTween.Kill(true);

        Sequence jump = DOTween.Sequence();
        jump.Append(enemySprites.transform.DOScale(Vector3.one,  AttackAnimTime(0.15f) ));
        jump.Join(enemySprites.transform.DOLocalMoveY(2.193f, AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));

        // World position captured before any movement, so the return tween heads back to the
        // pre-lunge z.
        Vector3 originalPosition = enemySprites.transform.position;

        Sequence runningSeq = DOTween.Sequence();
        runningSeq.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.57f, 1), AttackAnimTime(0.233f)).SetEase(Ease.InOutQuad)).AppendCallback (()=>
            TurnOnSprite(Sprite.Attack)
        );
        // The shit entry in this enemy's column decides the target. Without shielding the enemy
        // lunges to the bumboHurt z and lands at y 0.1; with shielding it stops at that shit
        // object's z and lands at y 0.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding) {
            runningSeq.Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f , AttackAnimTime(0.2f)).SetEase(Ease.Linear));
            runningSeq.Join(enemySprites.transform.DOMoveY(2.5f , AttackAnimTime(0.1f)).SetEase(Ease.OutQuad));
            runningSeq.Insert(AttackAnimTime(0.333f), enemySprites.transform.DOMoveY(0.1f , AttackAnimTime(0.1f)).SetEase(Ease.InQuad));
        } else {
            runningSeq.Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f , AttackAnimTime(0.2f)).SetEase(Ease.Linear));
            runningSeq.Join(enemySprites.transform.DOMoveY(2.5f , AttackAnimTime(0.1f)).SetEase(Ease.OutQuad));
            runningSeq.Insert(AttackAnimTime(0.333f), enemySprites.transform.DOMoveY(0f , AttackAnimTime(0.1f)).SetEase(Ease.InQuad));
        }
        // The scale restore starts 0.233s (scaled) in, overlapping the lunge. The callbacks then
        // fire at the end of the sequence as it stands, after the landing.
        runningSeq.Insert(AttackAnimTime(0.233f), enemySprites.transform.DOScale(Vector3.one,  AttackAnimTime(0.2f) ).SetEase(Ease.InQuad)).
                    AppendCallback(()=>
                        base.AnimateAttack()
                    ).AppendCallback( ()=>
                        TurnOnSprite(Sprite.Idle)
                    );
                    
        // The Insert offset is evaluated after this Append and Join, so Duration includes the
        // move-back and the drop to 2.193 ends exactly as the return finishes. EndEvent is
        // signalled only after that, followed by a fresh idle loop.
        runningSeq.Append(enemySprites.transform.DOMoveZ(originalPosition.z , AttackAnimTime(0.2f)).SetEase(Ease.Linear)). //move back
                    Join(enemySprites.transform.DOMoveY(2.5f , AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).
                    Insert(runningSeq.Duration(true) - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(2.193f , AttackAnimTime(0.1f)).SetEase(Ease.InQuad)). //jumps down
                    AppendCallback (()=>
                        app.controller.eventsController.EndEvent() 
                    ).AppendCallback (()=>
                        AnimateIdle()
                    );
        AnimTween = runningSeq;
    }

    /// <summary>
    /// Forces passthrough and clears any prime, then runs the same squashed jump and loop as
    /// AnimateIdle's passthrough branch, but with the boogered objects shown.
    /// </summary>
    public override void AnimateBoogered()
    {
        passthrough = true;
        AnimTween.Kill(true);
        Unprime(true);
        TurnOnSprite(Sprite.Boogered);
        Sequence jump = DOTween.Sequence();
        jump.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.57f, 1), 0.15f));
        jump.Join(enemySprites.transform.DOLocalMoveY(2.50f, 0.15f).SetEase(Ease.InOutQuad));

        Sequence loopAnim = DOTween.Sequence();
        loopAnim.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.667f, 1),  0.2f ).SetEase(Ease.InOutQuad));
        loopAnim.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.57f, 1), 0.233f).SetEase(Ease.InOutQuad));
        loopAnim.SetLoops(int.MaxValue);

        Sequence runningSeq = DOTween.Sequence();
        runningSeq.Append(jump);
        runningSeq.Append(loopAnim);
        runningSeq.SetId(tweenID);

        AnimTween = runningSeq;
    }

    /// <summary>
    /// Settles at local y 2.193 with a mild 1.2×0.83 squash and loops between that squash and
    /// normal scale until replaced.
    /// </summary>
    public override void AnimatePrime()
    {
        AnimTween.Kill(true);

        Sequence jump = DOTween.Sequence();
        jump.Append(enemySprites.transform.DOScale((new Vector3(1.2f, 0.83f, 1)),  0.15f ));
        jump.Join(enemySprites.transform.DOLocalMoveY(2.193f, 0.15f).SetEase(Ease.InOutQuad));

        Sequence loopAnim = DOTween.Sequence();
        loopAnim.Append(enemySprites.transform.DOScale(Vector3.one,  0.2f ).SetEase(Ease.InOutQuad));
        loopAnim.Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1), 0.233f).SetEase(Ease.InOutQuad));
        loopAnim.SetLoops(int.MaxValue);

        Sequence runningSeq = DOTween.Sequence();
        runningSeq.Append(jump);
        runningSeq.Append(loopAnim);
        runningSeq.SetId(tweenID);

        AnimTween = runningSeq;
    }
}
