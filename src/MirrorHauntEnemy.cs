/*
 * An enemy that works as a real and decoy pair. Direct damage only counts on the real twin, which
 * passes the same damage to its decoy. Each hit on the real twin re-rolls which twin is real and
 * moves both to random battlefield positions. Its animations are DOTween sequences that swap which
 * sprite child is visible. While boogerCounter is positive, the boogered look overrides the
 * requested sprite.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using DG;
using DG.Tweening;

public class MirrorHauntEnemy : Enemy {
    public GameObject idle;
    public GameObject attack;
    public GameObject hurt;
    public GameObject prime;
    public GameObject cringe;
    public GameObject booger;
    public enum Direction {
        Left,
        Right
    }
    public enum Sprite {
        idle,
        attack,
        hurt,
        prime,
        cringe,
        boogered
    }
    /// <summary>
    /// Relocate always sets exactly one of the two twins as real.
    /// </summary>
    public bool real;
    /// <summary>
    /// Set by the real twin just before it forwards damage, so the decoy skips its zero-damage rule
    /// for that one call. Hurt clears it again.
    /// </summary>
    public bool trulyHurt;
    public Direction facing;
    /// <summary>
    /// Must be set on both twins, because Hurt and Relocate dereference it.
    /// </summary>
    public MirrorHauntEnemy pair;
    public override void Init() {
        base.Init();
        turns = 1;
        // The attack reaction's cause also includes Primed, and it is added before the plain prime
        // reaction that only needs CanAttack.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, new EnemyReaction.Effect(Attack), EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, new EnemyReaction.Effect(Prime), EnemyReaction.ReactionCause.Primed));
    }
    public void TurnOnSprite(Sprite _sprite) {
        // With boogerCounter above zero, only cringe and booger show, whatever is requested. For
        // example, TurnOnSprite(idle) with boogerCounter 2 shows cringe plus booger.
        idle.SetActive(_sprite == Sprite.idle && boogerCounter == 0);
        hurt.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
        prime.SetActive(_sprite == Sprite.prime && boogerCounter == 0);
        attack.SetActive(_sprite == Sprite.attack && boogerCounter == 0);
        cringe.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);
        booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
    }
    public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effects = null, int _column = -1) {
        // A direct hit on the decoy still goes through base.Hurt, but with 0 damage.
        if (!real && !trulyHurt) {
            damage = 0;
        }
        base.Hurt(damage, _immunity, _status_effects, _column);
        // The damage is forwarded before Relocate. At that point pair.real is false, so the pair's
        // Hurt does not forward it back. Relocating first could make the pair real and bounce
        // damage between the twins.
        if (real) {
            pair.trulyHurt = true;
            pair.Hurt(damage, _immunity, _status_effects, -1);
            Relocate();
        }
        // Cleared so the next direct hit on a decoy is again reduced to zero.
        trulyHurt = false;
    }
    public void Relocate() {
        // Coin flip for which twin becomes real. Exactly one of the two ends up real either way.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f) {
            real = true;
            pair.real = false;
        } else {
            real = false;
            pair.real = true;
        }
        // Candidates are every position with no air occupant, plus both twins' current spots. For
        // example, free positions 3 and 7 with twins at 1 and 5 give [3, 7, 1, 5], so the twins
        // may also stay put or swap.
        List<int> options = new List<int>();
        for (int i = 0; i < app.model.aiModel.battlefieldPositions.Count; i++) {
            if (app.model.aiModel.battlefieldPositions[i].owner_air == null) {
                options.Add(i);
            }
        }
        options.Add(app.model.aiModel.battlefieldPositionIndex[position.x, position.y]);
        options.Add(app.model.aiModel.battlefieldPositionIndex[pair.position.x, pair.position.y]);
        int r = UnityEngine.Random.Range(0, options.Count);
        UpdatePosition(options[r], 0.0f);
        // The chosen entry is removed, so the pair's pick comes from the remaining entries.
        options.RemoveAt(r);
        r = UnityEngine.Random.Range(0, options.Count);
        pair.UpdatePosition(options[r], 0.0f);
    }
    public override void AnimateIdle() {
        // mod randomizes the wing cycle between 0.75× and 1.25× of its base timing.
        float mod = UnityEngine.Random.Range(0.75f, 1.25f);
        // Any earlier sequence under tweenID, including a previous idle loop, is stopped before
        // this one is built.
        DOTween.Kill(tweenID);
        Sequence back = DOTween.Sequence();
        back.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f))
            .AppendCallback(() => {
                TurnOnSprite(Sprite.idle);
            });
        Sequence wingOut = DOTween.Sequence();
        wingOut.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), .35f).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOScale(Vector3.one, .35f).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);
        Sequence resetPosition = DOTween.Sequence();
        resetPosition.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.168065f, -0.1f), 0.15f));
        // Despite its name, this is the length of one sway cycle in seconds. The sideways moves
        // take 1/4, 1/2 and 1/4 of it: at mod 1 that is 2 + 4 + 2 = 8 seconds.
        float movePerSecond = 8 * mod;
        Sequence wingMove = DOTween.Sequence();
        wingMove.Append(enemySprites.transform.DOLocalMoveX(-0.2f, movePerSecond / 4).SetEase(Ease.OutQuad))
            .Append(enemySprites.transform.DOLocalMoveX(0.2f, movePerSecond / 2).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOLocalMoveX(0f, movePerSecond / 4).SetEase(Ease.InQuad));
        // Six vertical bobs, each a dip then a rise, are spaced speed = movePerSecond/12 apart. At
        // mod 1, speed is about 0.667, so a dip starts every 1.33 s. Each bob tween lasts
        // speed*mod, so mod scales both spacing and length.
        for (short i = 0; i < 6; i++) {
            float speed = (movePerSecond / 12);
            wingMove.Insert((i * speed * 2), enemySprites.transform.DOLocalMoveY(1.068065f, speed * mod).SetEase(Ease.InOutQuad));
            wingMove.Insert((i * speed * 2) + speed, enemySprites.transform.DOLocalMoveY(1.168065f, speed * mod).SetEase(Ease.InOutQuad));
        }
        // Two forward and back depth swings of movePerSecond/4 each fill the same cycle: 2 s per
        // step at mod 1.
        for (short i = 0; i < 2; i++) {
            float speed = (movePerSecond / 4);
            wingMove.Insert((i * speed * 2), enemySprites.transform.DOLocalMoveZ(0.1f, speed * mod).SetEase(Ease.InOutQuad));
            wingMove.Insert((i * speed * 2) + speed, enemySprites.transform.DOLocalMoveZ(-0.1f, speed * mod).SetEase(Ease.InOutQuad));
        }
        wingMove.SetLoops(int.MaxValue);
        Sequence sequence = DOTween.Sequence();
        // back restores scale and then switches to the idle sprite, after which wingOut loops
        // forever. resetPosition starts at 0 and the looping wingMove at 0.15, both running
        // alongside.
        sequence.Append(back)
            .Append(wingOut)
            .Insert(0, resetPosition)
            .Insert(0.15f, wingMove)
            .SetId(tweenID);
    }
    public override void AnimatePrime() {
        // Completing the previous animation first keeps its leftover tweens from fighting this one
        // over the sprite transform.
        AnimTween.Kill(true);
        Sequence sprite_squish = DOTween.Sequence();
        sprite_squish.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1.0f), 0.15f))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.0f), 0.15f))
            .AppendCallback(() => {
                TurnOnSprite(Sprite.prime);
            });
        // The prime sprite appears after the two 0.15 s squish steps. The primed pulse then loops
        // until the next Animate call kills it.
        Sequence primed = DOTween.Sequence();
        primed.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1.0f), 0.15f))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.0f), 0.2f))
            .SetLoops(int.MaxValue)
            .SetId(tweenID);
        Sequence animTween = DOTween.Sequence();
        animTween.Append(sprite_squish)
            .Append(primed)
            .SetId(tweenID);
        AnimTween = animTween;
    }
    public override void AnimateBoogered() {
        AnimTween.Kill(true);
        // Scale is reset because the killed animation may have left the sprite stretched.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.boogered);
        Sequence squish = DOTween.Sequence();
        squish.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

        Sequence squash = DOTween.Sequence();
        squash.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .SetLoops(int.MaxValue);

        Sequence animTween = DOTween.Sequence();
        animTween.Append(squish)
            .Append(squash)
            .SetId(tweenID);
        AnimTween = animTween;
    }
    public override void AnimateAttack() {
        AnimTween.Kill(true);
        Sequence watchOut = DOTween.Sequence();
        watchOut.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 1f, 0.8f), AttackAnimTime(0.3f)))
            .AppendCallback(() => {
                TurnOnSprite(Sprite.cringe);
            })
            .AppendInterval(AttackAnimTime(0.15f))
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
            .AppendCallback(() => {
                TurnOnSprite(Sprite.attack);
            });
        // The starting position is captured before any movement, so the return leg can go back to
        // this Z.
        Vector3 restingPos = enemySprites.transform.position;
        Sequence jab = DOTween.Sequence();
        // If the shit in this column is shielding, the lunge stops just past it and drops to
        // height 0. Otherwise it reaches just past the Bumbo hurt view and drops to 0.1.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding) {
            jab.AppendInterval(AttackAnimTime(0.375f))
            .Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
            .Insert(AttackAnimTime(0.375f), enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
            .Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
            .AppendCallback(() => {
                base.AnimateAttack();
            });
        } else {
            jab.AppendInterval(AttackAnimTime(0.375f))
            .Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
            .Insert(AttackAnimTime(0.375f), enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
            .Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
            .AppendCallback(() => {
                base.AnimateAttack();
            });
        }
        jab.AppendCallback(() => {
                TurnOnSprite(Sprite.idle);
            })
            .Append(enemySprites.transform.DOMoveZ(restingPos.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
            .Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
            .Insert(jab.Duration() - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
            .AppendCallback(() => {
                // EndEvent fires only after the full lunge and return, and then the idle loop
                // restarts.
                app.controller.eventsController.EndEvent();
            })
            .AppendCallback(() => {
                AnimateIdle();
            });
        AnimTween = jab;
    }
    public override void AnimateHurt() {
        AnimTween.Kill(true);
        // Scale is reset so the hurt squash starts from normal proportions.
        enemySprites.transform.localScale = Vector3.one;

        Sequence animTween = DOTween.Sequence();
        animTween.AppendCallback(() => {
                TurnOnSprite(Sprite.hurt);
            })
            .Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1, 1.75f), 0.1f)
                .SetEase(Ease.OutQuad))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd)
                .SetEase(Ease.OutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 1, 0.5714f), 0.1f))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .SetId(tweenID)
            .OnComplete(() => {
                // DoneHurting runs only when the sequence completes. Killing it without completion
                // would skip this call.
                DoneHurting();
            });
        AnimTween = animTween;
    }
}
