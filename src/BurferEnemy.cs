/*
 * Runs an enemy on a 3-by-3 battlefield grid that heals adjacent allies, relocates to cells in
 * front of occupied columns, and primes before attacking. Init registers reactions that pair a
 * condition with an action. CanSpell fills enemiesToHeal, which BarfHeart reads, and CanMove fills
 * move_candidates, which MoveToCover reads, so each check must run before its action in the same
 * turn. Moving goes through UpdatePositionTeleport, which shifts grid ownership and defense totals
 * before setPositionTeleport and Teleport play the tween. Each animation method first kills the
 * running AnimTween, then builds a DOTween sequence and stores it back in AnimTween.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BurferEnemy : Enemy
{
    /// <summary>
    /// Child objects holding one look each; TurnOnSprite shows exactly the ones that match the
    /// requested Sprite value.
    /// </summary>
    public GameObject idle;
    public GameObject attack1;
    public GameObject attack2;
    public GameObject prime;
    public GameObject hurt;
    public GameObject booger;

    /// <summary>
    /// Template cloned once per healed ally in BarfHeart; each clone is destroyed when its flight
    /// ends.
    /// </summary>
    public GameObject heart;

    public enum Sprite
    {
        idle,
        attack1,
        attack2,
        prime,
        hurt,
        boogered
    }

    public GameObject shadow;

    /// <summary>
    /// Grid cells as {x, y} pairs that CanMove rebuilds on every call and MoveToCover picks from at
    /// random.
    /// </summary>
    List<int[]> move_candidates = new List<int[]>();
    /// <summary>
    /// Neighbours that CanSpell found needing health; BarfHeart sends one heart to each entry.
    /// </summary>
    List<Enemy> enemiesToHeal = new List<Enemy>();

    public override void Init()
    {
        base.Init();
        turns = 1;
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, Heal, EnemyReaction.ReactionCause.Spelled));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToCover, EnemyReaction.ReactionCause.Moving));
        // The attack entry is registered before the prime entry and needs the Primed and CanAttack
        // flags combined, while the prime entry needs only CanAttack.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Primed | EnemyReaction.ReactionCause.CanAttack, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
    }

    public void TurnOnSprite(Sprite _sprite)
    {
        // A positive boogerCounter overrides whatever look was asked for, so every animation shows
        // the boogered look while it lasts.
        if (boogerCounter > 0)
        {
            _sprite = Sprite.boogered;
        }
        idle.SetActive(_sprite == Sprite.idle);
        attack1.SetActive(_sprite == Sprite.attack1);
        attack2.SetActive(_sprite == Sprite.attack2);
        prime.SetActive(_sprite == Sprite.prime);
        // The boogered look reuses the hurt object with the booger overlay on top, and it also
        // hides the shadow.
        hurt.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.boogered);
        booger.SetActive(_sprite == Sprite.boogered);
        shadow.SetActive(_sprite != Sprite.boogered);
    }

    public override bool CanMove()
    {
        // The scan starts at its own row, so an air unit sharing its own cell also blocks the
        // move, while its own ground slot is skipped by the row check below.
        for (int i = battlefieldPosition.y; i < 3; i++)
        {
            // Check entire column behind
            if (app.model.aiModel.battlefieldPositions[
                app.model.aiModel.battlefieldPositionIndex[battlefieldPosition.x, i]]
                .owner_air != null)
            {
                return false; // stop moving to cover if there's any air units behind
            }

            if (i != battlefield_position.y && app.model.aiModel.battlefieldPositions[
                    app.model.aiModel.battlefieldPositionIndex[battlefieldPosition.x, i]]
                .owner_ground != null)
            {
                return false; // stop moving to cover if there's any ground units behind
            }
        }

        // Each column is scanned from row 0 upward, and its cells count only if something blocks
        // that column further up. Example: a column with a ground unit at row 2 and empty rows 0
        // and 1 yields (x,0) and (x,1), while a column whose only unit is a ground unit at row 0
        // yields nothing.
        move_candidates.Clear();
        for (short i = 0; i < 3; i++)
        {
            List<int[]> tmp = new List<int[]>();
            bool grounded = false;
            for (short j = 0; j < 3; j++)
            {
                // An air-occupied cell is itself added as a candidate and ends the column scan;
                // UpdatePositionTeleport swaps places with whatever holds the destination in this
                // enemy's layer.
                if (app.model.aiModel.battlefieldPositions[
                    app.model.aiModel.battlefieldPositionIndex[i, j]].owner_air != null)
                {
                    tmp.Add(new int[] {i, j});
                    grounded = true;
                    break;
                }

                // Its own cell is never a candidate, but the scan goes on past it.
                if (i == battlefieldPosition.x && j == battlefieldPosition.y)
                {
                    continue;
                }

                // A ground unit at row 0 is stepped over without being offered, and a ground unit
                // at row 1 or 2 marks the column as covered and stops the scan.
                if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, j]]
                    .owner_ground != null)
                {
                    if (j != 0)
                    {
                        grounded = true;
                        break;
                    }

                    continue;
                }

                tmp.Add(new int[] {i, j});
            }

            // A column is dropped if nothing covered it or if no free cell came before the
            // blocker.
            if (!grounded || tmp.Count <= 0) continue;
            move_candidates.AddRange(tmp);
        }

        if (move_candidates.Count > 0)
        {
            return true;
        }

        return false;
    }

    public override bool CanSpell()
    {
        enemiesToHeal.Clear();
        List<int[]> surroundingSpaces = new List<int[]>();
        // The four orthogonal neighbours, in the order left, up, right, down; diagonals are never
        // healed.
        surroundingSpaces.Add(new[] {battlefieldPosition.x - 1, battlefieldPosition.y});
        surroundingSpaces.Add(new[] {battlefieldPosition.x, battlefieldPosition.y - 1});
        surroundingSpaces.Add(new[] {battlefieldPosition.x + 1, battlefieldPosition.y});
        surroundingSpaces.Add(new[] {battlefieldPosition.x, battlefieldPosition.y + 1});

        List<int[]> positions = surroundingSpaces;
        for (short i = 0; i < 4; i++)
        {
            // Neighbours outside the 0..2 range on either axis are skipped. Example: from (0,1),
            // the cell (-1,1) is skipped and (0,0), (1,1) and (0,2) are checked.
            if (positions[i][0] < 0 || positions[i][0] > 2 ||
                positions[i][1] < 0 || positions[i][1] > 2) continue;

            // Ground and air occupants of one cell are checked separately, so a single
            // neighbouring cell can add two enemies.
            if (app.model.aiModel.battlefieldPositions[
                    app.model.aiModel.battlefieldPositionIndex[positions[i][0], positions[i][1]]]
                .owner_ground != null)
            {
                Enemy enemy = app.model.aiModel.battlefieldPositions[
                    app.model.aiModel.battlefieldPositionIndex[positions[i][0], positions[i][1]]].owner_ground
                    .GetComponent<Enemy>();
                if (enemy.NeedsHealth())
                {
                    enemiesToHeal.Add(enemy);
                }
            }

            if (app.model.aiModel.battlefieldPositions[
                    app.model.aiModel.battlefieldPositionIndex[positions[i][0], positions[i][1]]].owner_air != null)
            {
                Enemy enemy = app.model.aiModel.battlefieldPositions[
                    app.model.aiModel.battlefieldPositionIndex[positions[i][0], positions[i][1]]].owner_air
                    .GetComponent<Enemy>();
                if (enemy.NeedsHealth())
                {
                    enemiesToHeal.Add(enemy);
                }
            }
        }

        if (enemiesToHeal.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds its health to the defense of the cell it leaves and scores itself before teleporting,
    /// then counts one turn made.
    /// </summary>
    public bool MoveToCover()
    {
        app.model.aiModel
            .battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y]]
            .addToDefense(health);
        ScoreEnemy();
        // Random.Range with int bounds excludes the upper bound, so any index is valid; the list
        // must be non-empty, which is what a true result from CanMove guarantees.
        int random_int = Random.Range(0, move_candidates.Count);
        UpdatePositionTeleport(app.model.aiModel
            .battlefieldPositionIndex[move_candidates[random_int][0], move_candidates[random_int][1]]);
        turnsMade++;
        return true;
    }

    /// <summary>
    /// Moves this enemy to the given battlefield index. If another enemy of the same layer holds
    /// that cell, the two swap places; otherwise its old cells are released. Defense is removed
    /// from the old cell and added at the new one.
    /// </summary>
    public void UpdatePositionTeleport(int _battlefield_index)
    {
        BattlefieldPosition dest_battlefieldPosition = app.model.aiModel.battlefieldPositions[_battlefield_index];
        // Ground units use an offset of 1, which makes every defense loop run one fewer time than
        // for air. Example: at row 2 a ground unit repeats twice (i = 1, 0), while an air unit
        // repeats three times; a ground unit at row 0 starts at -1 and never repeats.
        short offsetY = enemyType == EnemyType.Ground ? (short) 1 : (short) 0;
        GameObject destEnemy = enemyType == EnemyType.Ground
            ? dest_battlefieldPosition.owner_ground
            : dest_battlefieldPosition.owner_air;

        // The occupant is moved onto this enemy's current cell before this enemy's own position
        // changes, so both setPosition and ChangeOwnership still see the old coordinates.
        if (destEnemy != null)
        {
            for (short i =
                (short) (destEnemy.GetComponent<Enemy>().position.y - offsetY);
                i >= 0;
                i--)
            {
                // These defense loops each index one cell, whatever the row counter i is,
                // so each repeat adds or removes the same amount from that cell.
                app.model.aiModel.battlefieldPositions[_battlefield_index]
                    .removeDefense(destEnemy.GetComponent<Enemy>().getHealth());
            }


            destEnemy.GetComponent<Enemy>().setPosition(position.x, position.y);
            ChangeOwnership(position.x, position.y, destEnemy);

            for (short i = (short) (destEnemy.GetComponent<Enemy>().position.y - offsetY);
                i >= 0;
                i--)
            {
                app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[
                        destEnemy.GetComponent<Enemy>().position.x, destEnemy.GetComponent<Enemy>().position.y]]
                    .addToDefense(destEnemy.GetComponent<Enemy>().getHealth());
            }
        }
        else
        {
            // A width of 3 means the enemy spans a whole row, so all three cells of that row are
            // released in its layer.
            if (enemyType == EnemyType.Ground)
            {
                if (enemyWidth == 3)
                {
                    for (short i = 0; i < 3; i++)
                    {
                        app.model.aiModel
                            .battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, position.y]]
                            .owner_ground = null;
                    }
                }
                else
                {
                    app.model.aiModel
                        .battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y]]
                        .owner_ground = null;
                }
            }
            else
            {
                if (enemyWidth == 3)
                {
                    for (short i = 0; i < 3; i++)
                    {
                        app.model.aiModel
                            .battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, position.y]]
                            .owner_air = null;
                    }
                }
                else
                {
                    app.model.aiModel
                        .battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y]]
                        .owner_air = null;
                }
            }
        }

        // Defense is removed at the current position here and added at the new position after
        // setPositionTeleport, which updates position in between.
        for (short i = (short) (position.y - offsetY); i >= 0; i--)
        {
            app.model.aiModel.battlefieldPositions[
                app.model.aiModel.battlefieldPositionIndex[position.x, position.y]].removeDefense(getHealth());
        }


        // The teleport tween has to start before ChangeOwnership so that ownership is written
        // against the destination's x and y.
        setPositionTeleport(app.model.aiModel.battlefieldPositions[_battlefield_index].x,
            app.model.aiModel.battlefieldPositions[_battlefield_index].y, AttackAnimTime(1f));
        ChangeOwnership(app.model.aiModel.battlefieldPositions[_battlefield_index].x,
            app.model.aiModel.battlefieldPositions[_battlefield_index].y);

        for (short i = (short) (position.y - offsetY); i >= 0; i--)
        {
            app.model.aiModel.battlefieldPositions[
                app.model.aiModel.battlefieldPositionIndex[position.x, position.y]].addToDefense(getHealth());
        }
    }

    /// <summary>
    /// Stores the grid coordinates, converts them to world space and starts the teleport tween,
    /// keeping the current world height.
    /// </summary>
    public void setPositionTeleport(int _x, int _y, float animate_time = 1.0f)
    {
        position.x = _x;
        position.y = _y;
        // Columns are centred and spaced 1.25 apart, and rows map to z spaced 0.9 apart with a
        // -2.8 shift. Example: with a roomWidth of 3, x 0 gives -1.25 and x 2 gives 1.25; with a
        // roomHeight of 3, y 0 gives z -1.0 and y 2 gives z -2.8.
        float x = (position.x - (app.model.aiModel.roomWidth - 1) / 2f) * 1.25f;
        float y = (app.model.aiModel.roomHeight - 1 - position.y) * 0.9f - 2.8f;

        Teleport(new Vector3(x, transform.position.y, y));
    }

    /// <summary>
    /// Plays a stretch and squash, shrinks to zero, moves while invisible and pops back. The base
    /// durations sum to 1.0 before AttackAnimTime scales them.
    /// </summary>
    public void Teleport(Vector3 _position)
    {
        // Kill(true) jumps the previous tween to its end, so any pending scale or callbacks settle
        // first and do not fight the new sequence.
        AnimTween.Kill(true);
        Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOScale(new Vector3(0.8f, 1.25f, 1f), AttackAnimTime(0.25f))
                .SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(new Vector3(1.25f, 0.8f, 1f), AttackAnimTime(0.15f))
                .SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(Vector3.zero, AttackAnimTime(0.1f))
                .SetEase(Ease.InOutQuad))
            .Append(transform.DOMove(_position, AttackAnimTime(0.15f)))
            .Append(transform.DOScale(new Vector3(1.25f, 0.8f, 1f), AttackAnimTime(0.15f))
                .SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(Vector3.one, AttackAnimTime(0.2f))
                .SetEase(Ease.InOutQuad));
        // After landing, the enemy resumes the pulsing primed animation or the idle one, depending
        // on its primed state.
        if (primed)
        {
            seq.AppendCallback(() => { AnimatePrime(); });
        }
        else
        {
            seq.AppendCallback(() => { AnimateIdle(); });
        }

        AnimTween = seq;
    }

    public override void AnimateIdle()
    {
        // A random cycle length keeps several idle enemies out of step. Example: anim_time 4 gives
        // phases of 1.2 and 0.8 seconds, so one loop takes 2.0 seconds.
        float anim_time = Random.Range(3.75f, 5.25f);
        AnimTween.Kill(true);
        TurnOnSprite(Sprite.idle);
        Sequence squishSeq1 = DOTween.Sequence();
        squishSeq1.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f));
        Sequence squishSeq2 = DOTween.Sequence();
        // The opposing scales multiply to about 1 (0.8 × 1.25), so the squish keeps the sprite's
        // area roughly constant.
        squishSeq2.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * anim_time)
                .SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f * anim_time)
                .SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);
        Sequence idleSeq = DOTween.Sequence();
        idleSeq.Append(squishSeq1)
            .Append(squishSeq2)
            .SetId(tweenID);
        AnimTween = idleSeq;
    }

    /// <summary>
    /// Plays a two-step punch once, then loops a wider squash and rebound until another animation
    /// kills it.
    /// </summary>
    public override void AnimatePrime()
    {
        AnimTween.Kill(true);
        TurnOnSprite(Sprite.prime);
        Sequence firstPunchSeq = DOTween.Sequence();
        firstPunchSeq.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f));
        Sequence primeSeq = DOTween.Sequence();
        primeSeq.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f))
            .SetLoops(int.MaxValue)
            .SetId(tweenID);
        Sequence seq = DOTween.Sequence();
        seq.Append(firstPunchSeq)
            .Append(primeSeq)
            .SetId(tweenID);
        AnimTween = seq;
    }

    public override void AnimateHurt()
    {
        AnimTween.Kill(true);
        // The scale is reset first so that the stretch starts from rest even if a previous tween
        // stopped midway.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.hurt);
        Sequence seq = DOTween.Sequence();
        // Scale pairs such as 0.5714 × 1.75 keep the area near 1. The -32 and +32 additive
        // rotations on the x axis cancel out, so the sprite ends upright when DoneHurting runs.
        seq.Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f).SetEase(Ease.OutQuad))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .SetId(tweenID)
            .OnComplete(() => { DoneHurting(); });
        AnimTween = seq;
    }

    public override void AnimateAttack()
    {
        AnimTween.Kill(true);
        Sequence seq = DOTween.Sequence();
        // The sprite swaps from attack1 to attack2, and MakeBullet fires at the tallest stretch.
        // The final settle lasts 0.25 per row between this enemy's row and the last map row.
        // Example: with mapSize.y 3, row 0 gives 0.5 and row 2 gives zero.
        seq.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
            .AppendCallback(() => { TurnOnSprite(Sprite.attack1); })
            .Append(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), AttackAnimTime(0.15f)))
            .Join(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f)))
            .AppendCallback(() => { TurnOnSprite(Sprite.attack2); })
            .Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f)))
            .AppendCallback(() => { MakeBullet(); })
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f) *
                                                                (app.model.mapModel.mapSize.y - 1 -
                                                                 battlefield_position.y)));

        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            seq.AppendCallback(() => { base.AnimateAttack(); });
        }
        else
        {
            seq.AppendCallback(() => { base.AnimateAttack(); });
        }

        // After a half-step pause, the event is ended before the enemy drops back to idle.
        seq.AppendInterval(AttackAnimTime(0.5f))
            .AppendCallback(() => { app.controller.eventsController.EndEvent(); })
            .AppendCallback(() =>
            {
                AnimateIdle();
            });

        AnimTween = seq;
    }

    /// <summary>
    /// Uses the same timing as AnimateAttack with the two attack sprites in reverse order, releases
    /// hearts instead of a bullet, counts one turn and always returns true.
    /// </summary>
    public bool Heal()
    {
        AnimTween.Kill(true);
        turnsMade++;

        Sequence seq = DOTween.Sequence();
        seq.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
            .AppendCallback(() => { TurnOnSprite(Sprite.attack2); })
            .Append(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), AttackAnimTime(0.15f)))
            .Join(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f)))
            .AppendCallback(() => { TurnOnSprite(Sprite.attack1); })
            .Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f)))
            .AppendCallback(() => { BarfHeart(); })
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f) *
                                                                (app.model.mapModel.mapSize.y - 1 -
                                                                 battlefield_position.y)))
            .AppendCallback(() => { AnimateIdle(); })
            .AppendInterval(AttackAnimTime(0.5f))
            .AppendCallback(() => { app.controller.eventsController.EndEvent(); });

        AnimTween = seq;
        return true;
    }

    /// <summary>
    /// Each heart flies from just above this enemy to one ally found by CanSpell and restores 1
    /// health when it lands. The list must not change before the call.
    /// </summary>
    public void BarfHeart()
    {
        for (short i = 0; i < enemiesToHeal.Count; i++)
        {
            GameObject new_heart = Instantiate(heart);
            new_heart.transform.position = transform.position + new Vector3(0f, 0.61f, -0.129f);
            new_heart.transform.rotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
            new_heart.SetActive(true);
            // The enemy is copied into a local inside the loop because the for-loop counter is one
            // shared variable, so the deferred AddHealth callback would otherwise read it after
            // the loop had moved on.
            Enemy healingEnemy = enemiesToHeal[i];
            Sequence heartSeq = DOTween.Sequence();
            // X and Z glide for 0.5. Y rises toward 0.5 above the target, and a second Y tween
            // inserted at 0.25, lasting 0.125, brings the heart down to the target's height by
            // 0.375, so it travels in an arc.
            heartSeq.Append(new_heart.transform.DOMoveX(enemiesToHeal[i].transform.position.x, AttackAnimTime(0.5f))
                    .SetEase(Ease.InOutQuad))
                .Join(new_heart.transform
                    .DOMoveY(enemiesToHeal[i].transform.position.y + 0.5f, AttackAnimTime(0.375f)).SetEase(Ease.InQuad))
                .Join(new_heart.transform
                    .DOMoveZ(enemiesToHeal[i].transform.position.z + (-0.2f), AttackAnimTime(0.5f))
                    .SetEase(Ease.InOutQuad))
                .Insert(AttackAnimTime(0.25f), new_heart.transform
                    .DOMoveY(enemiesToHeal[i].transform.position.y, AttackAnimTime(0.125f))
                    .SetEase(Ease.OutQuad))
                .AppendCallback(() => { healingEnemy.AddHealth(1); })
                .AppendCallback(() => { Destroy(new_heart); });
        }
    }

    /// <summary>
    /// Resets the scale, throws large booger gibs and plays one big stretch. A gentle wobble then
    /// loops until another animation kills it.
    /// </summary>
    public override void AnimateBoogered()
    {
        AnimTween.Kill(true);
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.boogered);
        app.view.gibsView.Gibs(transform.position + new Vector3(0f, 0.5f, 0f), GibsView.Size.Large,
            new List<GibsView.Type>
            {
                GibsView.Type.Boogers,
                GibsView.Type.SplurtBoogers
            });
        Sequence seq = DOTween.Sequence();
        // The opening stretch of 0.5 × 2 keeps the area at 1 before the sprite settles back to
        // normal scale.
        seq.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
        Sequence loopSeq = DOTween.Sequence();
        loopSeq.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .SetLoops(int.MaxValue);
        Sequence totalSeq = DOTween.Sequence();
        totalSeq.Append(seq)
            .Append(loopSeq)
            .SetId(tweenID);

        AnimTween = totalSeq;
    }
}
