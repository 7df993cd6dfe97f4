/*
 * Animates this enemy entirely with DOTween sequences on the enemySprites transform, and registers
 * two reactions in Init: one that primes, and one that attacks on the combined CanAttack and
 * Primed cause. Each Animate method kills the current AnimTween without completing it, then stores
 * a new sequence tagged with tweenID. TurnOnSprite picks which child sprite object is visible and
 * records it in currentSprite, whose own scale the hurt and boogered animations reset. The melee
 * animation squashes, lunges at the shield or the player depending on the column's shielding flag,
 * and runs the base attack at contact. It then returns to its cached position, ends the event and
 * restarts the idle loop.
 */
using DG.Tweening;
using UnityEngine;

public class HopperEnemy : Enemy
{
    public EnemySprite idle1;
    public EnemySprite idle2;
    public EnemySprite hurt;
    public EnemySprite attack1;
    public EnemySprite attack2;
    public EnemySprite prime;
    public EnemySprite booger;
    /// <summary>
    /// Last sprite chosen by TurnOnSprite. Init seeds it with idle1 so AnimateHurt and
    /// AnimateBoogered have an object to reset before any sprite has been turned on.
    /// </summary>
    private EnemySprite currentSprite;

    public override void Init()
    {
        //Set initial sprite
        currentSprite = idle1;

        //Call parent init
        base.Init();
        // Assigned after base.Init, so this value replaces any value the parent sets there.
        turns = 1;

        //Set default reactions
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));

        //Add custom reactions
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
    }

    public override void AnimateIdle()
    {
        // Every idle duration is multiplied by this factor. For example, 0.8 turns the 0.45 s
        // stretch into 0.36 s and one full loop (1.05 s unscaled) into 0.84 s.
        float _idle_anim_duration_mod = Random.Range(0.75f, 1.25f);

        // Kill(false) stops the old tween where it is, so the new sequence starts from whatever
        // scale the previous animation left behind.
        AnimTween.Kill(false);
        // A one-off 0.15 s return to unit scale, followed by the bob sequence looped int.MaxValue
        // times.
        AnimTween = DOTween.Sequence()
        .Append
        (
            DOTween.Sequence()
            .Append
            (
                enemySprites.transform.DOScale(Vector3.one, 0.15f * _idle_anim_duration_mod)
            )
            .AppendCallback
            (
                delegate
                {
                    TurnOnSprite(Sprite.idle1, true);
                }
            )
        )
        .Append
        (
            DOTween.Sequence()
            .AppendCallback
            (
                delegate
                {
                    // Resets to idle1 at the start of every loop, because the previous pass ended
                    // on idle2.
                    TurnOnSprite(Sprite.idle1, true);
                }
            )
            .Append
            (
                enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1), 0.45f * _idle_anim_duration_mod)
                .SetEase(Ease.InQuad)
            )
            .InsertCallback
            (
                0.15f * _idle_anim_duration_mod,
                delegate
                {
                    TurnOnSprite(Sprite.idle1, true);
                }
            )
            .Append
            (
                enemySprites.transform.DOScale(new Vector3(0.9625f, 1.039f, 1f), 0.15f * _idle_anim_duration_mod)
                .SetEase(Ease.InQuad)
            )
            .AppendCallback
            (
                delegate
                {
                    // Switches to the second idle frame just before the flatten step, which begins
                    // 0.6 units into each loop.
                    TurnOnSprite(Sprite.idle2, true);
                }
            )
            .Append
            (
                enemySprites.transform.DOScale(new Vector3(1.125f, 0.889f, 1), 0.15f * _idle_anim_duration_mod)
            )
            .Append
            (
                enemySprites.transform.DOScale(Vector3.one, 0.3f * _idle_anim_duration_mod)
                .SetEase(Ease.InQuad)
            )
            .InsertCallback
            (
                0.5f * _idle_anim_duration_mod,
                delegate
                {
                    // Fires 0.5 units into each loop, during the settle toward the squashed pose,
                    // turning the sprites to a random yaw between -10 and 10 degrees. The turn is
                    // its own tween, so it is not part of AnimTween.
                    RotateRandomY(-10f, 10f, 0.25f);
                }
            )
            .SetLoops(int.MaxValue)
        )
        .SetId(tweenID);
    }

    public override void AnimateBoogered()
    {
        AnimTween.Kill(false);
        // Resets the child sprite's own scale. The tweens below scale only the enemySprites
        // parent.
        currentSprite.spriteObject.transform.localScale = Vector3.one;

        // Swapped immediately rather than by callback, so the booger sprite shows before the first
        // squash begins.
        TurnOnSprite(Sprite.boogered, true);

        // A one-off 0.1 s squash and 0.3 s recovery, then an endless 0.8 s wobble between (1.111,
        // 1, 0.9) and unit scale.
        AnimTween = DOTween.Sequence()
        .Append
        (
            DOTween.Sequence()
            .Append
            (
                enemySprites.transform.DOScale
                (
                new Vector3(0.5f, 1f, 2f),
                0.10f
                )
            )
            .Append
            (
                enemySprites.transform.DOScale(Vector3.one, 0.3f * 1)
            )
        )
        .Append
        (
            DOTween.Sequence()
            .Append
            (
                enemySprites.transform.DOScale(new Vector3(1.111f, 1f, 0.9f), 0.5f)
            )
            .Append
            (
                enemySprites.transform.DOScale(Vector3.one, 0.3f)
            )
            .SetLoops(int.MaxValue)
        )
        .SetId(tweenID);

    }

    public override void AnimateHurt()
    {
        // A range of 0 to 0 always yields 0, so this turns the sprites back to face forward over
        // 0.15 s, undoing any idle yaw.
        RotateRandomY(0, 0, 0.15f);
        AnimTween.Kill(false);
        currentSprite.spriteObject.transform.localScale = Vector3.one;

        // Runs for 0.5 s in total. If another animation kills this sequence first, Kill(false)
        // skips OnComplete, and DoneHurting is then not called.
        AnimTween = DOTween.Sequence()
        .AppendCallback
        (
        delegate
            {
                TurnOnSprite(Sprite.hurt, true);
            }
        )
        .Append
        (
            enemySprites.transform.DOScale(new Vector3(0.5714f, 1, 1.75f), 0.1f)
            .SetEase(Ease.OutQuad)
        )
        .Join
        (
            enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd)
            .SetEase(Ease.OutQuad)
        )
        .Append
        (
            enemySprites.transform.DOScale(new Vector3(1.75f, 1, 0.5714f), 0.1f)
        )
        .Join
        (
            enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd)
        )
        .Append
        (
            enemySprites.transform.DOScale(Vector3.one, 0.3f)
        )
        .SetId(tweenID)
        .OnComplete
        (
            delegate
            {
                DoneHurting();
            }
        );
    }

    public override void AnimatePrime()
    {
        // Faces forward before priming, for the same reason as in AnimateHurt.
        RotateRandomY(0, 0, 0.15f);
        AnimTween.Kill(false);

        // A 0.3 s wind-up squash, then the prime sprite, then an endless 0.35 s pulse between
        // (1.5, 1, 0.66) and (1.25, 1, 0.8).
        AnimTween = DOTween.Sequence()
        .Append
        (
            DOTween.Sequence()
            .Append
            (
                enemySprites.transform.DOScale(new Vector3(0.8f, 1f, 1.25f), 0.15f)
            )
            .Append
            (
                enemySprites.transform.DOScale(new Vector3(1.25f, 1f, 0.8f), 0.15f
                )
            )
        )
        .AppendCallback
        (
        delegate
            {
                TurnOnSprite(Sprite.prime, true);
            }
        )
        .Append
        (
            DOTween.Sequence()
            .SetLoops(int.MaxValue)
            .Append
            (
                enemySprites.transform.DOScale
                (
                    new Vector3(1.5f, 1f, 0.66f),
                    0.15f
                )
            )
            .Append
            (
                enemySprites.transform.DOScale
                (
                    new Vector3(1.25f, 1f, 0.8f),
                    0.2f
                )
            )
            .SetId(tweenID)
        )
        .SetId(tweenID);
    }

    /// <summary>
    /// Calls the Enemy implementation directly. The override of AnimateAttack here redirects to
    /// AnimateMelee, so calling it instead would restart this whole lunge.
    /// </summary>
    void AnimateAttackEnd()
    {
        base.AnimateAttack();
    }

    /// <summary>
    /// Attacks always play the melee lunge.
    /// </summary>
    public override void AnimateAttack()
    {
        AnimateMelee();
    }

    public override void AnimateMelee()
    {
        RotateRandomY(0, 0, 0.15f);
        AnimTween.Kill(false);

        // Wind-up: stretch, switch to idle1, hold, then return to unit scale. The times shown are
        // unscaled inputs to AttackAnimTime.
        Sequence _push_away = DOTween.Sequence()
        .Append
        (
            enemySprites.transform.DOScale
            (
            new Vector3(1.25f, 1f, 0.8f),
            AttackAnimTime(0.3f)
            )
        )
        .AppendCallback
        (
        delegate
            {
                TurnOnSprite(Sprite.idle1, true);
            }
        )
        .AppendInterval(AttackAnimTime(0.15f))
        .Append
        (
            enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))
        );

        // World position captured before any movement, so the return leg can go back to this z.
        UnityEngine.Vector3 _cached_pos = enemySprites.transform.position;

        Sequence _stab_seq = DOTween.Sequence();

        // Reads the shielding flag of the entry at this enemy's column. A shielded lunge stops 0.4
        // in front of the shield object, hops to y 1 instead of 0.5, and lands at y 0 instead of
        // 0.1.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            // Unscaled timing: wait 0.375, lunge 0.2 with a joined 0.1 rise, then a 0.1 fall
            // inserted at 0.475. The hop therefore lands at 0.575, just as the lunge reaches its
            // target.
            _stab_seq.AppendInterval(AttackAnimTime(0.375f))
            .Append
            (
                enemySprites.transform
                .DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f), false)
                .SetEase(Ease.Linear)
            )
            .Join
            (
                enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f), false)
                .SetEase(Ease.OutQuad)
            )
            .Insert
            (
                AttackAnimTime(0.375f + 0.1f),
                enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f), false)
                .SetEase(Ease.InQuad)
            )
            .AppendCallback
            (
                delegate
                {
                    // Runs the base attack at the moment of contact, before the return leg starts.
                    AnimateAttackEnd();
                }
            );

        }
        else
        {
            _stab_seq.AppendInterval(AttackAnimTime(0.375f))
            .Append
            (
                enemySprites.transform
                .DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f), false)
                .SetEase(Ease.Linear)
            )
            .Join
            (
                enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f), false)
                .SetEase(Ease.OutQuad)
            )
            .Insert
            (
                AttackAnimTime(0.375f + 0.1f),
                enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f), false)
                .SetEase(Ease.InQuad)
            )
            .AppendCallback
            (
                delegate
                {
                    AnimateAttackEnd();
                }
            );
        }


        // Return leg back to the cached z. The Insert time is evaluated after this Append and Join
        // have run, so its Duration already includes them and the 0.1 fall is placed in the last
        // 0.1 of the sequence.
        _stab_seq.Append
        (
            enemySprites.transform
            .DOMoveZ(_cached_pos.z, AttackAnimTime(0.2f), false)
            .SetEase(Ease.Linear)
        )
        .Join
        (
            enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f), false)
            .SetEase(Ease.OutQuad)
        )
        .Insert
        (
            _stab_seq.Duration(true) - AttackAnimTime(0.1f),
            enemySprites.transform.DOMoveY(0.0f, AttackAnimTime(0.1f), false)
            .SetEase(Ease.InQuad)
        )
        .AppendCallback
        (
            delegate
            {
                // The event ends only after the enemy is back in place, and idle resumes after
                // that.
                app.controller.eventsController.EndEvent();
            }
        )
        .AppendCallback
        (
            delegate
            {
                AnimateIdle();
            }
        );

        // The wind-up plays first, then the lunge and return.
        AnimTween = DOTween.Sequence()
        .Append(_push_away)
        .Append(_stab_seq);
    }

    public void RotateRandomY(float _min, float _max, float _duration)
    {
        // A standalone tween not held in AnimTween, so AnimTween.Kill does not stop it.
        enemySprites.transform.DOLocalRotate
        (
            new Vector3(0, Random.Range(_min, _max), 0),
            _duration
        );
    }

    /// <summary>
    /// While boogerCounter is above zero, only the booger object is shown, whatever is requested,
    /// yet currentSprite still follows the request. For example, requesting idle1 with
    /// boogerCounter 2 shows booger but stores idle1.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite, bool _inherent_scale)
    {
        idle1.spriteObject.SetActive(_sprite == Sprite.idle1 && boogerCounter == 0);
        idle2.spriteObject.SetActive(_sprite == Sprite.idle2 && boogerCounter == 0);
        hurt.spriteObject.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
        attack1.spriteObject.SetActive(_sprite == Sprite.attack1 && boogerCounter == 0);
        attack2.spriteObject.SetActive(_sprite == Sprite.attack2 && boogerCounter == 0);
        prime.spriteObject.SetActive(_sprite == Sprite.prime && boogerCounter == 0);
        booger.spriteObject.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);

        // _inherent_scale is not read anywhere below.

        switch (_sprite)
        {
            case Sprite.idle1:
                currentSprite = idle1;
                break;
            case Sprite.idle2:
                currentSprite = idle2;
                break;
            case Sprite.attack1:
                currentSprite = attack1;
                break;
            case Sprite.attack2:
                currentSprite = attack2;
                break;
            case Sprite.hurt:
                currentSprite = hurt;
                break;
            case Sprite.prime:
                currentSprite = prime;
                break;
            case Sprite.boogered:
                currentSprite = booger;
                break;
        }
    }

    /// <summary>
    /// Each value selects one of the seven sprite fields, with boogered mapping to the booger
    /// field.
    /// </summary>
    public enum Sprite
    {
        idle1,
        idle2,
        hurt,
        attack1,
        attack2,
        prime,
        boogered
    }
}
