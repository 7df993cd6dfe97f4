/*
 * Drives one boss enemy: an exposed heart behind a ribcage that opens and closes, a head and arms
 * posed by DOTween sequences, and movement across a 3-row battlefield grid. Init registers three
 * reactions that pair the CanSpell, CanMove and CanAttack checks with OpenChest, MoveToOpening and
 * Attack. Together these make the boss walk forward to row 2, attack from there, and reopen its
 * chest whenever it is closed. The shared chestOpen flag decides how Hurt treats damage: a hit on
 * an open chest closes it and goes through, while positive damage on a closed chest is resisted.
 * turnsMade counts progress, and AddHearts only acts when it equals 2.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class CaddyBoss : Boss
{
    public GameObject ribLeft, ribRight;
    public GameObject heart, heartIdle, heartCringe, heartSmile, heartHurt;
    public GameObject head, headIdle, headCringe, headPrime, headAttack, headHurt;
    public GameObject back;
    public GameObject armLeftUpper, armLeftLower, armLeftHand;
    public GameObject armRightUpper, armRightLower, armRightHand;
    public List<GameObject> boogerObjects;
    public Light curseLight;
    /// <summary>
    /// True while the ribs are swung open and the heart is exposed. Hurt, CanSpell, OpenChest and
    /// CloseChest read or write it.
    /// </summary>
    private bool chestOpen;
    public Light heartLight;

    /// <summary>
    /// Head poses for TurnOnSprite. Boogered has no head object of its own; it shows the cringe
    /// head plus the booger objects.
    /// </summary>
    public enum Sprite {
        Idle,
        Cringe,
        Prime,
        Attack,
        Hurt,
        Boogered
    }

    public enum HeartSprite {
        Idle, 
        Cringe,
        Smile,
        Hurt
    }

    /// <summary>
    /// A nonzero initialHealth is used as the starting health. initialHealth is then copied back
    /// from health, so both match before base.Init runs.
    /// </summary>
    public override void Init()
    {
        turns = 3;
        if (initialHealth != 0) {
            health = initialHealth;
        }
        initialHealth = (int)health;
        base.Init();
        // The chest starts open with the heart light on, so the first hit lands and closes it.
        chestOpen = true;
        ribLeft.transform.localRotation = Quaternion.Euler(0, 55, 0);
        ribRight.transform.localRotation = Quaternion.Euler(0, -55, 0);

        heartLight.intensity = 3;

        // Each reaction links a check to the method run when that check passes.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, new EnemyReaction.Effect(OpenChest), EnemyReaction.ReactionCause.Nothing));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, new EnemyReaction.Effect(MoveToOpening), EnemyReaction.ReactionCause.Moving));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, new EnemyReaction.Effect(Attack), EnemyReaction.ReactionCause.Attacking));
    }

    /// <summary>
    /// An active booger counter overrides any requested pose. For example,
    /// TurnOnSprite(Sprite.Attack) while boogerCounter is 1 shows the cringe head and the boogers.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite) {
        if (boogerCounter > 0) _sprite = CaddyBoss.Sprite.Boogered;
        headIdle.SetActive(_sprite == Sprite.Idle);
        headCringe.SetActive(_sprite == Sprite.Cringe || _sprite == Sprite.Boogered);
        headPrime.SetActive(_sprite == Sprite.Prime);
        headAttack.SetActive(_sprite == Sprite.Attack);
        headHurt.SetActive(_sprite == Sprite.Hurt);
        for (int i = 0; i < boogerObjects.Count; i++) {
            boogerObjects[i].SetActive(_sprite == Sprite.Boogered);            
        }
    }

     public void TurnOnHeartSprite(HeartSprite _sprite) {
        heartIdle.SetActive(_sprite == HeartSprite.Idle);
        heartCringe.SetActive(_sprite == HeartSprite.Cringe);
        heartSmile.SetActive(_sprite == HeartSprite.Smile);
        heartHurt.SetActive(_sprite == HeartSprite.Hurt);
    }

    /// <summary>
    /// Turns up to two non-heart blocks on the puzzle grid into heart blocks, and only when
    /// turnsMade is exactly 2.
    /// </summary>
    public void AddHearts() 
    {
        if (turnsMade == 2) {
            List<Block> openBlocks = new List<Block>();
            for(short y = 0; y < app.view.puzzle.height; y++)
            {
                for(short x = 0; x < app.view.puzzle.width; x++)
                {
                    if (app.view.puzzle.blocks[x, y].GetComponent<Block>().block_type != Block.BlockType.Heart) {
                        openBlocks.Add(app.view.puzzle.blocks[x, y].GetComponent<Block>());
                    }
                }
            }
            // Each picked block is removed from openBlocks, so the same cell is never chosen
            // twice. With fewer than two candidates, only the available ones are converted, and
            // none if the board is all hearts.
            for (short i = 0; i < 2; i++) {
                if (openBlocks.Count > 0) {
                    int _rand = UnityEngine.Random.Range(0, openBlocks.Count);
                    openBlocks[_rand].Despawn();
                    app.view.puzzle.setBlock(Block.BlockType.Heart, (short)openBlocks[_rand].position.x, (short)openBlocks[_rand].position.y, true);
                    openBlocks.RemoveAt(_rand);
                }
            }          
        }   
    }

    /// <summary>
    /// Steps one row forward until row 2. From row 2 it sidesteps to an unshielded neighbour
    /// column, trying left before right. turnsMade rises by one even when no neighbour is free, and
    /// the method returns true either way.
    /// </summary>
    public bool MoveToOpening() 
    {
        if (position.y < 2) {
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]);
        } else if (position.x > 0 && app.view.shitView.availableShit[position.x-1].shielding == false) {
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x-1, position.y]);
        } else if (position.x < 2 && app.view.shitView.availableShit[position.x+1].shielding == false) {
            UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x+1, position.y]);
        }          
        turnsMade += 1;
        return true;
    }

    /// <summary>
    /// Attacks are only possible from row 2 and while no booger counter is active.
    /// </summary>
    public override bool CanAttack()
    {
        if (position.y == 2 && boogerCounter == 0) {
            return true;
        }
        return false;
    }

    public override bool CanMove()
    {
        if (position.y != 2) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The chest-opening reaction is only possible while the chest is closed.
    /// </summary>
    public override bool CanSpell()
    {
         if (!chestOpen) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Kill(true) completes the previous tween before it is replaced, so the body parts reach its
    /// end pose first. AnimTimeSeed comes before every AnimTime call in this method.
    /// </summary>
    public override void AnimateIdle() 
    {
        AnimTween?.Kill(true);
        AnimTimeSeed();

        // Snaps the body back to the resting pose in a short step before the looping parts start.
        Sequence _chestOpen = DOTween.Sequence()
        .Append(enemySprites.transform.DOScale(Vector3.one, AnimTime(0.15f, true)))
        .Join(enemySprites.transform.DOLocalRotate(new Vector3(0, 180f, 0), AnimTime(0.15f, true)))
        .Join(head.transform.DOLocalRotate(new Vector3(333f, 0f, 0f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(back.transform.DOLocalRotate(new Vector3(16f, 0f, 0f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftUpper.transform.DOLocalRotate(new Vector3(319f, 353f, 353f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftLower.transform.DOLocalRotate(new Vector3(350f, 359f, 330f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightUpper.transform.DOLocalRotate(new Vector3(319f, 353f, 353f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightLower.transform.DOLocalRotate(new Vector3(350f, 359f, 330f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad));

        // Sways the neck and arms between a cringe pose and an idle pose, swapping the head sprite
        // at the start of each half.
        Sequence _turkeyNeck = DOTween.Sequence()
        .SetLoops(int.MaxValue,LoopType.Restart)
        .SetId(tweenID)
        .AppendCallback(() => TurnOnSprite(Sprite.Cringe))
        .Join(head.transform.DOLocalRotate(new Vector3(355f, 0f, 0f), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .Join(back.transform.DOLocalRotate(new Vector3(-6f, 0f, 0f), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftUpper.transform.DOLocalRotate(new Vector3(332.5f, 376.5f, 345.5f), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftLower.transform.DOLocalRotate(new Vector3(368, 354, 314), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightUpper.transform.DOLocalRotate(new Vector3(327, 334, 361), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightLower.transform.DOLocalRotate(new Vector3(369, 355, 306), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => TurnOnSprite(Sprite.Idle))
        .Join(head.transform.DOLocalRotate(new Vector3(333f, 0f, 0f), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .Join(back.transform.DOLocalRotate(new Vector3(16f, 0f, 0f), AnimTime(1.9f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftUpper.transform.DOLocalRotate(new Vector3(319f, 353f, 353f), AnimTime(1.77f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftLower.transform.DOLocalRotate(new Vector3(350f, 359f, 330f), AnimTime(1.77f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightUpper.transform.DOLocalRotate(new Vector3(319f, 353f, 353f), AnimTime(1.77f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightLower.transform.DOLocalRotate(new Vector3(350f, 359f, 330f), AnimTime(1.77f, true)).SetEase(Ease.InOutQuad));

        // Pulses the heart scale in a beat, showing the smile sprite on the upswing and the idle
        // sprite on the relax.
        Sequence _heartBeat = DOTween.Sequence()
        .SetLoops(int.MaxValue)
        .AppendCallback(() => TurnOnHeartSprite(HeartSprite.Smile))
        .Join(heart.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), AnimTime(0.3f, true)).SetEase(Ease.InOutQuad))
        .Append(heart.transform.DOScale(new Vector3(0.95f, 0.95f, 0.95f), AnimTime(0.05f, true)).SetEase(Ease.InOutQuad))
        .Append(heart.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), AnimTime(0.3f, true)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => TurnOnHeartSprite(HeartSprite.Idle))
        .Join(heart.transform.DOScale(new Vector3(0.95f, 0.95f, 0.95f), AnimTime(0.45f, true)).SetEase(Ease.InOutQuad));

        // The neck sway and the heartbeat are joined, so both loops run at the same time after the
        // pose reset.
        Sequence _turkeyIdle = DOTween.Sequence().Append(_chestOpen).Append(_turkeyNeck).Join(_heartBeat).SetId(tweenID);

        AnimTween = _turkeyIdle;
    }

    public override void AnimateAttack() 
    {      
        AnimTween?.Kill(true);
        AnimTimeSeed();

        // The attack has three stages: a crouch in the Prime pose, a tall stretch while cringing,
        // and a fast lunge that starts with the back tilt.
        Sequence _turkeyPrime = DOTween.Sequence()
        .AppendCallback(() => TurnOnSprite(Sprite.Prime))
        .Join(enemySprites.transform.DOScale(new Vector3(1.1f, 0.8f, 1.1f), AttackAnimTime(0.3f)))
        .Join(enemySprites.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), AttackAnimTime(0.3f)))
        .Join(head.transform.DOLocalRotate(new Vector3(333f, 0f, 0f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(back.transform.DOLocalRotate(new Vector3(16f, 0f, 0f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftUpper.transform.DOLocalRotate(new Vector3(319f, 353f, 353f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armLeftLower.transform.DOLocalRotate(new Vector3(350f, 359f, 330f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightUpper.transform.DOLocalRotate(new Vector3(319f, 353f, 353f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .Join(armRightLower.transform.DOLocalRotate(new Vector3(350f, 359f, 330f), AnimTime(0.15f, true)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => TurnOnSprite(Sprite.Cringe))
        .Join(enemySprites.transform.DOScale(new Vector3(0.69f, 1.45f, 0.69f), AttackAnimTime(0.35f)))
        .Join(back.transform.DOLocalRotate(new Vector3(-10f, 0f, 0f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Join(head.transform.DOLocalRotate(new Vector3(4.13f, 0f, 0f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Join(armLeftUpper.transform.DOLocalRotate(new Vector3(318f, 352f, 352f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Join(armLeftLower.transform.DOLocalRotate(new Vector3(350f, 359f, 307f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Join(armLeftHand.transform.DOLocalRotate(new Vector3(-10f, 28f, 18f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Join(armRightUpper.transform.DOLocalRotate(new Vector3(350f, 357f, 372f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Join(armRightLower.transform.DOLocalRotate(new Vector3(350f, 359f, 310f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Join(armRightHand.transform.DOLocalRotate(new Vector3(-25f, -7f, 20f), AttackAnimTime(0.35f)).SetEase(Ease.InOutQuad))
        .Append(back.transform.DOLocalRotate(new Vector3(34f, 0f, 0f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad));

        // The lunge depth depends on the shield in the boss's own column. The body stretches
        // forward to 1.55 when that column is unshielded and shrinks to 0.7 against a shield.
        if (app.view.shitView.availableShit[position.x].shielding == false) {
            _turkeyPrime.Join(enemySprites.transform.DOScale(new Vector3(1f, 1f, 1.55f), AttackAnimTime(0.1f)));
        }
        else {
            _turkeyPrime.Join(enemySprites.transform.DOScale(new Vector3(1f, 1f, 0.7f), AttackAnimTime(0.1f)));
        }

        // base.AnimateAttack runs only after the lunge pose is reached, so whatever it triggers
        // lines up with the peak of the swing.
        _turkeyPrime.Join(head.transform.DOLocalRotate(new Vector3(336f, 0f, 0f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
        .Join(armLeftUpper.transform.DOLocalRotate(new Vector3(291f, 369f, 296f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
        .Join(armLeftLower.transform.DOLocalRotate(new Vector3(346f, 357f, 385f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
        .Join(armLeftHand.transform.DOLocalRotate(new Vector3(-5f, -5f, 10f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
        .Join(armRightUpper.transform.DOLocalRotate(new Vector3(273f, 456f, 333f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
        .Join(armRightLower.transform.DOLocalRotate(new Vector3(383f, 360f, 396f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
        .Join(armRightHand.transform.DOLocalRotate(new Vector3(-17f, -5f, 21f), AttackAnimTime(0.1f)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => base.AnimateAttack());

        // The event is ended only after the recoil scale finishes, and then the idle animation is
        // restarted.
        _turkeyPrime.AppendCallback(() => app.controller.ShakeCamera(0.5f,app.model.enemyAnimationSpeed))
        .AppendInterval(AttackAnimTime(0.1f))
        .Append(enemySprites.transform.DOScale(new Vector3(1f, 1f, 0.75f), AttackAnimTime(0.2f)).SetEase(Ease.InOutQuad))
        .AppendCallback(() => app.controller.eventsController.EndEvent())
        .AppendCallback(() => AnimateIdle());

        AnimTween = _turkeyPrime;

        // This advances turnsMade from 1 to 2, the value at which AddHearts converts blocks.
        if (turnsMade == 1) {
            turnsMade += 1;
        }
    }

    public override void AnimateHurt()
    {
        AnimTween?.Kill(true);
        // Scale is reset first, because killing the previous tween may leave a stretched scale
        // that the squash would start from.
        enemySprites.transform.localScale = new Vector3(1, 1, 1);
        Sequence _HurtScale = DOTween.Sequence()
        .AppendCallback(() => TurnOnSprite(Sprite.Cringe))
        .Append(enemySprites.transform.DOScale(new Vector3(0.67f, 1.5f, 1), HurtAnimTime(0.1f)).SetEase(Ease.OutQuad));
        // The backward tilt is added only when the boss is past row 0. It uses LocalAxisAdd, so it
        // adds to the current rotation instead of setting it.
        if (position.y > 0) {
            _HurtScale.Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0.0f, 0f), HurtAnimTime(0.1f), RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad));
        }
        _HurtScale.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.67f, 1), HurtAnimTime(0.1f)))
        .AppendCallback(() => TurnOnSprite(Sprite.Hurt))
        .Append(enemySprites.transform.DOScale(new Vector3(1, 1, 1), HurtAnimTime(0.3f)))
        .SetId(tweenID)
        .OnComplete(() => DoneHurting());
        AnimTween = _HurtScale;
    }

    /// <summary>
    /// Unlike the other animations, these durations are fixed seconds and are not passed through
    /// AnimTime.
    /// </summary>
    public override void AnimateBoogered()
    {
        AnimTween?.Kill(true);
        TurnOnSprite(Sprite.Boogered);
        enemySprites.transform.localScale = new Vector3(1, 1, 1);
        app.view.gibsView.Gibs(transform.position+new Vector3(0,0.5f,gibsZOffset), GibsView.Size.Large, new List<GibsView.Type> {GibsView.Type.Boogers, GibsView.Type.SplurtBoogers});
        Sequence _HurtScale = DOTween.Sequence()
        .Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1), 0.1f))
        .Append(enemySprites.transform.DOScale(new Vector3(1, 1, 1), 0.3f));
        
        // Jiggles with effectively endless loops, after the one-off splat scale has finished.
        Sequence _boogrosJiggle = DOTween.Sequence()
        .SetLoops(int.MaxValue)
        .Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1), 0.5f)) 
        .Append(enemySprites.transform.DOScale(new Vector3(1, 1, 1), 0.3f)); 

        Sequence _fullSequence = DOTween.Sequence()
        .Append(_HurtScale)
        .Append(_boogrosJiggle)
        .SetId(tweenID);

        AnimTween = _fullSequence;        
    }

    /// <summary>
    /// Returns false when the chest is already open, so nothing happens in that case. Otherwise it
    /// adds 2 curse, sets the flag, and swings the ribs open while the heart light returns to
    /// intensity 3.
    /// </summary>
    public bool OpenChest() {
        if (!chestOpen) {
            print("Chest has opened");            
            AddCurse(2);            
            chestOpen = true;
            Sequence _lightsOn = DOTween.Sequence()
            .Append(ribLeft.transform.DOLocalRotate(new Vector3(0, 55, 0), AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad))
            .Join(ribRight.transform.DOLocalRotate(new Vector3(0, -55, 0), AttackAnimTime(0.25f), RotateMode.Fast).SetEase(Ease.InOutQuad))
            .Join(heartLight.DOIntensity(3f, AttackAnimTime(0.25f)));
            
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// The flag is cleared right away, while the ribs close and the light fades out over half the
    /// opening time.
    /// </summary>
    public bool CloseChest() {
        chestOpen = false;
       
        Sequence _lightsOff = DOTween.Sequence()
        .Append(ribLeft.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.125f), RotateMode.Fast).SetEase(Ease.InOutQuad))
        .Join(ribRight.transform.DOLocalRotate(new Vector3(0, 0, 0), AttackAnimTime(0.125f), RotateMode.Fast).SetEase(Ease.InOutQuad))
        .Join(heartLight.DOIntensity(0, AttackAnimTime(0.125f)));

        return true;
    }

    /// <summary>
    /// Any positive damage knocks the boss back. An open chest is closed and the damage passes
    /// through unchanged. A closed chest turns positive damage into a resisted 0, and zero or
    /// negative damage on a closed chest returns without calling base.Hurt.
    /// </summary>
    public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effects = null, int _column = -1)
    {
        if (damage > 0) {
            Knockback();
        }
        // Example: with the chest open, a hit of 5 closes the chest and base.Hurt gets 5. The next
        // hit of 5 is resisted and base.Hurt gets 0, until OpenChest runs again.
        if (chestOpen) {
            CloseChest();
        }
        else {
            if (damage > 0) {
                Resisted();
                damage = 0;
            }
            else {
                return;
            }
        }
        base.Hurt(damage, _immunity, _status_effects, _column);
    }

    /// <summary>
    /// Overridden with an empty body, so the base class version does not run for this boss.
    /// </summary>
    public override void BumboTookDamage()
    {

    }
}
