/*
 * Drives a floating enemy whose spell alternates between a curse attack and summoning an extra
 * enemy into a free battlefield slot, with DOTween sequences for its animation. Init resets the
 * alternation and registers CastSpell as a reaction. CastSpell decides which branch to take, then
 * plays a sequence that fires AddCurse(2) or SummonRandom partway through and ends by restarting
 * AnimateIdle. Each animation method stops the previous AnimTween, builds a new sequence under
 * tweenID and stores it back in AnimTween. TurnOnSprite picks the visible pose, and any nonzero
 * boogerCounter overrides it with the cringe and booger objects.
 */
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class FloatingCultistEnemy : Enemy
{
    public GameObject attack1;
    public GameObject attack2;
    public GameObject cringe;
    public GameObject hurt;
    public GameObject idle;
    public GameObject spell1;
    public GameObject spell2;
    public GameObject booger;

    public enum Sprite
    {
        idle, attack1, attack2, hurt, prime, cringe, spell1, spell2, boogered
    }

    /// <summary>
    /// Set true by the curse branch, so the next CastSpell summons if a slot is free; the summon
    /// branch sets it back to false.
    /// </summary>
    private bool hasSpelled = false;

    public EnemyName[] spawnGroundEnemies;
    public EnemyName[] spawnFlyingEnemies;

    public override void Init()
    {
        base.Init();

        turns = 1;
        // Resetting here makes the first CastSpell after Init always take the curse branch.
        hasSpelled = false;

        // CastSpell is paired with the CanSpell and Spelled causes; CanSpell below always returns
        // true.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, CastSpell, EnemyReaction.ReactionCause.Spelled));
    }

    public override bool CanSpell()
    {
        return true;
    }

    public void SummonRandom()
    {
        List<int> availableGroundPositions = new List<int>();
        List<int> availableFlyingPositions = new List<int>();

        // A position can be free on the ground, in the air, or both, so the same index may land in
        // both lists.
        for (int i = 0; i < app.model.aiModel.battlefieldPositions.Count; i++)
        {
            if (app.model.aiModel.battlefieldPositions[i].owner_ground == null)
            {
                availableGroundPositions.Add(i);
            }
            if (app.model.aiModel.battlefieldPositions[i].owner_air == null)
            {
                availableFlyingPositions.Add(i);
            }
        }

        // The coin flip only matters when both lists are non-empty. With no free air slots, a free
        // ground slot is always chosen. With no free slots at all, neither branch runs and nothing
        // spawns.
        if (availableGroundPositions.Count > 0 && (availableFlyingPositions.Count == 0 || Random.Range(0f, 1f) < 0.5f))
        {
            BattlefieldPosition pos = app.model.aiModel.battlefieldPositions[availableGroundPositions[Random.Range(0, availableGroundPositions.Count)]];
            // A random name from the matching pool is turned into a string and spawned at the
            // chosen position's x and y.
            Spawn(spawnGroundEnemies[Random.Range(0, spawnGroundEnemies.Length)].ToString(), pos.x, pos.y, false);
        }
        else if (availableFlyingPositions.Count > 0)
        {
            BattlefieldPosition pos = app.model.aiModel.battlefieldPositions[availableFlyingPositions[Random.Range(0, availableFlyingPositions.Count)]];
            Spawn(spawnFlyingEnemies[Random.Range(0, spawnFlyingEnemies.Length)].ToString(), pos.x, pos.y, false);
        }
    }

    public void TurnOnSprite(Sprite _sprite)
    {
        // Each normal pose shows only when requested and boogerCounter is zero, so while boogered
        // every normal pose stays hidden.
        idle.SetActive(_sprite == Sprite.idle && boogerCounter == 0);
        hurt.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
        attack1.SetActive(_sprite == Sprite.attack1 && boogerCounter == 0);
        attack2.SetActive(_sprite == Sprite.attack2 && boogerCounter == 0);
        spell1.SetActive(_sprite == Sprite.spell1 && boogerCounter == 0);
        spell2.SetActive(_sprite == Sprite.spell2 && boogerCounter == 0);
        // Cringe also appears whenever boogerCounter is above zero, whatever pose was requested.
        cringe.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);
        booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
    }

    public override void AnimateIdle()
    {
        // The random speed stretches both the bounce and the drift. For example, 1.5 gives 0.75 s
        // bounce halves and a drift cycle of 12 s.
        float speed = Random.Range(1.25f, 1.5f);

        // Kills any sequence still running under this enemy's tweenID before the new one is built.
        DOTween.Kill(tweenID);
        Sequence sScale = DOTween.Sequence();
        sScale.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(() => TurnOnSprite(Sprite.idle));

        Sequence bounceScale = DOTween.Sequence();
        bounceScale.Append(enemySprites.transform.DOScale(new Vector3(1.15f, 0.87f, 1f), 0.5f * speed).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOScale(Vector3.one, 0.5f * speed).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

        Sequence move = DOTween.Sequence();
        move.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.168065f, -0.1f), 0.15f));
        // scl is one drift cycle. At speed 1.25, scl is 10, so X moves to -0.1 over 2.5 s, to 0.1
        // over 5 s and back to 0 over 2.5 s.
        float scl = 8 * speed;
        float turnhalf = scl / 2;
        Sequence tilt = DOTween.Sequence();
        tilt.Append(enemySprites.transform.DOLocalMoveX(-0.1f, turnhalf / 2).SetEase(Ease.OutQuad)).Append(enemySprites.transform.DOLocalMoveX(0.1f, turnhalf).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOLocalMoveX(0, turnhalf / 2).SetEase(Ease.InQuad));
        // Six down-and-up Y dips of scl/12 each also fill exactly scl, e.g. about 0.833 s per half
        // at scl 10.
        for (short i = 0; i < 3 * 2; i++)
        {
            float half = scl / 12;
            tilt.Insert(i * half * 2, enemySprites.transform.DOLocalMoveY(1.168065f - 0.1f, half).SetEase(Ease.InOutQuad));
            tilt.Insert(i * half * 2 + half, enemySprites.transform.DOLocalMoveY(1.168065f, half).SetEase(Ease.InOutQuad));
        }
        // Two Z swings of scl/4 per half likewise fill one scl cycle, keeping all three axes in
        // step when the loop repeats.
        for (short i = 0; i < 2; i++)
        {
            float half = scl / 4;
            tilt.Insert(i * half * 2, enemySprites.transform.DOLocalMoveZ(0.1f, half).SetEase(Ease.InOutQuad));
            tilt.Insert(i * half * 2 + half, enemySprites.transform.DOLocalMoveZ(-0.1f, half).SetEase(Ease.InOutQuad));
        }
        tilt.SetLoops(int.MaxValue);

        Sequence mainSeq = DOTween.Sequence();
        // The reset scale runs first and then the endless bounce. The move starts at 0, and the
        // tilt starts at 0.15, once the 0.15 s move has finished. Because of the endless loops
        // this sequence never completes.
        mainSeq.Append(sScale).Append(bounceScale).Insert(0, move).Insert(0.15f, tilt).SetId(tweenID);
        AnimTween = mainSeq;
    }

    public override void AnimateBoogered()
    {
        // Kill(true) completes the running sequence before discarding it, and the scale is then
        // reset so the new tweens start from neutral.
        AnimTween.Kill(true);

        enemySprites.transform.localScale = Vector3.one;

        TurnOnSprite(Sprite.boogered);

        Sequence bounceScale = DOTween.Sequence();
        // A single quick stretch is followed by a gentler squash that repeats endlessly.
        bounceScale.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

        Sequence bounceScale2 = DOTween.Sequence();
        bounceScale2.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetLoops(int.MaxValue);

        Sequence mainSeq = DOTween.Sequence();
        mainSeq.SetId(tweenID).Append(bounceScale).Append(bounceScale2);
        AnimTween = mainSeq;
    }

    public override void AnimateHurt()
    {
        AnimTween.Kill(true);

        enemySprites.transform.localScale = Vector3.one;

        Sequence mainSeq = DOTween.Sequence();
        // The sprite squashes while tilting -32 degrees, then stretches while tilting +32. Because
        // LocalAxisAdd is used, the net rotation is zero. DoneHurting runs when the sequence
        // finishes.
        mainSeq.AppendCallback(() => TurnOnSprite(Sprite.hurt)).Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1f, 1.75f), 0.1f).SetEase(Ease.OutQuad)).Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 1f, 0.5714f), 0.1f)).Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .SetId(tweenID)
            .OnComplete(() => DoneHurting());
        AnimTween = mainSeq;
    }

    public bool CastSpell()
    {
        turnsMade++;

        bool hasExtraSpawn = false;

        // One position with either a free ground or a free air slot is enough to allow a summon.
        for (int i = 0; i < app.model.aiModel.battlefieldPositions.Count; i++)
        {
            if (app.model.aiModel.battlefieldPositions[i].owner_ground == null || app.model.aiModel.battlefieldPositions[i].owner_air == null)
            {
                hasExtraSpawn = true;
                break;
            }
        }

        // With slots free, spells alternate curse, summon, curse, and so on. When no slot is free
        // the curse repeats.
        if (!hasSpelled || !hasExtraSpawn)
        {
            hasSpelled = true;

            AnimTween.Kill(true);

            Sequence prepare = DOTween.Sequence();
            // Every duration passes through AttackAnimTime. AddCurse(2) fires when the attack2
            // pose appears, after the windup, not at the end.
            prepare.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).Join(enemySprites.transform.DOLocalMove(new Vector3(0, 1.168065f, -0.1f), AttackAnimTime(0.15f))).AppendCallback(() => TurnOnSprite(Sprite.attack1))
                .Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
                .Append(enemySprites.transform.DOScale(new Vector3(1.15f, 0.87f, 1f), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad)).AppendCallback(() => TurnOnSprite(Sprite.attack2)).AppendCallback(() => AddCurse(2))
                .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
                .AppendCallback(() => AnimateIdle());
            AnimTween = prepare;
            return true;
        }
        else
        {
            hasSpelled = false;

            AnimTween.Kill(true);

            Sequence prepare = DOTween.Sequence();
            // This branch has the same timing as the curse branch, but uses the spell poses and
            // calls SummonRandom at the spell2 moment.
            prepare.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).Join(enemySprites.transform.DOLocalMove(new Vector3(0, 1.168065f, -0.1f), AttackAnimTime(0.15f))).AppendCallback(() => TurnOnSprite(Sprite.spell1))
                .Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
                .Append(enemySprites.transform.DOScale(new Vector3(1.15f, 0.87f, 1f), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad)).AppendCallback(() => TurnOnSprite(Sprite.spell2)).AppendCallback(() => SummonRandom())
                .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
                .AppendCallback(() => AnimateIdle());
            AnimTween = prepare;
            return true;
        }
    }
}
