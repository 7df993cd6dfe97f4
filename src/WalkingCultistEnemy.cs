/*
 * Drives a cultist enemy that walks forward, primes, attacks, and casts a spell that covers a 2x2
 * patch of the puzzle grid in goo. Init registers the reactions that tie its movement, priming,
 * attack and spell checks to their actions. Each Animate method kills the running AnimTween and
 * builds a DOTween sequence in its place. AnimateSpell calls GooSpell partway through its sequence
 * and ends by restarting AnimateIdle.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using JetBrains.Annotations;

public class WalkingCultistEnemy : ImposterEnemy {
    public GameObject spellObject1;
    public GameObject spellObject2;

    public override void Init() {
        BaseInit();
        turns = 1;
        // Reactions are added in this order. The first argument of each combines ReactionCause
        // flags, the second is the action to run, and the last is a single ReactionCause flag.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, AnimateSpell, EnemyReaction.ReactionCause.Spelled));
    }

    public override bool MoveToFront() {
        base.MoveToFront();
        return true;
    }

    public override bool CanMove() {
        // Movement is blocked while the Moving flag is among the current conditions.
        if((conditions & EnemyReaction.ReactionCause.Moving) == EnemyReaction.ReactionCause.Moving) return false;
        return true;
    }

    public override bool CanSpell() {
        // A primed cultist cannot cast its spell.
        if(primed) return false;
        return true;
    }

    // Animation methods
    public override void AnimateIdle() {
        // Random factor from 1.75 to 2.25 that stretches every looped duration, so each cultist
        // sways at its own pace.
        float _acceleration = UnityEngine.Random.Range(1.75f, 2.25f);
        // Kill(true) completes the previous tween before it is replaced, so its end values are
        // applied before the pose is reset.
        AnimTween.Kill(true);
        enemySprites.transform.localPosition = Vector3.zero;
        head.transform.localRotation = Quaternion.Euler(Vector3.zero);
        TurnOnSprite(ImposterEnemy.Sprite.idle2);
        Sequence sequence = DOTween.Sequence();
        // Short 0.15s lead-in that eases from any pose back to the starting lean before the loop
        // begins.
        sequence.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).Join(enemySprites.transform.DOLocalRotate(new Vector3(0, 0, -11.1f), 0.15f).SetEase(Ease.InQuad)).Join(head.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InQuad));
        Sequence sequence2 = DOTween.Sequence();
        sequence2
            .Append(enemySprites.transform.DOLocalRotate(new Vector3(0, 0, 11.1f), 0.25f * _acceleration).SetEase(Ease.InQuad))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, -10.3f), 0.25f * _acceleration).SetEase(Ease.OutQuad))
            .Join(enemySprites.transform.DOScale(new Vector3(1.11f, 0.9f, 1f), 0.25f * _acceleration).SetEase(Ease.InOutQuad))
            .AppendCallback(() => TurnOnSprite(ImposterEnemy.Sprite.idle1))
            .Join(head.transform.DOLocalRotate(new Vector3(0, 0, 10.3f), 0.633f * _acceleration).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOScale(Vector3.one, 0.3165f * _acceleration).SetEase(Ease.InOutQuad))
            .Insert(0.633f * _acceleration, enemySprites.transform.DOLocalRotate(new Vector3(0, 0, -11.1f), 0.25f * _acceleration).SetEase(Ease.InQuad))
            .Insert(0.5665f * _acceleration, enemySprites.transform.DOScale(new Vector3(1.11f, 0.9f, 1f), 0.3165f * _acceleration).SetEase(Ease.InOutQuad))
            .AppendCallback(() => TurnOnSprite(ImposterEnemy.Sprite.idle2))
            .Append(head.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.25f * _acceleration).SetEase(Ease.InQuad))
            .Join(enemySprites.transform.DOScale(Vector3.one, 0.25f * _acceleration).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue)
            .SetId(tweenID);
        Sequence sequence3 = DOTween.Sequence();
        // sequence3 plays the lead-in once and then the looping sway.
        sequence3.Append(sequence).Append(sequence2).SetId(tweenID);
        AnimTween = sequence3;
    }
    public override void AnimatePrime() {
        float _acceleration = UnityEngine.Random.Range(1.85f, 2.25f);
        AnimTween.Kill(true);
        TurnOnSprite(ImposterEnemy.Sprite.prime);
        Sequence sequence = DOTween.Sequence();
        // A sharp 0.1s squash while the body and head straighten, followed by a 0.3s return to
        // normal scale.
        sequence.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.5f, 1.5f), 0.1f))
        .Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.1f)).Join(head.transform.DOLocalRotate(Vector3.zero, 0.1f).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
        Sequence sequence2 = DOTween.Sequence();
        // Each loop alternates the prime and attack1 sprites with a squash pulse lasting 0.35
        // times the factor, for example 0.7s at a factor of 2.
        sequence2
            .AppendCallback(() => TurnOnSprite(ImposterEnemy.Sprite.prime))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.2f * _acceleration))
            .AppendCallback(() => TurnOnSprite(ImposterEnemy.Sprite.attack1))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.15f * _acceleration))
            .SetLoops(int.MaxValue)
            .SetId(tweenID);
        Sequence sequence3 = DOTween.Sequence();
        sequence3.Append(sequence).Append(sequence2).SetId(tweenID);
        AnimTween = sequence3;
    }
    public bool AnimateSpell() {
        // Casting the spell counts as a turn taken.
        turnsMade++;

        AnimTween.Kill(true);
        Sequence sequence = DOTween.Sequence();
        sequence
        .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).Join(enemySprites.transform.DOLocalRotate(Vector3.zero, 0.15f).SetEase(Ease.InQuad)).Join(head.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.InQuad))
        .AppendCallback(() => TurnOnSprite(ImposterEnemy.Sprite.attack1))
        .Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
        .Append(enemySprites.transform.DOScale(new Vector3(1.15f, 0.87f, 1f), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => TurnOnSprite(ImposterEnemy.Sprite.attack2))
        .AppendCallback(() => GooSpell())
        .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => AnimateIdle());
        AnimTween = sequence;

        return true;
    }
    public bool GooSpell() {
        List<short[]> _possiblePositions = new List<short[]>();
        // Scans every 2x2 window by its top-left cell, so x and y stop one short of the grid edge.
        // A grid narrower or shorter than 2 yields no windows, and nothing happens.
        for(short y = 0; y < app.view.puzzle.height-1; y++) {
            for(short x = 0; x < app.view.puzzle.width-1; x++) {
                List<short[]> _possibilities = new List<short[]>();
                for(short x1 = 0; x1 < 2; x1++) {
                    for(short y1 = 0; y1 < 2; y1++) {
                        if(app.view.puzzle.blocks[x+x1, y+y1].GetComponent<Block>().status != Block.BlockStatus.Goo) {
                            // The window's origin is added once for each of its cells that is not
                            // goo. A window with 3 free cells is therefore three times as likely
                            // to be picked as one with 1, and a window that is fully goo is never
                            // picked.
                            _possibilities.Add(new short[] {x, y});
                        }
                    }
                }
                if(_possibilities.Count > 0) {
                    _possiblePositions.AddRange(_possibilities.ToArray());
                }
            }
        }
        if(_possiblePositions.Count > 0) {
            var _chosenOne = _possiblePositions[UnityEngine.Random.Range(0, _possiblePositions.Count)];
            for(short x1 = 0; x1 < 2; x1++) {
                for(short y1 = 0; y1 < 2; y1++) {
                    // All four cells of the chosen window get Goo(true, true), including any that
                    // were already goo.
                    app.view.puzzle.blocks[_chosenOne[0]+x1, _chosenOne[1]+y1].GetComponent<Block>().Goo(true, true);
                }
            }
        }
        return true;
    }
    //END

    public override void TurnOnSprite(Sprite _sprite, bool _inherent_scale = true) {
        // The idle head shows only for idle1, idle2 and boogered.
        idleHead.spriteObject.SetActive(_sprite == Sprite.idle1 || _sprite == Sprite.idle2 || _sprite == Sprite.boogered);
        // Sprites other than the ones listed here and idle2, such as attack2, leave both leg
        // objects as they were.
        if(_sprite == Sprite.idle1 || _sprite == Sprite.boogered || _sprite == Sprite.hurt || _sprite == Sprite.prime || _sprite == Sprite.attack1) {
            idleLegs1.SetActive(true);
            idleLegs2.SetActive(false);
        } else if(_sprite == Sprite.idle2) {
            idleLegs1.SetActive(false);
            idleLegs2.SetActive(true);
        }
        booger.spriteObject.SetActive(_sprite == Sprite.boogered);
        hurtHead.spriteObject.SetActive(_sprite == Sprite.hurt);
        // Prime reuses the attack1 head.
        attack1Head.spriteObject.SetActive(_sprite == Sprite.attack1 || _sprite == Sprite.prime);
        attack2Head.spriteObject.SetActive(_sprite == Sprite.attack2);
    }

    public override void AttackResult() {
        // Each attack result adds one curse.
        AddCurse(1);
    }
}
