/*
 * A tutorial enemy that shows dialog from the tutorial controller, swaps head objects for each
 * pose, and drives every pose with DOTween sequences. Init registers prime and attack reactions
 * that need the front row, and loads the current dialog. Each Animate method kills currentTween
 * with completion, builds a new sequence and stores it back there. Hurt does not call the base
 * Hurt. AnimateAttack lunges at the player or at a shielding block in its column, returns, goes
 * idle and then ends the event.
 */
using DG.Tweening;
using UnityEngine;

public class TutorialEnemy : Enemy
{
    public GameObject head, attackHead, cringeHead, hurtHead, idleHead1, idleHead2, primeHead, booger;
    public GameObject body;
    public TMPro.TextMeshPro dialogText;
    public GameObject dialogBubble;
    public GameObject arrow;
    /// <summary>
    /// Holds the pose sequence built most recently. Every Animate method completes and kills it
    /// before it replaces it.
    /// </summary>
    Sequence currentTween;

    /// <summary>
    /// Poses for TurnOnSprite. The boogered pose shows the cringe head and the booger together.
    /// </summary>
    public enum Sprite
    {
        idle1,
        idle2,
        prime,
        hurt,
        cringe,
        boogered
    }

    public override void Init()
    {
        turns = 1;
        base.Init();
        // Both reactions need the front row, so the enemy neither primes nor attacks from further
        // back. This reaction also needs the Primed state that the next reaction produces.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
        UpdateDialog(app.controller.tutorialController.GetDialog());
    }
    public void TurnOnSprite(Sprite _sprite)
    {
        idleHead1.SetActive(_sprite == Sprite.idle1);
        idleHead2.SetActive(_sprite == Sprite.idle2);
        // While boogerCounter is above zero, the cringe head and booger stay on whatever pose is
        // asked for. For example, idle1 with boogerCounter 2 shows idleHead1, cringeHead and
        // booger.
        cringeHead.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);
        hurtHead.SetActive(_sprite == Sprite.hurt);
        primeHead.SetActive(_sprite == Sprite.prime);
        booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
    }

    public void UpdateDialog(string _new_dialog)
    {
        dialogText.SetText(_new_dialog);

    }

    public void SetArrowActive(bool _active)
    {
        arrow.SetActive(_active);
    }

    /// <summary>
    /// Only sends the notification and plays the sound. A zero-damage hit skips the gibs and the
    /// hurt animation. The immunity, status and column arguments go unused.
    /// </summary>
    public override void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effects = null, int column = -1)
    {
        app.Notify("enemy.hurt", this);
        app.view.soundsView.PlaySound(SoundsView.SoundName.EnemiesHurt);
        if (damage != 0)
        {
            HurtGibs();
            AnimateHurt();
        }
    }
    public override void AnimateIdle()
    {
        // Every idle timing scales from this value. With 3, the drift loop lasts 24 s: 6 s moving
        // left, 12 s across to the right, 6 s back to centre.
        float randomizer = Random.Range(2.75f, 3.25f);
        currentTween.Kill(true);
        Sequence bubble_tween = DOTween.Sequence();
        bubble_tween.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(() =>
        {
            TurnOnSprite(Sprite.idle1);
        });

        Sequence structure2 = DOTween.Sequence();
        // A breathing loop of 2 s per cycle that swaps between the idle1 and idle2 heads. It loops
        // int.MaxValue times.
        structure2.Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1), 1f).SetEase(Ease.InOutQuad))
        .AppendCallback(() => { TurnOnSprite(Sprite.idle2); })
        .Append(enemySprites.transform.DOScale(Vector3.one, 1f).SetEase(Ease.InOutQuad))
        .AppendCallback(() => { TurnOnSprite(Sprite.idle1); }).SetLoops(int.MaxValue).SetId(tweenID);

        Sequence drift_position = DOTween.Sequence();
        // Eases the sprites back to their local origin in 0.15 s. The drift starts from there once
        // it is inserted at 0.15 s.
        drift_position.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.15f));
        float seconds_per_full_loop = 8 * randomizer;
        Sequence drift = DOTween.Sequence();
        drift.Append(enemySprites.transform.DOLocalMoveX(-0.1f, seconds_per_full_loop / 4f).SetEase(Ease.OutQuad))
        .Append(enemySprites.transform.DOLocalMoveX(0.1f, seconds_per_full_loop / 2f).SetEase(Ease.InOutQuad))
        .Append(enemySprites.transform.DOLocalMoveX(0.0f, seconds_per_full_loop / 4f).SetEase(Ease.InQuad));

        for (short i = 0; i < 6; i++)
        {
            // With a 24 s loop each bounce slot is 2 s. The downward moves start at 0, 4, ... 20 s
            // and the upward ones at 2, 6, ... 22 s. Each move lasts seconds_per_bounce times
            // randomizer.
            float seconds_per_bounce = seconds_per_full_loop / 12;
            drift.Insert(i * seconds_per_bounce * 2, enemySprites.transform.DOLocalMoveY(-0.1f, seconds_per_bounce * randomizer).SetEase(Ease.InOutQuad));
            drift.Insert(i * seconds_per_bounce * 2 + seconds_per_bounce, enemySprites.transform.DOLocalMoveY(0f, seconds_per_bounce * randomizer).SetEase(Ease.InOutQuad));
        }
        for (short i = 0; i < 2; i++)
        {
            // With a 24 s loop each slot is 6 s. The forward moves start at 0 and 12 s, and the
            // moves back start at 6 and 18 s.
            float seconds_per_rotation = seconds_per_full_loop / 4;
            drift.Insert(i * seconds_per_rotation * 2, enemySprites.transform.DOLocalMoveZ(0.1f, seconds_per_rotation * randomizer).SetEase(Ease.InOutQuad));
            drift.Insert(i * seconds_per_rotation * 2 + seconds_per_rotation, enemySprites.transform.DOLocalMoveZ(0f, seconds_per_rotation * randomizer).SetEase(Ease.InOutQuad));
        }
        drift.SetLoops(int.MaxValue).SetId(tweenID);

        Sequence ourTween = DOTween.Sequence();
        // The bubble runs, then the breathing loop, while the reset and drift run in parallel from
        // 0 and 0.15 s. All of them share tweenID.
        ourTween.Append(bubble_tween).Append(structure2)
        .Insert(0, drift_position).Insert(0.15f, drift)
        .SetId(tweenID);
        currentTween = ourTween;
    }

    public override void AnimateBoogered()
    {
        currentTween.Kill(true);
        // Scale is reset so the squash below starts from rest, whatever the killed tween left
        // behind.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.boogered);

        Sequence bubble_tween = DOTween.Sequence();
        // A quick 0.1 s squash, with z doubled, then a 0.3 s return to normal scale.
        bubble_tween.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 1f, 2), 0.1f))
        .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

        Sequence winding_up = DOTween.Sequence();
        // An endless wind-up pulse, 0.8 s per cycle.
        winding_up.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), 0.4f).SetEase(Ease.InOutQuad))
        .Append(enemySprites.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue).SetId(tweenID);

        Sequence jump = DOTween.Sequence();
        jump.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.15f));

        Sequence wait = DOTween.Sequence();
        // An endless 0.4 s bob in Y, inserted at 0.15 s after the jump brings the sprites back to
        // their origin.
        wait.Append(enemySprites.transform.DOLocalMoveY(-0.1f, 0.2f).SetEase(Ease.InOutQuad))
        .Append(enemySprites.transform.DOLocalMoveY(0f, 0.2f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue).SetId(tweenID);

        Sequence ourTween = DOTween.Sequence();
        ourTween.Append(bubble_tween).Append(winding_up)
        .Insert(0, jump).Insert(0.15f, wait).SetId(tweenID);
        currentTween = ourTween;
    }

    public override void AnimateHurt()
    {
        currentTween.Kill(true);
        // Starts the squash and stretch from unit scale so the keyframes below are exact.
        enemySprites.transform.localScale = Vector3.one;
        Sequence ourTween = DOTween.Sequence();
        // The rotations use LocalAxisAdd, so -32 and then +32 degrees leave a net tilt of zero.
        // The whole sequence lasts 0.5 s, then DoneHurting runs.
        ourTween
        .AppendCallback(() => { TurnOnSprite(Sprite.hurt); }).Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f).SetEase(Ease.OutQuad))
        .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
        .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1), 0.1f))
        .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
        .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetId(tweenID).OnComplete(
            () => { DoneHurting(); });

        currentTween = ourTween;
    }

    public override void AnimatePrime()
    {
        // Scales every prime timing. With 1.0 the reset takes 0.15 s, and each loop lasts 0.6 s as
        // it swaps between the prime and cringe heads.
        float randomizer = Random.Range(0.75f, 1.1f);
        currentTween.Kill(true);
        Sequence prime_blast = DOTween.Sequence();
        prime_blast.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f * randomizer))
        .Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), 0.15f * randomizer)).AppendCallback(() =>
        {
            TurnOnSprite(Sprite.prime);
        });

        Sequence prime_reset = DOTween.Sequence();
        prime_reset.AppendCallback(() => { TurnOnSprite(Sprite.prime); })
        .Append(enemySprites.transform.DOScale(new Vector3(1.15f, 0.87f, 1), 0.3f * randomizer).SetEase(Ease.InOutQuad))
        .AppendCallback(() => { TurnOnSprite(Sprite.cringe); })
        .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f * randomizer).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

        Sequence ourTween = DOTween.Sequence();
        ourTween.Append(prime_blast).Append(prime_reset).SetId(tweenID);
        currentTween = ourTween;
    }

    public override void AnimateAttack()
    {
        currentTween.Kill(true);
        Sequence attack_secondary = DOTween.Sequence();
        // Built as its own sequence and never added to attack_action. It squashes, shows idle1,
        // holds, then restores its scale.
        attack_secondary.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), AttackAnimTime(0.3f))).AppendCallback(() =>
        {
            TurnOnSprite(Sprite.idle1);
        }).AppendInterval(AttackAnimTime(0.15f)).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)));

        // The world position to return to after the lunge.
        Vector3 initial_pos = enemySprites.transform.position;

        Sequence attack_action = DOTween.Sequence();
        // Indexes the blocks by this enemy's column, so battlefield_position.x must be a valid
        // index into availableShit.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            // Waits, then lunges in Z to just past the player's hurt object while hopping to y 0.5
            // and landing at 0.475. The notification is sent now, as the sequence is built, not at
            // the moment of impact.
            attack_action.AppendInterval(AttackAnimTime(0.375f)).Append(enemySprites.transform.DOMoveZ((app.view.bumboHurt.transform.position.z) + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad)).AppendCallback(() => { base.AnimateAttack(); });
            app.Notify("enemy.attack", this);
        }
        else
        {
            // A blocked lunge stops at the shielding block's Z, with a higher hop to y 1 that
            // lands at y 0.
            attack_action.AppendInterval(AttackAnimTime(0.375f)).Append(enemySprites.transform.DOMoveZ((app.view.shitView.availableShit[battlefield_position.x].transform.position.z) + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).Join(enemySprites.transform.DOMoveY(1f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0.0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad)).AppendCallback(() => { base.AnimateAttack(); });
            app.Notify("enemy.attack.blocked", this);
        }

        // Duration(true) already counts the return move appended above, so the landing ends
        // together with the return. EndEvent comes last, after idle and a 0.5 s pause, so the
        // event closes only once the enemy is back in place.
        attack_action.Append(enemySprites.transform.DOMoveZ(initial_pos.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear)).Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad)).Insert(attack_action.Duration(true) - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad)).AppendCallback(() => { AnimateIdle(); }).AppendInterval(AttackAnimTime(0.5f)).AppendCallback(() => { app.controller.eventsController.EndEvent(); });
    }
}
