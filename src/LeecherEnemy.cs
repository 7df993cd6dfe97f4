/*
 * Alternates a one-turn enemy between an attack turn and a spell turn that drains mana. The
 * timeToAttack flag decides which of CanAttack and CanSpell is true. AnimateAttack clears it and
 * Leech sets it again, so the two kinds of turn take turns. Init swaps the inherited reactions for
 * three of its own: attack once primed, prime when able to attack, and leech when able to cast.
 * Leech plays a squash-and-stretch windup, calls ManaDrain partway through, then returns to idle.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class LeecherEnemy : TadoEnemy
{
    /// <summary>
    /// True means the next turn is an attack. False means it is a Leech spell.
    /// </summary>
    private bool timeToAttack = true;
    public override void Init()
    {
        base.Init();
        turns = 1;
        enemyName = EnemyName.Leechling;
        timeToAttack = true;
        // Drops the reactions registered by base.Init, so only the three below are held in the
        // list.
        reactions.Clear();
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, Leech, EnemyReaction.ReactionCause.Nothing));
    }
    public override bool CanAttack()
    {
        return timeToAttack;
    }
    public override bool CanSpell()
    {
        return !timeToAttack;
    }
    public override void AnimateAttack()
    {
        // Flipped before the base animation runs, so the following turn reports CanSpell instead
        // of CanAttack.
        timeToAttack = false;
        base.AnimateAttack();
    }

    public bool Leech()
    {
        turnsMade++;
        // Set back at once, so after this spell the next turn is an attack again.
        timeToAttack = true;
        // Kill(true) completes the running tween before it is replaced, so its callbacks and final
        // scale apply first.
        AnimTween.Kill(true);
        TurnOnSprite(Sprite.prime, true);
        Sequence windup_tween = DOTween.Sequence();
        windup_tween.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
            .AppendCallback(() => { TurnOnSprite(Sprite.prime, true); })
            .Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.6666f, 1), AttackAnimTime(0.2f)).SetEase(Ease.InOutQuad))
            .AppendCallback(() => { TurnOnSprite(Sprite.attack2, true); })
            .Append(enemySprites.transform.DOScale(new Vector3(0.6666f, 1.5f, 1), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => { ManaDrain(); })
        .AppendCallback(() => { TurnOnSprite(Sprite.idle1, true); })
        .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => { AnimateIdle(); });

        // Stored so the next animation can kill this sequence.
        AnimTween = windup_tween;
        return true;
    }

    public override void OnTadoDeath()
    {
    }
}
