/*
 * Runs an enemy that hides instead of taking damage. Hurt sets passthrough and passes zero damage
 * to the base, and once every DigDig on the field is hidden, they all gib and die together. Init
 * registers attack, prime and reveal reactions, so the enemy acts above ground and counts hidden
 * turns below it. TurnOnSprite shows child objects from the requested sprite plus the passthrough,
 * turnsHidden and boogerCounter state. Each Animate method kills AnimTween before building a new
 * DOTween sequence.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DigDigEnemy : Enemy
{
    public enum Sprite
    {
        Idle,
        Attack,
        Cringe,
        Hiding,
        Hurt,
        Prime,
        Boogered
    }

    public GameObject idleObject;
    public GameObject attackObject;
    public GameObject cringeObject;
    public GameObject hidingObject;
    public GameObject hiding2Object;
    public GameObject hurtObject;
    public GameObject primedObject;
    public GameObject boogerObject;

    /// <summary>
    /// Starts at 0 or 1 when Hurt hides the enemy; at 2 the second hiding sprite shows, and the
    /// next Reveal surfaces the enemy.
    /// </summary>
    private int turnsHidden;

    public override void Init()
    {
        base.Init();
        TurnOnSprite(Sprite.Idle);
        enemyName = EnemyName.DigDig;
        turns = 1;
        turnsHidden = 0;
        passthrough = false;
        // Attack is keyed on CanAttack combined with Primed, while Prime below needs only
        // CanAttack and yields Primed.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed,Attack,EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
        // CanSpell holds only while hidden, so this is the one reaction usable underground.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, Reveal, EnemyReaction.ReactionCause.Nothing));
    }

    public void TurnOnSprite(Sprite _sprite)
    {
        // Being hidden suppresses the idle and cringe bodies. Cringe also stays up while
        // boogerCounter is above zero, and Boogered shows it beside the booger overlay.
        idleObject.SetActive(_sprite == Sprite.Idle && !passthrough);
        attackObject.SetActive(_sprite == Sprite.Attack);
        cringeObject.SetActive((_sprite == Sprite.Cringe || _sprite == Sprite.Boogered || boogerCounter > 0) && !passthrough);
        // The hiding sprites ignore _sprite: hidingObject covers turnsHidden 0 and 1, and
        // hiding2Object covers 2 and above.
        hidingObject.SetActive(passthrough && turnsHidden < 2);
        hiding2Object.SetActive(passthrough && turnsHidden >= 2);
        hurtObject.SetActive(_sprite == Sprite.Hurt);
        primedObject.SetActive(_sprite == Sprite.Prime);
        boogerObject.SetActive(_sprite == Sprite.Boogered);
    }

    public override bool CanAttack()
    {
        // CanAttack and CanSpell are exact opposites over passthrough.
        return !passthrough;
    }

    public override bool CanSpell()
    {
        if (passthrough) return true;
        return false;
    }

    private bool Reveal()
    {
        // Rises on every call, even when the enemy is not hidden and false is returned.
        turnsMade++;
        if (passthrough)
        {
            // Example: starting at 0, calls go 0 to 1 (last branch) and then 1 to 2 (middle
            // branch, which swaps in hiding2Object). Then this branch resets to 0 and surfaces.
            // Starting at 1 skips the first step.
            if (turnsHidden >= 2)
            {
                turnsHidden = 0;
                // Cleared before AnimateReveal so its mid-animation TurnOnSprite(Idle) shows the
                // idle body.
                passthrough = false;
                AnimateReveal();
            }
            else if (turnsHidden == 1)
            {
                // Incremented before TurnOnSprite so hiding2Object replaces hidingObject right
                // away.
                turnsHidden++;
                float r = UnityEngine.Random.Range(0.55f, 0.75f);
                // Kill(true) completes the running tween before killing it, so its end state lands
                // before the new sequence starts.
                AnimTween.Kill(true);
                TurnOnSprite(Sprite.Hiding);
                var seq = DOTween.Sequence();
                seq.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f * r));
                seq.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f * r));
                var loop = DOTween.Sequence();
                loop.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f * r));
                loop.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * r));
                // The int.MaxValue loop count keeps the pulse going until the next Kill.
                loop.SetLoops(int.MaxValue).SetId(tweenID);
                var seq2 = DOTween.Sequence();
                seq2.Append(seq);
                seq2.Append(loop);
                seq2.SetId(tweenID);
                AnimTween = seq2;
            }
            else
            {
                turnsHidden++;
                AnimTween.Kill(true);
                TurnOnSprite(Sprite.Hiding);
                var seq = DOTween.Sequence();
                seq.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.15f));
                seq.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.67f, 1f), 0.15f));
                // Hands back to the idle loop. While hidden, its TurnOnSprite calls keep idle and
                // cringe off and leave the hiding sprite showing.
                seq.AppendCallback(() =>
                {
                    AnimateIdle();
                });
                seq.SetId(tweenID);
                AnimTween = seq;
            }
            // true reports the hidden turn as used; false means nothing happened.
            return true;
        }

        return false;
    }

    public override void Hurt(float damage, Enemy.AttackImmunity _immunity = Enemy.AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1)
    {
        // Any hit cancels a pending prime first.
        Unprime(true);
        // Only a hit taken above ground plays the hurt animation and picks a start count.
        // Random.Range with ints excludes the upper bound, so the count is 0 or 1. Hits while
        // already hidden keep the current count.
        if (!passthrough)
        {
            AnimateHurt();
            turnsHidden = UnityEngine.Random.Range(0, 2);
        }
        passthrough = true;
        // Zeroed so the base Hurt still receives immunity, status effect and column but removes no
        // health.
        damage = 0f;
        base.Hurt(damage, _immunity, _status_effect, _column);
        List<Enemy> digdigs = new List<Enemy>();
        // The scan includes this enemy, which is now hidden. The first DigDig still above ground
        // ends the method, and no one dies. Example: with two DigDigs, one already hidden, a hit
        // on the other hides it, and both are killed.
        for (short e = 0; e < app.model.enemies.Count; e++)
        {
            if (app.model.enemies[e].enemyName == EnemyName.DigDig)
            {
                if (!app.model.enemies[e].passthrough)
                {
                    return;
                }
                digdigs.Add(app.model.enemies[e]);
            }
        }
        // Killing only after the full scan means none die unless all are hidden.
        for (short e = 0; e < digdigs.Count; e++)
        {
            digdigs[e].DeathGibs();
            digdigs[e].timeToDie();
        }
    }

    public override void AnimateIdle()
    {
        // r scales the loop durations by 1.25 to 1.5, so instances don't bob in step.
        float r = UnityEngine.Random.Range(1.25f, 1.5f);
        AnimTween.Kill(true);
        var seq = DOTween.Sequence();
        seq.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f));
        var loop = DOTween.Sequence();
        // Each cycle flips between the idle and cringe frames, giving a two-frame bob.
        loop.AppendCallback(delegate ()
        {
            TurnOnSprite(Sprite.Idle);
        })
    .Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * r).SetEase(Ease.InQuad))
    .Append(enemySprites.transform.DOScale(new Vector3(1.125f, 0.889f, 1f), 0.2f * r).SetEase(Ease.InQuad))
    .AppendCallback(delegate ()
    {
        TurnOnSprite(Sprite.Cringe);
    })
    .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * r))
    .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f * r).SetEase(Ease.InQuad)).SetLoops(int.MaxValue);
        var seq2 = DOTween.Sequence();
        seq2.Append(seq);
        seq2.Append(loop);
        seq2.SetId(tweenID);
        AnimTween = seq2;
    }

    public void AnimateReveal()
    {
        AnimTween.Kill(true);
        var seq = DOTween.Sequence();
        // Durations go through AttackAnimTime, like the attack. The idle body reappears at the
        // flattened 2 by 0.25 frame.
        seq.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), AttackAnimTime(0.1f)).SetEase(Ease.InQuad));
        seq.Append(enemySprites.transform.DOScale(new Vector3(2f, 0.25f, 1f), AttackAnimTime(0.2f)).SetEase(Ease.InOutQuad));
        seq.AppendCallback(delegate ()
        {
            TurnOnSprite(Sprite.Idle);
        });
        seq.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), AttackAnimTime(0.2f)).SetEase(Ease.OutQuad));
        seq.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.3f)).SetEase(Ease.InQuad));
        seq.AppendCallback(delegate ()
        {
            AnimateIdle();
        });
        seq.SetId(tweenID);
        AnimTween = seq;
    }

    public override void AnimatePrime()
    {
        float r = UnityEngine.Random.Range(.75f, 1f);
        AnimTween.Kill(true);
        var seq = DOTween.Sequence();
        seq.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f * r))
        .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f * r))
        .AppendCallback(delegate ()
        {
            // The primed sprite appears only after the two squashes; the loop then pulses it.
            TurnOnSprite(Sprite.Prime);
        });
        var loop = DOTween.Sequence();
        loop.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f * r))
        .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * r)).SetLoops(int.MaxValue).SetId(tweenID);

        var seq2 = DOTween.Sequence();
        seq2.Append(seq);
        seq2.Append(loop);
        seq2.SetId(tweenID);
        AnimTween = seq2;
    }

    public override void AnimateBoogered()
    {
        AnimTween.Kill(true);
        // Reset after the kill so the stretch starts from rest.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.Boogered);
        var seq = DOTween.Sequence();
        seq.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), .1f));
        seq.Append(enemySprites.transform.DOScale(Vector3.one, .3f));
        var loop = DOTween.Sequence();
        loop.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), .5f));
        loop.Append(enemySprites.transform.DOScale(Vector3.one, .3f)).SetLoops(int.MaxValue);
        var seq2 = DOTween.Sequence();
        seq2.Append(seq);
        seq2.Append(loop);
        seq2.SetId(tweenID);
        AnimTween = seq2;
    }

    public override void AnimateAttack()
    {
        AnimTween.Kill(true);
        var seq = DOTween.Sequence();
        // Returns the sprite holder to unit scale and its local origin before winding up.
        seq.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).Join(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), AttackAnimTime(0.15f)))
            .Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f)))
            .Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f)))
            .AppendCallback(delegate ()
            {
                TurnOnSprite(Sprite.Attack);
            })
            .AppendCallback(delegate ()
            {
                MakeBullet();
            })
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y)));
        seq.AppendCallback(delegate ()
        {
            base.AnimateAttack();
        });
        // EndEvent fires after the base attack animation and a pause, then the idle loop resumes.
        seq.AppendInterval(AttackAnimTime(.5f)).AppendCallback(delegate ()
        {
            app.controller.eventsController.EndEvent();
        }).AppendCallback(delegate ()
        {
            AnimateIdle();
        });
        AnimTween = seq;
    }

    public override void AnimateHurt()
    {
        AnimTween.Kill(true);
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.Hurt);
        var seq = DOTween.Sequence();
        // The rotations add -32 and then +32 degrees on x, so the net tilt is zero.
        seq.Append(enemySprites.transform.DOScale(new Vector3(.5714f, 1.75f, 1f), .1f).SetEase(Ease.OutQuad))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.75f, .5714f, 1f), .1f))
            .AppendCallback(delegate ()
            {
                // When called from Hurt, passthrough is already set by now, so the hiding sprite
                // shows instead of the idle body.
                TurnOnSprite(Sprite.Hiding);
            })
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
            .Append(enemySprites.transform.DOScale(Vector3.one, .3f)).SetId(tweenID);
        // DoneHurting waits for the whole sequence, not just the sprite change.
        seq.OnComplete(delegate ()
        {
            DoneHurting();
        });
        AnimTween = seq;
    }
}
