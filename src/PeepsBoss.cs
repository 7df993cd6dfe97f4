/*
 * A boss enemy whose turns come from three reactions registered in Init and whose look comes from
 * DOTween sequences that swap head sprites and squash, stretch and rotate its body parts. Each
 * animation method either kills the shared AnimTween or kills by tweenID, then stores its new
 * sequence back in AnimTween, so only one animation drives the body at a time. TurnOnSprite reads
 * boogerCounter, so a booger state overrides whichever head sprite a sequence asks for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PeepsBoss : Boss
{
    public enum Sprite
    {
        idle1,
        idle2,
        hurt1,
        hurt2,
        attack1,
        attack2,
        boogered
    }


    public GameObject head = null;

    public GameObject headIdle1 = null;

    public GameObject headIdle2 = null;

    public GameObject headHurt1 = null;

    public GameObject headHurt2 = null;

    public GameObject headAttack1 = null;

    public GameObject headAttack2 = null;

    public GameObject headBooger = null;

    public GameObject body = null;

    public GameObject legLeft = null;

    public GameObject legRight = null;

    public GameObject armLeft = null;

    public GameObject armRight = null;

    public GameObject boogerObject = null;


    public override void Init()
    {
        turns = 1;
        // A nonzero initialHealth overrides health; a zero one is filled from health instead, e.g.
        // initialHealth 0 and health 8 leaves health 8 and sets initialHealth to 8.
        if (initialHealth != 0)
        {
            health = initialHealth;
        }
        initialHealth = (int)health;
        base.Init();
        HealthIconOffset = new Vector3(-0.3f, 0.4f, -0.2f);
        app.view.GUICamera.GetComponent<GUISide>().bossHeartView.SetMoves(3);
        // Two PeepEye enemies appear at fixed offsets from the boss: one column right and one row
        // up, and one column left and two rows up.
        Spawn("PeepEye", position.x + 1, position.y + 1, false);
        Spawn("PeepEye", position.x - 1, position.y + 2, false);
        // Attack needs both the CanAttack and Primed flags, while the Prime reaction below needs
        // only CanAttack.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, new EnemyReaction.Effect(Attack), EnemyReaction.ReactionCause.Attacking));

        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, new EnemyReaction.Effect(CastCurse), EnemyReaction.ReactionCause.Nothing));

        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, new EnemyReaction.Effect(Prime), EnemyReaction.ReactionCause.Primed));


    }

    public override bool CanSpell()
    {
        // Spells are only possible once health drops below 5, e.g. at 4 health CastCurse becomes
        // available.
        return (getHealth() < 5);
    }

    /// <summary>
    /// With boogerCounter at 0 exactly one head object is shown, except for boogered, which shows
    /// headHurt1 plus the booger head and booger object. While boogerCounter is above 0, the
    /// requested sprite is ignored and that booger set is shown.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite)
    {
        this.headIdle1.SetActive(_sprite == Sprite.idle1 && this.boogerCounter == 0);
        this.headIdle2.SetActive(_sprite == Sprite.idle2 && this.boogerCounter == 0);
        this.headHurt1.SetActive(_sprite == Sprite.hurt1 || _sprite == Sprite.boogered || this.boogerCounter > 0);
        this.headHurt2.SetActive(_sprite == Sprite.hurt2 && this.boogerCounter == 0);
        this.headAttack1.SetActive(_sprite == Sprite.attack1 && this.boogerCounter == 0);
        this.headAttack2.SetActive(_sprite == Sprite.attack2 && this.boogerCounter == 0);
        this.headBooger.SetActive(_sprite == Sprite.boogered || this.boogerCounter > 0);
        this.boogerObject.SetActive(_sprite == Sprite.boogered || this.boogerCounter > 0);
    }


    public override bool Prime()
    {
        // The marker prefab is loaded from Resources, parented to the boss and kept in
        // primeObject. The prime also counts as a turn made.
        primed = true;
        turnsMade += 1;
        GameObject gameObject = Instantiate<GameObject>((GameObject)Resources.Load("Prime"), base.transform);
        gameObject.transform.localPosition = new Vector3(-0.5f, 0.85f, -0.25f);
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(-90f, 0f, 180f));
        primeObject = gameObject;
        AnimatePrime();
        return true;
    }

    public override void AnimateIdle()
    {
        float t = UnityEngine.Random.Range(1.75f, 2.25f);
        // Kill(true) completes the running tween, so its last pose is applied before the reset
        // phase below starts.
        AnimTween.Kill(true);
        AnimTimeSeed();

        Sequence sequence1 = DOTween.Sequence();

        // Reset phase: scale, rotations, arm angles (105 and 65) and leg heights (0.29 and 0.27)
        // return to the base pose that the looping phase also starts and ends on.
        sequence1.Append(enemySprites.transform.DOScale(Vector3.one, AnimTime(0.15f))).Join(enemySprites.transform.DOLocalRotate(Vector3.zero, AnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(head.transform.DOLocalRotate(Vector3.zero, AnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(armRight.transform.DOLocalRotate(new Vector3(0f, 0f, 105f), AnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(armLeft.transform.DOLocalRotate(new Vector3(0f, 0f, 65f), AnimTime(0.15f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(legRight.transform.DOLocalMoveY(0.29f, AnimTime(0.15f), false).SetEase(Ease.InQuad)).Join(legLeft.transform.DOLocalMoveY(0.27f, AnimTime(0.15f), false).SetEase(Ease.InQuad)).Join(enemySprites.transform.DOLocalMoveY(0f, AnimTime(0.15f), false).SetEase(Ease.InQuad));

        Sequence sequence2 = DOTween.Sequence();
        // Sway loop in three phases: lean one way with idle1, lean the other way with idle2 while
        // the leg heights swap for a stepping look, then return to the base pose with idle1.
        // Within a phase the longest joined tween sets its length, so the second phase lasts
        // AnimTime(1.5f) even though the legs finish at half that.
        sequence2.AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.idle1);
        }).Append(enemySprites.transform.DOLocalRotate(new Vector3(5f, 0f, -5f), AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.OutQuad)).Join(head.transform.DOLocalRotate(new Vector3(0f, 0f, -15f), AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.OutQuad)).Join(armRight.transform.DOLocalRotate(new Vector3(0f, 0f, 50f), AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.OutQuad))
            .Join(armLeft.transform.DOLocalRotate(new Vector3(0f, 0f, 10f), AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.OutQuad));
        sequence2.AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.idle2);
        }).Append(enemySprites.transform.DOLocalRotate(new Vector3(-5f, 0f, 5f), AnimTime(1.5f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(head.transform.DOLocalRotate(new Vector3(0f, 0f, 10f), AnimTime(1.5f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(armRight.transform.DOLocalRotate(new Vector3(0f, 0f, 150f), AnimTime(1.5f), RotateMode.Fast).SetEase(Ease.InOutQuad)).Join(armLeft.transform.DOLocalRotate(new Vector3(0f, 0f, 110f), AnimTime(1.5f), RotateMode.Fast).SetEase(Ease.InOutQuad))
            .Join(legRight.transform.DOLocalMoveY(0.27f, AnimTime(0.75f), false).SetEase(Ease.InOutQuad)).Join(legLeft.transform.DOLocalMoveY(0.29f, AnimTime(0.75f), false).SetEase(Ease.InOutQuad));
        sequence2.AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.idle1);
        }).Append(enemySprites.transform.DOLocalRotate(Vector3.zero, AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(head.transform.DOLocalRotate(Vector3.zero, AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(armRight.transform.DOLocalRotate(new Vector3(0f, 0f, 105f), AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(armLeft.transform.DOLocalRotate(new Vector3(0f, 0f, 65f), AnimTime(0.75f), RotateMode.Fast).SetEase(Ease.InQuad)).Join(legRight.transform.DOLocalMoveY(0.29f, AnimTime(0.75f), false).SetEase(Ease.InOutQuad)).Join(legLeft.transform.DOLocalMoveY(0.27f, AnimTime(0.75f), false).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue).SetId(tweenID);

        Sequence sequence = DOTween.Sequence();
        sequence.Append(sequence1).Append(sequence2).SetId(tweenID);
        AnimTween = sequence;
    }

    public override void AnimateHurt()
    {
        // Killing by id rather than through AnimTween also stops the nested sequences tagged with
        // tweenID. The tweens are not completed, so scale is reset by hand.
        DOTween.Kill(tweenID);
        enemySprites.transform.localScale = Vector3.one;

        Sequence sequence = DOTween.Sequence();
        // Squash and stretch: stretch tall while tipping -32 degrees on x, then squash wide while
        // adding +32 back, so the net rotation is zero. Total length is HurtAnimTime of 0.1, 0.1
        // and 0.3. DoneHurting runs only when the sequence completes.
        sequence.AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.hurt1);
        }).Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), HurtAnimTime(0.1f)).SetEase(Ease.OutQuad)).Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), HurtAnimTime(0.1f), RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)).Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.67f, 1f), HurtAnimTime(0.1f))).Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), HurtAnimTime(0.1f), RotateMode.LocalAxisAdd))
            .AppendCallback(delegate
            {
                this.TurnOnSprite(Sprite.hurt2);
            }).Append(enemySprites.transform.DOScale(Vector3.one, HurtAnimTime(0.3f))).SetId(tweenID).OnComplete(delegate
            {
                DoneHurting();
            });

        AnimTween = sequence;
    }
    public override void AnimateAttack()
    {
        AnimTween.Kill(true);
        
        Sequence sequence = DOTween.Sequence();
        // Windup: settle to base scale and position, then squash and stretch, then switch to
        // attack2 and fire the bullet.
        sequence.AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.attack1);
        }).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).Join(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), AttackAnimTime(0.15f), false)).Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f))).Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f)))
            .AppendCallback(delegate
            {
                this.TurnOnSprite(Sprite.attack2);
            }).AppendCallback(delegate
            {
                this.MakeBullet();
            })
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y))));

        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            sequence.AppendCallback(delegate
            {
                base.AnimateAttack();
            });
        }
        else
        {
            sequence.AppendCallback(delegate
            {
                base.AnimateAttack();
            });
        }

        // After a pause, EndEvent is called first and only then does the idle loop restart.
        sequence.AppendInterval(AttackAnimTime(0.5f))
        .AppendCallback(delegate
        {
            this.app.controller.eventsController.EndEvent();
        })
        .AppendCallback(delegate
        {
            this.AnimateIdle();
        });
        AnimTween = sequence;
    }

    /// <summary>
    /// Uses the same windup as AnimateAttack but adds 2 curse in place of a bullet and counts as a
    /// turn made. It returns to idle without calling EndEvent.
    /// </summary>
    public bool CastCurse()
    {
        AnimTween.Kill(true);
        turnsMade += 1;

        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.attack1);
        }).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).Join(enemySprites.transform.DOLocalMove(new Vector3(0f, 0f, 0f), AttackAnimTime(0.15f), false)).Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f))).Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f)))
        .AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.attack2);
        }).AppendCallback(delegate
        {
            this.AddCurse(2);
        }).AppendInterval(AttackAnimTime(0.5f))
        .AppendCallback(delegate
        {
            this.AnimateIdle();
        });

        AnimTween = sequence;
        return true;
    }

    public override void AnimateBoogered()
    {
        // The booger flash and gibs play at once, half a unit above the boss.
        AnimTween.Kill(true);
        AnimTimeSeed();

        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.boogered);
        app.view.gibsView.Gibs(transform.position + new Vector3(0f, 0.5f, 0f), GibsView.Size.Mini, new List<GibsView.Type>
        {
            GibsView.Type.Boogers,
            GibsView.Type.SplurtBoogers
        });

        Sequence sequence1 = DOTween.Sequence();
        // A single pop (tall stretch, then back to normal) plays once before the endless wobble in
        // the second sequence.
        sequence1.Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1f), AnimTime(0.1f))).Append(enemySprites.transform.DOScale(Vector3.one, AnimTime(0.3f)));

        Sequence sequence2 = DOTween.Sequence();
        sequence2.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), AnimTime(0.5f))).Append(enemySprites.transform.DOScale(Vector3.one, AnimTime(0.3f))).SetLoops(int.MaxValue);
    
        Sequence sequence = DOTween.Sequence();
        sequence.Append(sequence1).Append(sequence2).SetId(tweenID);
        AnimTween = sequence;
    }

    public override void AnimatePrime()
    {
        // A double squash leads into the attack1 head, which then stays while the scale wobble
        // loops until another animation replaces it.
        AnimTween.Kill(true);
        AnimTimeSeed();

        Sequence sequence1 = DOTween.Sequence();
        sequence1.Append(enemySprites.transform.DOScale(new Vector3(0.91f, 1.1f, 1f), AnimTime(0.15f))).Append(enemySprites.transform.DOScale(new Vector3(1.1f, 0.91f, 1f), AnimTime(0.15f)))
        .AppendCallback(delegate
        {
            this.TurnOnSprite(Sprite.attack1);
        });

        Sequence sequence2 = DOTween.Sequence();
        sequence2.Append(enemySprites.transform.DOScale(new Vector3(0.91f, 1.1f, 1f), AnimTime(0.15f))).Append(enemySprites.transform.DOScale(new Vector3(1.1f, 0.91f, 1f), AnimTime(0.2f))).SetLoops(int.MaxValue).SetId(tweenID);

        Sequence sequence = DOTween.Sequence();
        sequence.Append(sequence1).Append(sequence2).SetId(tweenID);

        AnimTween = sequence;
    }

    public override void BossTimeToDie()
    {
        // The highest-index enemy is removed each pass until one remains. This relies on timeToDie
        // taking the enemy out of app.model.enemies; otherwise the count never drops.
        while (app.model.enemies.Count > 1)
        {
            app.model.enemies[app.model.enemies.Count - 1].timeToDie();
        }
    }
}
