/*
 * An enemy that patrols sideways across battlefield columns 0 to 2 and attacks after moving or
 * priming. CanMove flips moveDirection at the edges, or when the next cell in its own layer is
 * taken, before MoveToSide steps there. MoveToSide sets trytoattack so that CanAttack can pass,
 * and AnimateAttack clears it again. Hurt applies no damage: it shifts the enemy to a random free
 * neighbouring column and calls Resisted. Each Animate method kills the current AnimTween and
 * stores a new DOTween sequence in it, and TurnOnSprite chooses which child object is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
public class PeepEyeEnemy : Enemy
{
    /// <summary>
    /// Current patrol direction, read by CanMove and MoveToSide; CanMove changes it in place, so it
    /// carries over between turns.
    /// </summary>
    public MoveDirection moveDirection;
    public enum MoveDirection
    {
        Left,
        Right
    }

    public GameObject idleObject;
    public GameObject cringeObject;
    public GameObject primedObject;
    public GameObject attackObject;
    public GameObject boogerObject;
    /// <summary>
    /// Set by MoveToSide and cleared in AnimateAttack; together with primed it decides whether
    /// CanAttack can return true.
    /// </summary>
    private bool trytoattack;

    public override void Init()
    {
        base.Init();
        turns = 1;
        // The Attack reaction is registered with the CanAttack and Primed flags combined, while
        // the Prime reaction below uses CanAttack alone.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToSide, EnemyReaction.ReactionCause.Moving));
    }

    public enum Sprite
    {
        Idle,
        Cringe,
        Prime,
        Attack,
        Booger
    }
    public void TurnOnSprite(Sprite _sprite)
    {
        // While boogerCounter is above zero, the requested sprite is ignored for idle, prime and
        // attack, and only the cringe and booger objects show. For example,
        // TurnOnSprite(Sprite.Attack) with boogerCounter 2 leaves only those two active.
        idleObject.SetActive(_sprite == Sprite.Idle && boogerCounter == 0);
        cringeObject.SetActive(_sprite == Sprite.Cringe || _sprite == Sprite.Booger || boogerCounter > 0);
        primedObject.SetActive(_sprite == Sprite.Prime && boogerCounter == 0);
        attackObject.SetActive(_sprite == Sprite.Attack && boogerCounter == 0);
        boogerObject.SetActive(_sprite == Sprite.Booger || boogerCounter > 0);
    }
    public override bool CanAttack()
    {
        if (base.CanAttack())
        {
            // Both the base check and one of the two flags must hold; a fresh enemy that has
            // neither moved nor primed cannot attack.
            if(trytoattack || primed)
                return true;
        }
        return false;
    }
    public override bool CanMove()
    {
        if (base.CanMove())
        {
            // Facing outward at an edge flips the direction, so position.x + direction below
            // always stays within 0 to 2. The (int + 1) % 2 toggle works because the enum has
            // exactly the two values 0 and 1.
            if ((position.x == 0 && moveDirection == MoveDirection.Left) || (position.x == 2 && moveDirection == MoveDirection.Right))
            {
                moveDirection = (MoveDirection)(((int)moveDirection + 1) % 2);
            }

            int direction = 1;
            if (moveDirection == MoveDirection.Left)
                direction = -1;

            // If the neighbour cell in this enemy's own layer (ground or air) is occupied, the
            // direction flips and the move is refused for now. Example: at x 1 facing Right with x
            // 2 taken, moveDirection becomes Left and false is returned.
            if ((enemyType == EnemyType.Ground && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x + direction, position.y]].owner_ground != null)
                || (enemyType == EnemyType.Flying && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x + direction, position.y]].owner_air != null))
            {
                moveDirection = (MoveDirection)(((int)moveDirection + 1) % 2);
                return false;
            }
            else return true;
        }
        return false;
    }
    public virtual bool MoveToSide()
    {
        // This assumes CanMove has already corrected the direction, because the index is not
        // bounds-checked here.
        trytoattack = true;
        if (moveDirection == MoveDirection.Left)
        {
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x - 1, position.y]);
            turnsMade++;
            return true;
        }
        else if (moveDirection == MoveDirection.Right)
        {
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x + 1, position.y]);
            turnsMade++;
            return true;
        }
        return false;
    }
    public override void AnimateIdle()
    {
        // Kill(true) completes the previous tween before the new sequence is built, so it cannot
        // keep driving the same transform.
        AnimTween.Kill(true);
        AnimTimeSeed();
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() =>
        {
            TurnOnSprite(Sprite.Idle);
        }).Append(enemySprites.transform.DOScale(Vector3.one, 0.15f));
        Sequence sequence2 = DOTween.Sequence();
        // Loop body: a squash, then a stretch. The hop inserted at 0.35 rises partway through the
        // stretch, and the final Join lands Y back at 0 as the scale resets.
        sequence2.Append(
           enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), AnimTime(0.2f)).SetEase(Ease.InQuad))
           .Append(enemySprites.transform.DOScale(new Vector3(0.91f, 1.1f, 1f), AnimTime(0.3f)).SetEase(Ease.InQuad)).Insert(AnimTime(0.35f),enemySprites.transform.DOLocalMoveY(0.25f,AnimTime(0.15f)).SetEase(Ease.InQuad))
           .Append(enemySprites.transform.DOScale(Vector3.one, AnimTime(0.15f)).SetEase(Ease.InQuad))
            .Join(enemySprites.transform.DOLocalMoveY(0,AnimTime(0.15f)).SetEase(Ease.InQuad)).SetLoops(int.MaxValue);
        Sequence sequence3 = DOTween.Sequence();
        // The one-shot sprite switch runs first, then the looping bob; tweenID tags the outer
        // sequence.
        sequence3.Append(sequence).Append(sequence2).SetId(tweenID);
        AnimTween = sequence3;


    }

    public override void AnimatePrime()
    {
        AnimTween.Kill(true);
        AnimTimeSeed();
        Sequence sequence = DOTween.Sequence();
        // Two quick squashes play before the switch to the prime sprite, then the crouch pulse
        // loops until another animation kills it.
        sequence.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f))
            .AppendCallback(() => { TurnOnSprite(Sprite.Prime); });
        Sequence sequence2 = DOTween.Sequence();
        sequence2.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), AnimTime(0.15f))).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f),AnimTime(0.2f)))
            .SetLoops(int.MaxValue).SetId(tweenID);
        Sequence sequence3 = DOTween.Sequence();
        sequence3.Append(sequence).Append(sequence2).SetId(tweenID);
        AnimTween = sequence3;

    }
    public override void AnimateAttack()
    {
        AnimTween.Kill(true);
        
        // After this attack, CanAttack again needs either primed or a new move.
        trytoattack = false;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 1f, 0.8f), AttackAnimTime(0.3f))).AppendCallback(() => { TurnOnSprite(Sprite.Prime); }).AppendInterval(AttackAnimTime(0.15f))
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)));
        // The starting world position is saved so that the return leg can restore its Z.
        Vector3 initialPosition = enemySprites.transform.position;

        Sequence sequence2 = DOTween.Sequence();
        // If the object at this column is shielding, the lunge stops at that object's Z plus 0.4
        // with a higher arc; otherwise it stops at bumboHurt's Z plus 0.4. In both cases
        // base.AnimateAttack runs at the moment of contact.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            sequence2.AppendCallback(() => { TurnOnSprite(Sprite.Attack); }).Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(AttackAnimTime(0.175f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                    .AppendCallback(() => { base.AnimateAttack(); });

        }
        else
        {
            sequence2.AppendCallback(() => { TurnOnSprite(Sprite.Attack); }).Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(AttackAnimTime(0.175f), enemySprites.transform.DOMoveY(0, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                    .AppendCallback(() => { base.AnimateAttack(); });
        }
        // Duration() is read after the return Append and Join are already added, so the final fall
        // to Y 0 occupies the last 0.1 of the return. EndEvent runs before AnimateIdle replaces
        // this tween.
        sequence2.AppendCallback(() =>
        {
            TurnOnSprite(Sprite.Cringe);
        }).Append(enemySprites.transform.DOMoveZ(initialPosition.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).
        Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(sequence2.Duration() - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0, AttackAnimTime(0.1f)).SetEase(Ease.InQuad)).AppendCallback(() =>
        {
            app.controller.eventsController.EndEvent();
        }).AppendCallback(() => { AnimateIdle(); });
        AnimTween = sequence2;
    }

    public override void AnimateBoogered()
    {
        AnimTween.Kill(true);
        AnimTimeSeed();
        // The scale is reset first because the killed tween may have left the transform squashed.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.Booger);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(enemySprites.transform.DOScale(new Vector3(.5f, 2f, 1f), .1f))
            .Append(enemySprites.transform.DOScale(Vector3.one, .3f));
        Sequence sequence2 = DOTween.Sequence();

        // A slow breathing loop that follows the single stretch pop.
        sequence2.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), .5f))
            .Append(enemySprites.transform.DOScale(Vector3.one, .3f)).SetLoops(int.MaxValue);
        Sequence sequence3 = DOTween.Sequence();
        sequence3.Append(sequence).Append(sequence2).SetId(tweenID);
        AnimTween = sequence3;
    }

    public override void AnimateHurt()
    {
        // The two rotations of -32 and +32 are LocalAxisAdd, so the tilt nets to zero by the end.
        // DoneHurting runs only when the sequence completes.
        AnimTween.Kill(true);
        enemySprites.transform.localScale = Vector3.one;
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() =>
        {
            TurnOnSprite(Sprite.Cringe);
        }).Append(enemySprites.transform.DOScale(new Vector3(.5714f, 1.75f, 1f), HurtAnimTime(.1f)).SetEase(Ease.OutQuad)
        ).Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), HurtAnimTime(.1f), RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)).Append(enemySprites.transform.DOScale(new Vector3(1.75f, .5714f, 1f), HurtAnimTime(.1f)))
         .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), HurtAnimTime(.1f), RotateMode.LocalAxisAdd)).Append(enemySprites.transform.DOScale(Vector3.one, HurtAnimTime(.3f))).SetId(tweenID)
         .OnComplete(() => { DoneHurting(); });
        AnimTween = sequence;
    }

    public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effects = null, int _column = -1)
    {
        List<int> possibleDirections = new List<int>();
        if (position.x > 0 && ColumnFree(position.x - 1))
            possibleDirections.Add(-1);
        if (position.x < 2 && ColumnFree(position.x + 1))
            possibleDirections.Add(1);
        // Instead of taking damage the enemy steps to a random free neighbouring column: at x 0 only +1
        // is possible, at x 2 only -1, in the middle either.
        if (possibleDirections.Count > 0)
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x + possibleDirections[Random.Range(0, possibleDirections.Count)], position.y]);
        // Resisted runs whether or not a step happened; with both neighbours blocked the enemy
        // simply stays where it is.
        Resisted();
    }

    private bool ColumnFree(int _x)
    {
        // Only this enemy's own layer is checked, so a cell holding an enemy in the other layer
        // still counts as free.
        var cell = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, position.y]];
        return !((enemyType == EnemyType.Ground && cell.owner_ground != null) || (enemyType == EnemyType.Flying && cell.owner_air != null));
    }
}
