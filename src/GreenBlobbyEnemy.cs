/*
 * An enemy whose first hit, while healthState is full, deals no damage and instead plays a hurt
 * animation that switches it to the half state; later hits pass their damage to the base Enemy.
 * Init registers a pair of reactions, CanAttack leading to Prime and Primed leading to Attack.
 * Each Animate method kills tweens tagged tweenID before building a new DOTween sequence, and
 * calls TurnOnSprite to pick which sprite objects are visible. AnimateAttack fires the bullet,
 * hands over to the base attack animation, returns to idle and finally ends the current event.
 */
using UnityEngine;
using DG.Tweening;

public class GreenBlobbyEnemy : Enemy {
    public enum HealthState {
        full,
        half
    }
    public enum Sprite {
        idle,
        attack,
        hurt,
        prime,
        boogered
    }

    public EnemySprite idle;
    public EnemySprite idleHalf;
    public EnemySprite hurt;
    public EnemySprite prime;
    public EnemySprite primeHalf;
    public EnemySprite attack;
    public EnemySprite attackHalf;
    public EnemySprite booger;
    /// <summary>
    /// Starts wherever the inspector sets it, and only ChangeHealthState moves it to half; it
    /// decides both whether Hurt zeroes damage and which art set TurnOnSprite shows.
    /// </summary>
    public HealthState healthState;

    private EnemySprite currentSprite;

    public GreenBlobbyEnemy() : base() {
    }
    public override void Init() {
        base.Init();
        turns = 1;

        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
    }

    public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1) {
        // While full, damage becomes 0 but base.Hurt still runs with the immunity, status effect
        // and column. A second hit landing before the hurt animation's callback flips the state is
        // absorbed too.
        if (healthState == HealthState.full) {
            damage = 0;
            AnimateHurt();
        }

        base.Hurt(damage, _immunity, _status_effect, _column);
    }

    public void ChangeHealthState() {
        healthState = HealthState.half;
    }

    public override void AnimateIdle() {
        // The random pace scales the loop, e.g. 0.8 gives a 0.54s squash and a 0.345s recovery, so
        // several of these enemies bob out of step.
        float pace = UnityEngine.Random.Range(0.75f, 1f);

        // Stops any tween under this id so two sequences never drive the same scale at once.
        DOTween.Kill(tweenID);

        Sequence animation0 = DOTween.Sequence();
        animation0.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(delegate {
            TurnOnSprite(Sprite.idle);
        });

        Sequence animation1 = DOTween.Sequence();
        // 1.35 × 0.7407 is about 1, so the squash roughly keeps the blob's area; int.MaxValue
        // loops run until killed.
        animation1.Append(enemySprites.transform.DOScale(new Vector3(1.35f, 0.7407f, 1f), 0.677f * pace).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOScale(Vector3.one, 0.4317f * pace).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

        Sequence animation = DOTween.Sequence();
        // The outer sequence carries tweenID, so the next Kill stops both the lead-in and the
        // loop.
        animation.Append(animation0).Append(animation1).SetId(tweenID);
    }

    public override void AnimatePrime() {
        float pace = UnityEngine.Random.Range(0.75f, 1f);


        DOTween.Kill(tweenID);

        Sequence animation0 = DOTween.Sequence();
        animation0.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f * pace)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f * pace)).AppendCallback(delegate {
            TurnOnSprite(Sprite.prime);
        });

        Sequence animation1 = DOTween.Sequence();
        animation1.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f * pace)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * pace)).SetLoops(int.MaxValue).SetId(tweenID);

        Sequence animation = DOTween.Sequence();
        animation.Append(animation0).Append(animation1).SetId(tweenID);
    }

    public override void AnimateAttack() {
        DOTween.Kill(tweenID);

        Sequence animationA = DOTween.Sequence();

        animationA.Append(
            enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))
            ).Join(
                enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), AttackAnimTime(0.15f))
            ).Append(
                enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f))
            ).Append(
                enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f))
            ).AppendCallback(delegate {
                TurnOnSprite(Sprite.attack);
            }).AppendCallback(delegate { 
                MakeBullet(); 
            }).Append(
                enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y))
            );

        animationA.AppendCallback(delegate {
            BaseAnimateAttack();
        });

        // animationA has no id, so the Kill inside AnimateIdle leaves it running and the interval
        // and EndEvent still happen.
        animationA.AppendCallback(delegate {
            AnimateIdle();
        }).AppendInterval(AttackAnimTime(0.5f)).AppendCallback(delegate {
            app.controller.eventsController.EndEvent();
        });
    }

    /// <summary>
    /// Gives the delegate a route to the Enemy version; calling AnimateAttack there would re-enter
    /// this override.
    /// </summary>
    private void BaseAnimateAttack() {
        base.AnimateAttack();
    }

    public override void AnimateHurt() {
        DOTween.Kill(tweenID);
        // Resets scale so the hurt squash starts from normal size even if an earlier tween was cut
        // off mid-stretch.
        enemySprites.transform.localScale = Vector3.one;

        Sequence animation0 = DOTween.Sequence();
        animation0.AppendCallback(delegate { 
            TurnOnSprite(Sprite.hurt); 
        }).Append(
            enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f).SetEase(Ease.OutQuad)
        ).Join(
            enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)
        ).Append(
            enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f)
        ).AppendCallback(delegate { 
            // From here on, hits pass damage through and TurnOnSprite uses the half art, though
            // the hurt sprite stays visible until the next TurnOnSprite call.
            ChangeHealthState(); 
        }).Join(
            enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)
        ).Append(
            enemySprites.transform.DOScale(Vector3.one, 0.3f)
        ).SetId(tweenID).OnComplete(delegate { DoneHurting(); });

    }

    public override void AnimateBoogered() {
        DOTween.Kill(tweenID);
        enemySprites.transform.localScale = Vector3.one;

        // The booger art appears at once rather than after a tween step.
        TurnOnSprite(Sprite.boogered);

        Sequence animation0 = DOTween.Sequence ();
        animation0.Append(
            enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f)
        ).Append(
            enemySprites.transform.DOScale(Vector3.one, 0.3f)
        );

        Sequence animation1 = DOTween.Sequence ();
        animation1.Append(
            enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f)
        ).Append(
            enemySprites.transform.DOScale(Vector3.one, 0.3f)
        ).SetLoops(int.MaxValue);

        Sequence animation = DOTween.Sequence ();
        animation.Append(animation0).Append(animation1).SetId(tweenID);
    }

    public void TurnOnSprite(Sprite _sprite) {
        // Idle art also stays on while boogerCounter is positive, alongside whichever pose is
        // requested, with full or half art chosen by healthState.
        idle.spriteObject.SetActive((_sprite == Sprite.idle || _sprite == Sprite.boogered || boogerCounter > 0) && healthState == HealthState.full);
        idleHalf.spriteObject.SetActive((_sprite == Sprite.idle || _sprite == Sprite.boogered || boogerCounter > 0) && healthState == HealthState.half);
        hurt.spriteObject.SetActive(_sprite == Sprite.hurt && healthState == HealthState.full);
        prime.spriteObject.SetActive(_sprite == Sprite.prime && healthState == HealthState.full);
        // In the half state there is no separate hurt art, so a hurt request shows primeHalf.
        primeHalf.spriteObject.SetActive((_sprite == Sprite.prime || _sprite == Sprite.hurt) && healthState == HealthState.half);
        attack.spriteObject.SetActive(_sprite == Sprite.attack && healthState == HealthState.full);
        attackHalf.spriteObject.SetActive(_sprite == Sprite.attack && healthState == HealthState.half);
        booger.spriteObject.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
    }
}
