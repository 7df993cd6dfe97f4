using UnityEngine;
using DG.Tweening;

public class PooterEnemy : Enemy {

    /// <summary>
    /// Picks which EnemySprite field TurnOnSprite shows; boogered1 and boogered2 map to the booger1
    /// and booger2 fields.
    /// </summary>
    public enum Sprite {
        idle1,
        idle2,
        hurt,
        attack1,
        attack2,
        prime1,
        prime2,
        boogered1,
        boogered2,
    }

    public EnemySprite idle1, idle2, hurt, attack1, attack2, prime1, prime2, booger1, booger2;
    /// <summary>
    /// The sprite treated as visible; TurnOnSprite copies its local scale onto the next one, and
    /// the Animate methods scale it before a swap.
    /// </summary>
    private EnemySprite currentSprite;

    public override void Init() {
        // Set before base.Init so currentSprite is never null when an Animate method reads it.
        currentSprite = idle1;
        base.Init();
        turns = 1;
        // The Attack entry needs both CanAttack and Primed, while the Prime entry below needs only
        // CanAttack and results in Primed, the cause this entry also requires.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
    }

    public override void AnimateBoogered() {
        // Kill(true) completes the previous tween, so its end values are applied before the new
        // sequence takes over the same transforms.
        AnimTween.Kill(true);

        // Resets scale first because TurnOnSprite carries the current scale over to the newly
        // shown sprite.
        currentSprite.spriteObject.transform.localScale = Vector3.one;

        TurnOnSprite(Sprite.boogered1, true);

        // Other animations should stop so it can breathe up.
        Sequence boogerAnim = DOTween.Sequence();
        // TurnOnSprite has already made booger1 current, so this squash targets booger1: it
        // squashes to (0.5, 1, 2) in 0.1s, then returns to normal over 0.3s.
        boogerAnim.Append(currentSprite.spriteObject.transform.DOScale(new Vector3(0.5f, 1f, 2f), 0.1f));
        boogerAnim.Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.3f));

        // Every x seconds it blinks.
        Sequence blink = DOTween.Sequence();
        // Alternates booger2 and booger1 every 0.15s; int.MaxValue loops keep it running until the
        // next Animate call kills it.
        blink.AppendInterval(0.15f).AppendCallback(() => TurnOnSprite(Sprite.boogered2, true)).AppendInterval(0.15f).AppendCallback(() => TurnOnSprite(Sprite.boogered1, true)).SetLoops(int.MaxValue);

        // Float near the ceiling
        Sequence boogeredFloat = DOTween.Sequence();
        boogeredFloat.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.1f, 0), 0.15f));
        Sequence floating = DOTween.Sequence();
        // Bobs Y between 1.068065 and 1.1, 0.2s each way, a 0.4s cycle.
        floating.Insert(0, enemySprites.transform.DOLocalMoveY(1.068065f, 0.2f).SetEase(Ease.InOutQuad)).Insert(0.2f, enemySprites.transform.DOLocalMoveY(1.1f, 0.2f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

        // Put it together
        Sequence primeAnim = DOTween.Sequence();
        // Timeline: the squash runs from 0 to 0.4s and the blink follows it, while the move to the
        // ceiling runs from 0 to 0.15s and the bobbing starts at 0.15s.
        primeAnim.Append(boogerAnim).Append(blink).Insert(0, boogeredFloat).Insert(0.15f, floating);
        primeAnim.SetId(tweenID);
        AnimTween = primeAnim;
    }

    public override void AnimatePrime() {
        AnimTween.Kill(true);

        Sequence prime = DOTween.Sequence();
        // Restores scale and drops to the low float height over 0.15s, then switches to prime1.
        prime.Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.15f)).Join(enemySprites.transform.DOLocalMove(new Vector3(0, 1.068065f, 0), 0.15f)).AppendCallback(() => TurnOnSprite(Sprite.prime1, true));

        Sequence floating = DOTween.Sequence();
        // Alternates prime1 and prime2 every 0.15s until the next Animate call kills the sequence.
        floating.AppendInterval(0.15f).AppendCallback(() => TurnOnSprite(Sprite.prime1, true)).AppendInterval(0.15f).AppendCallback(() => TurnOnSprite(Sprite.prime2, true)).SetLoops(int.MaxValue);

        Sequence primeAnim = DOTween.Sequence();
        primeAnim.Append(prime).Append(floating);
        primeAnim.SetId(tweenID);
        AnimTween = primeAnim;
    }

    public override void AnimateAttack() {
        AnimateShoot();
    }

    public override void AnimateShoot() {
        AnimTween.Kill(true);

        Sequence prime = DOTween.Sequence();
        prime
            .Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
            .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 1.068065f, 0), AttackAnimTime(0.15f)))
            .AppendCallback(() => TurnOnSprite(Sprite.attack1, true))
            .Append(currentSprite.spriteObject.transform.DOScale(new Vector3(1.2f, 1f, 0.83f), AttackAnimTime(0.15f)))
            .AppendCallback(() => MakeBullet())
            .AppendInterval(AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y));

        if (!app.view.shitView.availableShit[battlefield_position.x].shielding) {
            prime.AppendCallback(() => base.AnimateAttack());
        } else {
            prime.AppendCallback(() => base.AnimateAttack());
        }
        // EndEvent is called only after the bullet wait, the base attack and a further
        // AttackAnimTime(0.5), and only then does the enemy return to idle.
        prime.AppendInterval(AttackAnimTime(0.5f)).AppendCallback(() => app.controller.eventsController.EndEvent()).AppendCallback(() => AnimateIdle());

        AnimTween = prime;
    }

    public override void AnimateHurt() {
        AnimTween.Kill(true);

        currentSprite.spriteObject.transform.localScale = Vector3.one;

        Sequence hurtAnim = DOTween.Sequence();
        // The two rotations add -32 then +32 degrees on the local axis, so the sprite ends at its
        // starting angle. 0.5714 is about 1/1.75, so each squash keeps width × depth near 1.
        // DoneHurting runs only when the whole sequence completes.
        hurtAnim
            .AppendCallback(() => TurnOnSprite(Sprite.hurt, true))
            .Append(hurt.spriteObject.transform.DOScale(new Vector3(0.5714f, 1f, 1.75f), 0.1f).SetEase(Ease.OutQuad))
            .Join(hurt.spriteObject.transform.DOLocalRotate(new Vector3(-32f, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Append(hurt.spriteObject.transform.DOScale(new Vector3(1.75f, 1, 0.5714f), 0.1f))
            .Join(hurt.spriteObject.transform.DOLocalRotate(new Vector3(32f, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
            .Append(hurt.spriteObject.transform.DOScale(Vector3.one, 0.3f))
            .OnComplete(() => DoneHurting())
            .SetId(tweenID);

        AnimTween = hurtAnim;
    }

    public override void AnimateIdle() {
        // A fresh factor for each call stretches or shortens every float duration below.
        float speedModifier = Random.Range(0.75f, 1.25f);

        AnimTween.Kill(true);

        Sequence resting = DOTween.Sequence();
        resting.Append(currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(() => TurnOnSprite(Sprite.idle1, true));
        Sequence idleSquash = DOTween.Sequence();
        idleSquash.AppendInterval(0.15f).AppendCallback(() => TurnOnSprite(Sprite.idle2, true)).AppendInterval(0.15f).AppendCallback(() => TurnOnSprite(Sprite.idle1, true)).SetLoops(int.MaxValue);

        Sequence floatIdleInit = DOTween.Sequence();
        floatIdleInit.Append(enemySprites.transform.DOLocalMove(new Vector3(0.2f, 1.1f, 0.03f), 0.15f));
        float floatControl = 8;

        Sequence floating = DOTween.Sequence();
        // X sway takes 4 × speedModifier seconds each way, so 8 seconds per cycle at a factor of
        // 1.
        floating.Append(enemySprites.transform.DOLocalMoveX(-0.2f, (floatControl / 2) * speedModifier).SetEase(Ease.InOutQuad))
        .Append(enemySprites.transform.DOLocalMoveX(0.2f, (floatControl / 2) * speedModifier).SetEase(Ease.InOutQuad));

        // Six Y bobs of t = 8/12 ≈ 0.667s down and up. Insert times depend only on floatControl,
        // but durations scale, so at a factor of 1.25 each move lasts about 0.833s and overlaps
        // the next insert.
        for (short i = 0; i < 6; i++) {
            float t = (floatControl / 12);
            floating.Insert(i * t * 2, enemySprites.transform.DOLocalMoveY(1.068065f, t * speedModifier).SetEase(Ease.InOutQuad)).Insert((i * t * 2) + t, enemySprites.transform.DOLocalMoveY(1.1f, t * speedModifier).SetEase(Ease.InOutQuad));
        }

        // Two Z sways of t = 2s each way, so they fill the same 8-second span as the X sway at a
        // factor of 1.
        for (short i = 0; i < 2; i++) {
            float t = (floatControl / 4);
            floating.Insert(i * t * 2, enemySprites.transform.DOLocalMoveZ(-0.03f, t * speedModifier).SetEase(Ease.InOutQuad)).Insert((i * t * 2) + t, enemySprites.transform.DOLocalMoveZ(0.03f, t * speedModifier).SetEase(Ease.InOutQuad));
        }

        floating.SetLoops(int.MaxValue);

        Sequence idleAnim = DOTween.Sequence();
        // Resting then the sprite flip, with the move to (0.2, 1.1, 0.03) at 0 and the looping
        // float from 0.15s.
        idleAnim.Append(resting).Append(idleSquash).Insert(0, floatIdleInit).Insert(0.15f, floating);
        idleAnim.SetId(tweenID);

        AnimTween = idleAnim;
    }

    public void TurnOnSprite(Sprite _sprite, bool _inherent_scale) {
        // While boogerCounter is above 0, all non-booger sprites stay hidden whatever is
        // requested.
        idle1.spriteObject.SetActive(_sprite == Sprite.idle1 && boogerCounter == 0);
        idle2.spriteObject.SetActive(_sprite == Sprite.idle2 && boogerCounter == 0);
        hurt.spriteObject.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
        attack1.spriteObject.SetActive(_sprite == Sprite.attack1 && boogerCounter == 0);
        attack2.spriteObject.SetActive(_sprite == Sprite.attack2 && boogerCounter == 0);
        prime1.spriteObject.SetActive(_sprite == Sprite.prime1 && boogerCounter == 0);
        prime2.spriteObject.SetActive(_sprite == Sprite.prime2 && boogerCounter == 0);
        // booger1 shows when asked for, or while boogered for any request except boogered2. For
        // example, with boogerCounter 2 a request for idle1 leaves only booger1 visible, yet
        // currentSprite becomes idle1 below.
        booger1.spriteObject.SetActive(_sprite == Sprite.boogered1 || (_sprite != Sprite.boogered2 && boogerCounter > 0));
        booger2.spriteObject.SetActive(_sprite == Sprite.boogered2);

        Vector3 _scale = Vector3.one;
        // The outgoing sprite's scale is read before currentSprite changes, so an in-progress
        // squash carries over to the new sprite.
        _scale = currentSprite.spriteObject.transform.localScale;

        switch (_sprite) {
            case Sprite.idle1:
                currentSprite = idle1;
                break;
            case Sprite.idle2:
                currentSprite = idle2;
                break;
            case Sprite.hurt:
                currentSprite = hurt;
                break;
            case Sprite.attack1:
                currentSprite = attack1;
                break;
            case Sprite.attack2:
                currentSprite = attack2;
                break;
            case Sprite.prime1:
                currentSprite = prime1;
                break;
            case Sprite.prime2:
                currentSprite = prime2;
                break;
            case Sprite.boogered1:
                currentSprite = booger1;
                break;
            case Sprite.boogered2:
                currentSprite = booger2;
                break;
        }

        currentSprite.spriteObject.transform.localScale = _scale;
    }
}
