/*
 * An enemy that animates with DOTween squash-and-stretch sequences and shows one of five child
 * sprite objects at a time. Init registers three reactions: move to the front, prime in the front
 * row, then attack once primed. Each Animate method kills the stored AnimTween with completion
 * before building and storing a new sequence, so only one body sequence is kept. The sequences
 * call TurnOnSprite, where a nonzero boogerCounter overrides the requested sprite with the booger
 * one. A melee attack lunges at a target, returns, ends the current event and falls back to the
 * idle loop.
 */
using DG.Tweening;
using UnityEngine;

public class DipEnemy : Enemy
{
    /// <summary>
    /// Each value selects one EnemySprite field in TurnOnSprite; boogered selects the field named
    /// booger.
    /// </summary>
    public enum Sprite
    {
        idle1,
        idle2,
        hurt,
        prime,
        boogered
    }

    public EnemySprite idle1;
    public EnemySprite idle2;
    public EnemySprite hurt;
    public EnemySprite prime;
    public EnemySprite booger;

    /// <summary>
    /// When set, AnimateIdle calls Prime instead of building the idle loop.
    /// </summary>
    public bool corn;

    /// <summary>
    /// Updated by TurnOnSprite to the requested sprite, even when a nonzero boogerCounter keeps the
    /// booger sprite showing instead.
    /// </summary>
    private EnemySprite currentSprite;

