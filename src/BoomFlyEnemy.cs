/*
 * Runs an enemy that shuttles along its battlefield column, where Forward raises y toward row 2,
 * the only row it attacks from. CanMove both tests the next cell and rewrites moveDirection,
 * turning at the grid ends and at occupied cells, and MoveToFront then steps one row that way; an
 * attack sets Back so the enemy retreats afterwards. Each state animation kills the shared
 * AnimTween and builds a DOTween sequence tagged tweenID, while the wing loop lives in AnimWings.
 * TurnOnSprite chooses the visible sprites and places the crown; on death the enemy explodes,
 * damaging the player or a shield only from row 2.
 */
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class BoomFlyEnemy : Enemy
{
    /// <summary>
    /// Rocked by AnimateWings; TurnOnSprite parents the crown to it so the crown rocks too.
    /// </summary>
    public GameObject anchor;
    public GameObject wings1;
    public GameObject wings2;
    public GameObject booger;
    public EnemySprite idle;
    public EnemySprite hurt;
    public EnemySprite attack;
    public EnemySprite prime;
    public EnemySprite dead;
    private EnemySprite currentSprite;
    /// <summary>
    /// Read by CanAttack and MoveToFront; only CanMove, Init and AnimateAttack change it.
    /// </summary>
    public MoveDirection moveDirection;

    /// <summary>
    /// Kept apart from AnimTween, so state animations that kill AnimTween leave the wings running.
    /// </summary>
    Sequence AnimWings;

    /// <summary>
    /// boogered has no EnemySprite field; TurnOnSprite shows idle plus the booger overlay for it.
    /// </summary>
    public enum Sprite
    { idle, hurt, attack, prime, boogered, dead }
    public enum MoveDirection
    { Back, Forward }

    public override void Init()
    {
        AnimWings.Kill(true);

        base.Init();
        moveDirection = MoveDirection.Forward;
        turns = 1;
        // Each reaction pairs ReactionCause flags with an effect and the cause it sets: primed in
        // the front row with attack possible runs Attack, the same flags without Primed run Prime,
        // and being able to move runs MoveToFront.
        reactions.Add(new EnemyReaction(
                (EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed | EnemyReaction.ReactionCause.InFrontRow),
                new EnemyReaction.Effect(Attack),
                EnemyReaction.ReactionCause.Attacking
            ));
        reactions.Add(new EnemyReaction(
                (EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow),
                new EnemyReaction.Effect(Prime),
                EnemyReaction.ReactionCause.Primed
            ));
        reactions.Add(new EnemyReaction(
            (EnemyReaction.ReactionCause.CanMove),
            new EnemyReaction.Effect(MoveToFront),
            EnemyReaction.ReactionCause.Moving
        ));
        AnimateWings();
    }
    public override bool CanAttack()
    {
        // After an attack moveDirection is Back, so this stays false until CanMove turns the enemy
        // Forward again.
        if (position.y == 2 && moveDirection == MoveDirection.Forward)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Can reverse moveDirection as a side effect, so MoveToFront must come after it to step the
    /// new way. A neighbour blocks when owner_ground (for Ground) or owner_air (for Flying) is set.
    /// </summary>
    public override bool CanMove()
    {
        if (base.CanMove())
        {
            if (moveDirection == MoveDirection.Forward)
            {
                // Blocked ahead: turn Back and allow the step only if a free cell is behind.
                // Example: Flying at y 1 with air at y 2 taken and y 0 free gives Back and true,
                // so MoveToFront goes to y 0.
                if (position.y != 2 && ((enemyType == EnemyType.Ground && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]].owner_ground != null) || (enemyType == EnemyType.Flying && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]].owner_air != null)))
                {
                    moveDirection = MoveDirection.Back;
                    if (position.y == 0 || ((enemyType == EnemyType.Ground && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y - 1]].owner_ground != null) || (enemyType == EnemyType.Flying && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y - 1]].owner_air != null)))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Blocked behind or at row 0: turn Forward and allow only if not at row 2 with a
                // free cell ahead; with both sides blocked it still flips and returns false.
                if (position.y == 0 || ((enemyType == EnemyType.Ground && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y - 1]].owner_ground != null) || (enemyType == EnemyType.Flying && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y - 1]].owner_air != null)))
                {
                    moveDirection = MoveDirection.Forward;
                    if (position.y == 2 || ((enemyType == EnemyType.Ground && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]].owner_ground != null) || (enemyType == EnemyType.Flying && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]].owner_air != null)))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// No checks of its own; it trusts CanMove to have approved the step and counts it in
    /// turnsMade.
    /// </summary>
    public override bool MoveToFront()
    {
        if (moveDirection == MoveDirection.Forward)
        {
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]);
            turnsMade++;
            return true;
        }
        else if (moveDirection == MoveDirection.Back)
        {
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x, position.y - 1]);
            turnsMade++;
            return true;
        }
        return false;
    }
    public void AnimateWings()
    {
        // Starts every call from wings1 shown and no older wing sequence.
        AnimWings.Kill(true);
        wings1.SetActive(true);
        wings2.SetActive(false);

        Sequence Wing1 = DOTween.Sequence();
        // Each flap frame lasts 0.113 s, a 0.226 s cycle; the anchor below rocks to 260 and back
        // to 270 degrees on X, 4.33 s each way.
        Wing1.AppendInterval(0.113f)
            .AppendCallback(() => wings1.SetActive(false))
            .AppendCallback(() => wings2.SetActive(true))
            .AppendInterval(0.113f)
            .AppendCallback(() => wings1.SetActive(true)).
            AppendCallback(() => wings2.SetActive(false))
            .SetLoops(int.MaxValue);

        Sequence Wing2 = DOTween.Sequence();
        Wing2
            .Append(anchor.transform.DOLocalRotate(new Vector3(260, 270, 90), 4.33f, RotateMode.Fast))
            .Append(anchor.transform.DOLocalRotate(new Vector3(270, 270, 90), 4.33f, RotateMode.Fast))
            .SetLoops(int.MaxValue);

        Sequence SeqWings = DOTween.Sequence();
        // Both loops start at 0 under one parent whose id is tweenID plus "_wings".
        SeqWings.Append(Wing1).Insert(0f, Wing2).SetId(tweenID + "_wings");
        AnimWings = SeqWings;
    }

    public override void AnimateIdle()
    {
        // Random per call, so idle periods differ; it stretches both the cycle length and each
        // tween's duration.
        float ratio = UnityEngine.Random.Range(1.75f, 2.25f);
        AnimTween.Kill(true);

        Sequence SeqSprite = DOTween.Sequence();
        SeqSprite
            .AppendCallback(() => TurnOnSprite(Sprite.idle, true));

        Sequence SeqPosition = DOTween.Sequence();
        SeqPosition
            .Append(enemySprites.transform.DOLocalMove(new Vector3(0.1f, 1.168065f, -0.1f), 0.15f));

        float time = 8f * ratio;
        Sequence SeqShake = DOTween.Sequence();
        SeqShake
            .Append(enemySprites.transform.DOLocalMoveX(-0.1f, time / 2).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOLocalMoveX(0.1f, time / 2).SetEase(Ease.InOutQuad));
        // With ratio 2, time is 16: X sways 8 s each way, and the nine passes (i 0, 2, ..., 16)
        // start a dip or a rise every 16/18 ≈ 0.889 s, each lasting 0.889 × 2 ≈ 1.78 s.
        int shakeTimes = 18;
        for (short i = 0; i < shakeTimes; i += 2)
        {
            float singleShakeTime = time / shakeTimes;
            SeqShake
            .Insert(i * singleShakeTime, enemySprites.transform.DOLocalMoveY(1.068065f, (singleShakeTime) * ratio).SetEase(Ease.InOutQuad))
            .Insert((i * singleShakeTime) + singleShakeTime, enemySprites.transform.DOLocalMoveY(1.168065f, (singleShakeTime) * ratio).SetEase(Ease.InOutQuad));
        }
        // Runs only for i 0: Z goes to 0.1 at 0 and to -0.1 at time/2.
        for (short i = 0; i < 2; i += 2)
        {
            float singleShakeTime = time / 2;
            SeqShake
            .Insert(i * singleShakeTime, enemySprites.transform.DOLocalMoveZ(0.1f, (singleShakeTime) * ratio).SetEase(Ease.InOutQuad))
            .Insert((i * singleShakeTime) + singleShakeTime, enemySprites.transform.DOLocalMoveZ(-0.1f, (singleShakeTime) * ratio).SetEase(Ease.InOutQuad));
        }
        SeqShake.SetLoops(int.MaxValue);

        Sequence seq = DOTween.Sequence();
        seq.Append(SeqSprite).Insert(0f, SeqPosition).Insert(0.15f, SeqShake).SetId(tweenID);
        AnimTween = seq;
    }
    public override void AnimatePrime()
    {
        // At ratio 1 a breathing cycle is 0.133 + 0.233 = 0.366 s; it is appended, so it begins
        // only after the 0.2 s squash and sprite swap.
        float ratio = UnityEngine.Random.Range(0.75f, 1.25f);
        AnimTween.Kill(true);

        Sequence SeqSprite = DOTween.Sequence();
        SeqSprite
            .Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1.0f), 0.2f))
            .AppendCallback(() => TurnOnSprite(Sprite.prime, true));

        Sequence SeqPosition = DOTween.Sequence();
        SeqPosition
            .Append(enemySprites.transform.DOScale(Vector3.one, (0.133f) * ratio))
            .Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1.0f), (0.233f) * ratio))
            .SetLoops(int.MaxValue);

        Sequence seq = DOTween.Sequence();
        seq.Append(SeqSprite).Append(SeqPosition).SetId(tweenID);
        AnimTween = seq;
    }
    public override void AnimateAttack()
    {
        // Turning Back before the hit makes the next CanMove retreat from row 2.
        moveDirection = MoveDirection.Back;
        AnimateMelee();
    }
    public override void AnimateMelee()
    {
        AnimTween.Kill(true);

        Sequence SeqSprite = DOTween.Sequence();
        SeqSprite
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0f, 1.068065f, 0f), AttackAnimTime(0.15f)))
            .AppendCallback(() => TurnOnSprite(Sprite.idle, true));

        // World position taken before the lunge, used as the return target.
        Vector3 originalPosition = enemySprites.transform.position;

        Sequence SeqPosition = DOTween.Sequence();
        SeqPosition
            .AppendInterval(AttackAnimTime(0.3f))
            .AppendCallback(() => TurnOnSprite(Sprite.attack, true))
            .AppendInterval(AttackAnimTime(0.1f))
            .AppendCallback(() => TurnOnSprite(Sprite.prime, true))
            .AppendInterval(AttackAnimTime(0.2f));

        Sequence SeqPosition2 = DOTween.Sequence();
        // Lunges at this column's shield when it is shielding, else at the player, offset 0.4 on Z
        // from the target and dipping to Y 0 or 0.1 respectively; base.AnimateAttack fires only
        // after the approach.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            SeqPosition2
                .AppendInterval(AttackAnimTime(0.375f))
                .Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
                .Insert(
                    AttackAnimTime(0.475f),
                    enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                .AppendCallback(() => base.AnimateAttack());
        }
        else
        {
            SeqPosition2
                .AppendInterval(AttackAnimTime(0.375f))
                .Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
                .Insert(
                    AttackAnimTime(0.475f),
                    enemySprites.transform.DOMoveY(0.0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                .AppendCallback(() => base.AnimateAttack());
        }
        // Duration(true) is read after the return Z tween and rise are added, so the last descent
        // is placed to end with the Z return; EndEvent then fires before idle resumes.
        SeqPosition2
            .Append(enemySprites.transform.DOMoveZ(originalPosition.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
            .Join(enemySprites.transform.DOMoveY(1.25f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
            .Insert(
                SeqPosition2.Duration(true) - AttackAnimTime(0.1f),
                enemySprites.transform.DOMoveY(originalPosition.y, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
            .AppendInterval(AttackAnimTime(0.5f))
            .AppendCallback(() => app.controller.eventsController.EndEvent())
            .AppendCallback(() => AnimateIdle());

        // Only this sequence is stored, so it is what the next animation kills.
        AnimTween = SeqPosition2;
    }
    public override void AnimateBoogered()
    {
        AnimTween.Kill(true);
        // Clears scale left by a killed squash; the splat squashes to (0.5, 1, 2) for 0.1 s,
        // relaxes over 0.3 s, and from 0.15 s drips between Y 1.068065 and 1.1 in a loop.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.boogered, true);
        app.view.gibsView.Gibs(transform.position + new Vector3(0, 1.1f, 0f), GibsView.Size.Normal, new List<GibsView.Type>(new[]{
            GibsView.Type.Boogers,
            GibsView.Type.SplurtBoogers
        }));
        Sequence SeqScale = DOTween.Sequence();
        SeqScale
            .Append(enemySprites.transform.DOScale(new Vector3(0.5f, 1f, 2f), 0.1f))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

        Sequence SeqPosition = DOTween.Sequence();
        SeqPosition
            .Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.1f, 0f), 0.15f));

        Sequence SeqDrip = DOTween.Sequence();
        SeqDrip
            .Insert(0f, enemySprites.transform.DOLocalMoveY(1.068065f, 0.2f).SetEase(Ease.InOutQuad))
            .Insert(0.2f, enemySprites.transform.DOLocalMoveY(1.1f, 0.2f).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);

        Sequence SeqTweenWhole = DOTween.Sequence();
        SeqTweenWhole
            .Append(SeqScale)
        .Insert(0f, SeqPosition)
        .Insert(0.15f, SeqDrip)
            .SetId(tweenID);

        AnimTween = SeqTweenWhole;
    }
    public override void AnimateHurt()
    {
        AnimTween.Kill(true);

        // The sprite shown before may have been left mid-squash by the killed tween.
        currentSprite.spriteObject.transform.localScale = Vector3.one;
        Sequence SeqTween = DOTween.Sequence();
        // Scale factors are reciprocal (0.5714 × 1.75 ≈ 1) and the LocalAxisAdd tilts cancel (-32
        // then +32), so the sprite ends at its start pose before DoneHurting.
        SeqTween
            .AppendCallback((() => TurnOnSprite(Sprite.hurt, true)))
            .Append(hurt.spriteObject.transform.DOScale(new Vector3(0.5714f, 1f, 1.75f), 0.1f).SetEase(Ease.OutQuad))
            .Join(hurt.spriteObject.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Append(hurt.spriteObject.transform.DOScale(new Vector3(1.75f, 1f, 0.5714f), 0.1f))
            .Join(hurt.spriteObject.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
            .Append(hurt.spriteObject.transform.DOScale(Vector3.one, 0.3f))
            .SetId(tweenID)
            .OnComplete(() => DoneHurting());

        AnimTween = SeqTween;
    }

    public override void timeToDie()
    {
        AnimTween.Kill(true);

        // Dead sprite, a 0.17 s wobble and gibs 1 above come first; explosion callbacks are
        // appended after them.
        Sequence SeqTween = DOTween.Sequence();
        SeqTween
            .AppendCallback(() => TurnOnSprite(Sprite.dead, true))
            .Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1.0f), 0.1f))
            .Append(enemySprites.transform.DOScale(new Vector3(0.95f, 1.05f, 1.0f), 0.07f))
            .AppendCallback(
                () => app.view.gibsView.Gibs(transform.position + new Vector3(0f, 1f, 0f), gibsDeadSize, gibsDeadTypes)
            );

        if (championType != ChampionType.DeathDamage)
        {
            // Row 2 gives 1; y 0 gives 0.1 and y 1 gives 0.2.
            float shake_amount = position.y == 2 ? 1f : (((float)position.y * 0.1f) + 0.1f);
            // Pulled from the "Status Effects" pool 0.2 off the sprite on Z, rotated -90 on X, and
            // deactivated here; it is reached only through the explode callbacks.
            BoomView boomView = PoolManager.Pools["Status Effects"].Spawn("Boom", enemySprites.transform.position - new Vector3(0f, 0f, 0.2f), Quaternion.Euler(new Vector3(-90f, 0f, 0f))).GetComponent<BoomView>();
            boomView.gameObject.SetActive(false);
            if (position.y == 2)
            {
                // Front row: unshielded, the player takes -0.5 through TakeDamage; shielded, the
                // shield takes 1 damage with a small blast. Other rows only get the small blast.
                if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
                {
                    SeqTween
                    .AppendCallback(() => boomView.Explode(0, shake_amount))
                    .AppendCallback(() => app.controller.TakeDamage(-0.5f, this));
                }
                else
                {
                    SeqTween
                    .AppendCallback(() => boomView.SmallExplode(0, 0.1f))
                    .AppendCallback(() => app.view.shitView.availableShit[battlefield_position.x].shieldDamage(1));
                }
            }
            else
            {
                SeqTween
                    .AppendCallback(() => boomView.SmallExplode(0, 0.1f));
            }
        }
        // base.timeToDie waits until every appended callback has fired.
        SeqTween
            .SetId(tweenID)
            .OnComplete(() => base.timeToDie());

        AnimTween = SeqTween;
    }

    /// <summary>
    /// Empty because timeToDie spawns the death gibs itself.
    /// </summary>
    public override void DeathGibs()
    {
    }

    /// <summary>
    /// While boogerCounter is above zero, idle and the booger overlay stay on and all other state
    /// sprites stay off, whatever is requested; otherwise only the requested sprite shows, boogered
    /// meaning idle plus overlay.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite, bool _inherent_scale)
    {
        booger.SetActive((_sprite == Sprite.boogered || boogerCounter > 0));
        idle.spriteObject.SetActive((_sprite == Sprite.idle || _sprite == Sprite.boogered || boogerCounter > 0));
        prime.spriteObject.SetActive(_sprite == Sprite.prime && boogerCounter == 0);
        attack.spriteObject.SetActive(_sprite == Sprite.attack && boogerCounter == 0);
        hurt.spriteObject.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
        dead.spriteObject.SetActive(_sprite == Sprite.dead && boogerCounter == 0);

        // currentSprite follows the request, not what is visible; boogered and idle both map to
        // idle.
        switch (_sprite)
        {
            default: currentSprite = idle; break;
            case Sprite.prime: currentSprite = prime; break;
            case Sprite.attack: currentSprite = attack; break;
            case Sprite.hurt: currentSprite = hurt; break;
            case Sprite.dead: currentSprite = dead; break;
        }
        // The crown takes the chosen sprite's offsets under the anchor, at unit scale.
        crown.transform.SetParent(anchor.transform);
        crown.transform.localPosition = currentSprite.crownLocalPosition;
        crown.transform.localRotation = Quaternion.Euler(currentSprite.crownLocalRotation);
        crown.transform.localScale = Vector3.one;
    }
}