    public override void Init()
    {
        this.currentSprite = this.idle1;
        base.Init();
        // Assigned after base.Init, so it replaces any turn count the base sets.
        this.turns = 1;

        // The Primed cause that this reaction requires is the last argument of the next reaction,
        // so this one can only match after a Prime has happened.
        this.reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanAttack
            | EnemyReaction.ReactionCause.InFrontRow
            | EnemyReaction.ReactionCause.Primed,
            new EnemyReaction.Effect(this.Attack),
            EnemyReaction.ReactionCause.Attacking));
        this.reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanAttack
            | EnemyReaction.ReactionCause.InFrontRow,
            new EnemyReaction.Effect(this.Prime),
            EnemyReaction.ReactionCause.Primed));
        this.reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanMove,
            new EnemyReaction.Effect(this.MoveToFront),
            EnemyReaction.ReactionCause.Moving));
    }

    /// <summary>
    /// In a boss room, movement is blocked when exactly one LoafBoss exists or when the first one
    /// found is one row ahead; e.g. a dip at y 3 with two bosses, the first at y 2, cannot move.
    /// </summary>
    public override bool CanMove()
    {
        if (base.CanMove())
        {
            if (this.app.model.mapModel.currentRoom.roomType ==
                MapRoom.RoomType.Boss)
            {
                LoafBoss[] array = FindObjectsOfType<LoafBoss>();
                if (array.Length == 1
                   || array[0].position.y == this.position.y - 1)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public override void AnimateIdle()
    {
        if (this.corn)
        {
            this.Prime();
            return;
        }
        // Random speed factor for the whole loop: one cycle takes (0.3+0.2+0.2+0.3) × time, so
        // 0.75 to 1.25 seconds, fixed until AnimateIdle runs again.
        float time = Random.Range(0.75f, 1.25f);
        // Kill(true) completes the old tween, snapping its targets to their end values before the
        // new sequence starts from them.
        this.AnimTween.Kill(true);
        // Eases back to unit scale from whatever the previous animation left.
        Sequence intro = DOTween.Sequence();
        intro
        .Append(this.enemySprites.transform.DOScale(Vector3.one, 0.15f))
        .AppendCallback(() => this.TurnOnSprite(Sprite.idle1, true));
        Sequence seq = DOTween.Sequence();
        seq
        .AppendCallback(() => this.TurnOnSprite(Sprite.idle1, true))
        .Append(
            this.enemySprites.transform
            .DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * time)
            .SetEase(Ease.InQuad)
        )
        .InsertCallback(0.15f * time, () => this.TurnOnSprite(Sprite.idle1, true))
        .Append(
            this.enemySprites.transform
            .DOScale(new Vector3(1.125f, 0.889f, 1f), 0.2f * time)
            .SetEase(Ease.InQuad)
        )
        .AppendCallback(() => this.TurnOnSprite(Sprite.idle2, true))
        .Append(
            this.enemySprites.transform
            .DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * time)
        )
        .Append(
            this.enemySprites.transform.DOScale(
            Vector3.one,
            0.3f * time).SetEase(Ease.InQuad)
        )
        .InsertCallback(
            0.5f * time, () =>
            this.RotateRandomY(-10f, 10f, 0.25f))
        .SetLoops(int.MaxValue);
        // The looping seq is nested after the intro, so the intro plays once and the loop repeats
        // effectively without end; the outer sequence carries tweenID.
        this.AnimTween = DOTween.Sequence().Append(intro).Append(seq)
        .SetId(this.tweenID);
    }

    /// <summary>
    /// Shows the booger sprite, stretches to 0.5 × 2, settles, then loops a 0.8 second squash.
    /// </summary>
    public override void AnimateBoogered()
    {
        this.AnimTween.Kill(true);
        this.TurnOnSprite(Sprite.boogered, true);
        Sequence intro = DOTween.Sequence();
        intro
        .Append(this.enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
        .Append(this.enemySprites.transform.DOScale(Vector3.one, 0.3f));
        Sequence loop = DOTween.Sequence();
        loop
            .Append(
                this.enemySprites.transform
                .DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f)
            ).Append(this.enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .SetLoops(int.MaxValue);
        this.AnimTween = DOTween.Sequence().Append(intro).Append(loop).SetId(this.tweenID);
    }

    /// <summary>
    /// Resets Y rotation, then tilts -32 degrees while stretching and +32 while squashing;
    /// LocalAxisAdd makes the two tilts cancel. Total 0.5 seconds, then DoneHurting runs.
    /// </summary>
    public override void AnimateHurt()
    {
        this.RotateRandomY(0f, 0f, 0.15f);
        this.AnimTween.Kill(true);
        this.enemySprites.transform.localScale = Vector3.one;
        this.AnimTween = DOTween.Sequence()
        .AppendCallback(() => this.TurnOnSprite(Sprite.hurt, true))
        .Append(
            this.enemySprites.transform
            .DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f)
            .SetEase(Ease.OutQuad)
        ).Join(
            this.enemySprites.transform
            .DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)
            .SetEase(Ease.OutQuad)
        ).Append(
            this.enemySprites.transform
            .DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f)
        ).Join(
            this.enemySprites.transform
            .DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)
        ).Append(
            this.enemySprites.transform
            .DOScale(Vector3.one, 0.3f)
        ).SetId(
            this.tweenID
        ).OnComplete(() => this.DoneHurting());
    }

    /// <summary>
    /// Squashes twice, switches to the prime sprite, then loops between 1.5 × 0.66 and 1.25 × 0.8
    /// scale.
    /// </summary>
    public override void AnimatePrime()
    {
        this.RotateRandomY(0f, 0f, 0.15f);
        this.AnimTween.Kill(true);
        Sequence intro = DOTween.Sequence();
        intro
        .Append(this.enemySprites.transform
            .DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f))
        .Append(this.enemySprites.transform
            .DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f))
        .AppendCallback(() => this.TurnOnSprite(Sprite.prime, true));
        Sequence loop = DOTween.Sequence();
        loop.Append(
            this.enemySprites.transform
            .DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f))
        .Append(this.enemySprites.transform
            .DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f))
        .SetLoops(int.MaxValue).SetId(this.tweenID);
        this.AnimTween = DOTween.Sequence().Append(intro).Append(loop).SetId(this.tweenID);
    }

    /// <summary>
    /// Attacks reuse the melee lunge.
    /// </summary>
    public override void AnimateAttack()
    {
        this.AnimateMelee();
    }

    public override void AnimateMelee()
    {
        this.RotateRandomY(0f, 0f, 0.15f);
        this.AnimTween.Kill(true);
        Sequence seq = DOTween.Sequence();
        seq.Append(
            this.enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f),
            this.AttackAnimTime(0.3f)))
        .AppendCallback(() => this.TurnOnSprite(Sprite.idle1, true))
        .AppendInterval(this.AttackAnimTime(0.15f))
        .Append(this.enemySprites.transform.DOScale(
            Vector3.one, this.AttackAnimTime(0.15f)));
        // Starting position, so the return leg moves Z back to where the lunge began.
        Vector3 pos = this.enemySprites.transform.position;
        Sequence attackSeq = DOTween.Sequence();
        // The lunge target depends on whether the shit in this enemy's column is shielding:
        // unshielded it reaches bumboHurt's Z plus 0.4 and arcs to y 0.5; shielded it stops at
        // that shit's Z plus 0.4 and arcs higher to y 1, landing at 0.
        if (!this.app.view.shitView.availableShit[this.battlefield_position.x].shielding)
        {
            // If AttackAnimTime returns its input unchanged: wait 0.375, lunge 0.375 to 0.575,
            // rise until 0.475, fall 0.475 to 0.575; base.AnimateAttack then runs at impact.
            attackSeq.AppendInterval(
                this.AttackAnimTime(0.375f)
            ).Append(this.enemySprites.transform.DOMoveZ(
            this.app.view.bumboHurt.transform.position.z + 0.4f,
            this.AttackAnimTime(0.2f)).SetEase(Ease.Linear)
            ).Join(this.enemySprites.transform.DOMoveY(0.5f,
            this.AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)
            ).Insert(
            this.AttackAnimTime(0.475f), this.enemySprites.transform.DOMoveY(0.1f,
            this.AttackAnimTime(0.1f)).SetEase(Ease.InQuad)
            ).AppendCallback(() => { base.AnimateAttack(); });
        }
        else
        {
            attackSeq.AppendInterval(
                this.AttackAnimTime(0.375f)
            ).Append(this.enemySprites.transform.DOMoveZ(
                this.app.view.shitView.availableShit[this.battlefield_position.x].transform.position.z + 0.4f,
                this.AttackAnimTime(0.2f)).SetEase(Ease.Linear)
            ).Join(this.enemySprites.transform.DOMoveY(1f,
                this.AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)
            ).Insert(
                this.AttackAnimTime(0.475f), this.enemySprites.transform.DOMoveY(0f,
                this.AttackAnimTime(0.1f)).SetEase(Ease.InQuad)
            ).AppendCallback(() => { base.AnimateAttack(); });
        }
        // Duration(true) is read after the return Append and Join are added, so it includes them:
        // 0.575 + 0.2 = 0.775, and the landing fall is inserted at 0.675 to finish with the Z
        // move.
        attackSeq.Append(
            this.enemySprites.transform.DOMoveZ(pos.z, this.AttackAnimTime(0.2f))
            .SetEase(Ease.Linear)
        ).Join(this.enemySprites.transform.DOMoveY(0.5f,
            this.AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)
        ).Insert(
            attackSeq.Duration(true) - this.AttackAnimTime(0.1f),
            this.enemySprites.transform.DOMoveY(0f,
            this.AttackAnimTime(0.1f)).SetEase(Ease.InQuad)
        ).AppendCallback(
            () => this.app.controller.eventsController.EndEvent()
        ).AppendCallback(() => { this.AnimateIdle(); });
        // Only the lunge sequence is stored, so a later Kill(true) jumps it to its end and fires
        // EndEvent and AnimateIdle.
        this.AnimTween = attackSeq;
    }

    /// <summary>
    /// Not stored in AnimTween, so Kill on that tween leaves it running; with min and max both 0 it
    /// resets the Y rotation.
    /// </summary>
    public void RotateRandomY(float _min, float _max, float _duration)
    {
        this.enemySprites.transform
        .DOLocalRotate(new Vector3(0f, Random.Range(_min, _max), 0f), _duration);
    }

    /// <summary>
    /// At most one of the four normal sprites is active, and only while boogerCounter is 0; the
    /// booger sprite is active when requested or whenever boogerCounter is positive.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite, bool _inherent_scale)
    {
        this.idle1.spriteObject.SetActive(_sprite == Sprite.idle1 && this.boogerCounter == 0);
        this.idle2.spriteObject.SetActive(_sprite == Sprite.idle2 && this.boogerCounter == 0);
        this.hurt.spriteObject.SetActive(_sprite == Sprite.hurt && this.boogerCounter == 0);
        this.prime.spriteObject.SetActive(_sprite == Sprite.prime && this.boogerCounter == 0);
        this.booger.spriteObject.SetActive(_sprite == Sprite.boogered || this.boogerCounter > 0);
        Vector3 localScale = Vector3.one;
        localScale = this.enemySprites.transform.localScale;
        switch (_sprite)
        {
            case Sprite.idle1:
                this.currentSprite = this.idle1;
                break;
            case Sprite.idle2:
                this.currentSprite = this.idle2;
                break;
            case Sprite.hurt:
                this.currentSprite = this.hurt;
                break;
            case Sprite.prime:
                this.currentSprite = this.prime;
                break;
            case Sprite.boogered:
                this.currentSprite = this.booger;
                break;
        }
        this.enemySprites.transform.localScale = localScale;
    }
}
