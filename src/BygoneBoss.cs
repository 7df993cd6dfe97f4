/*
 * Drives a boss enemy that cycles through three steps. At step 0 it spawns flies into free air
 * slots in row 1 of the battlefield index, at step 1 it fires a plain shot, and at step 2 it fires
 * a shot that also goos puzzle blocks. Init registers two reactions gated by CanSpawn and
 * CanAttack, which read currentAction, and each action's animation advances that step modulo 3.
 * Action and idle tweens are tracked in one list, so KillAnimations can stop the running one
 * before the next starts. When the boss dies, PassOn hands over to a ghost enemy, and the dead
 * flag then freezes the head sprites and the idle, hurt and hit-spawn behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BygoneBoss : Boss {

    /// <summary>
    /// Head poses. Boogered has no head object of its own: it reuses the cringe head and adds the
    /// booger overlays.
    /// </summary>
    public enum Sprite {
        idle,
        hurt,
        cringe,
        boogered,
        attack1,
        attack2
    }

    public GameObject corpseObject;

    /// <summary>
    /// Transform that the idle animation scales and tilts; the pose objects under it are switched
    /// separately by TurnOnSprite.
    /// </summary>
    public GameObject head;

    /// <summary>
    /// While alive, TurnOnSprite keeps exactly one of these five active, because every pose maps to
    /// one of them.
    /// </summary>
    public GameObject headIdle;
    public GameObject headHurt;
    public GameObject headCringe;
    public GameObject headAttack1;
    public GameObject headAttack2;

    /// <summary>
    /// Rib pieces get their own idle wobbles with different lead-in times, so they drift out of
    /// phase with the head.
    /// </summary>
    public GameObject ribs1;
    public GameObject ribs2;

    /// <summary>
    /// Enemy that PassOn enables and places at slot (1,2) to take over when the boss dies.
    /// </summary>
    public Enemy BygoneGhost;

    /// <summary>
    /// Sequences this boss currently runs. KillAnimations kills and empties the list before each
    /// new animation so tweens never fight over the same transform.
    /// </summary>
    List<Sequence> animations;

    public List<GameObject> boogerObjects;

    /// <summary>
    /// Step in the cycle: 0 spawns if possible, 1 is a plain shot, 2 is a goo shot. For example, at
    /// 0 with no free slot the boss shoots without goo and moves to 1.
    /// </summary>
    int currentAction;
    /// <summary>
    /// Set at the end of PassOn. After that, head poses, idle and hurt animations and spawning on
    /// hit are skipped.
    /// </summary>
    bool dead;

    public override void Init ()
    {
        // Clears tweens left from a previous run, and creates the list on the first call.
        KillAnimations ();
        turns = 2;
        // Re-initialising restores the first recorded health: a first call with health 30 stores
        // 30, and later calls reset health to 30.
        if (initialHealth != 0) {
            health = initialHealth;
        }
        initialHealth = (int) health;
        base.Init ();

        currentAction = 0;

        // The spawn reaction sets the Spawned cause, which CanSpawn then rules out.
        reactions.Add (new EnemyReaction (EnemyReaction.ReactionCause.CanSpawn, AnimateSpawn, EnemyReaction.ReactionCause.Spawned));
        reactions.Add (new EnemyReaction (EnemyReaction.ReactionCause.CanAttack, Attack, EnemyReaction.ReactionCause.Attacking));
    }
    /// <summary>
    /// A positive boogerCounter overrides any requested pose, so hurt or attack poses can't hide
    /// the booger look. Once dead, head objects stay as they are, but the booger overlays still
    /// toggle.
    /// </summary>
    public virtual void TurnOnSprite (Sprite _sprite)
    {
        if (boogerCounter > 0)
            _sprite = Sprite.boogered;
        if (!dead) {
            headIdle.SetActive (_sprite == Sprite.idle);
            headHurt.SetActive (_sprite == Sprite.hurt);
            headCringe.SetActive (_sprite == Sprite.cringe || _sprite == Sprite.boogered);
            headAttack1.SetActive (_sprite == Sprite.attack1);
            headAttack2.SetActive (_sprite == Sprite.attack2);
        }
        for (int i = 0; i < boogerObjects.Count; i++)
            boogerObjects [i].SetActive (_sprite == Sprite.boogered);
    }
    public override bool CanSpawn ()
    {
        // Needs step 0, no Spawned flag in conditions, and at least one empty air slot among
        // columns 0–2 of row 1. These are the same slots that NowSpawn fills.
        return currentAction == 0 && (conditions & EnemyReaction.ReactionCause.Spawned) != EnemyReaction.ReactionCause.Spawned && (app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [0, 1]].owner_air == null || app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [1, 1]].owner_air == null || app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [2, 1]].owner_air == null);
    }
    public override bool CanAttack ()
    {
        // At steps 1 and 2 this always returns true; at step 0 it returns true only when spawning
        // is ruled out, so one of the two checks always holds.
        return currentAction != 0 || !CanSpawn();
    }

    void KillAnimations ()
    {
        if (animations == null)
            animations = new List<Sequence>();
        else {
            for (int i = 0; i < animations.Count; i++) {
                animations[i].Kill ();
            }
            animations.Clear ();
        }
    }

    /// <summary>
    /// Picks up to _goo_amount distinct random blocks that are not yet Goo. Removing each pick
    /// prevents repeats, and the loop stops when candidates run out, so asking for 4 with 3 free
    /// gooes 3.
    /// </summary>
    public void GooSpell (int _goo_amount, bool _spend_turn = false)
    {
        List<Block> blocks = new List<Block>();
        for (short i = 0; i < app.view.puzzle.height; i++) {
            for (short j = 0; j < app.view.puzzle.width; j++) {
                // The grid is indexed [column, row].
                if (app.view.puzzle.blocks [j, i].GetComponent<Block> ().status != Block.BlockStatus.Goo)
                    blocks.Add (app.view.puzzle.blocks [j, i].GetComponent<Block> ());
            }
        }
        for (short i = 0; i < _goo_amount && blocks.Count > 0; i++) {
            int index = Random.Range (0, blocks.Count);
            blocks[index].Goo ();
            blocks.RemoveAt (index);
        }
    }

    /// <summary>
    /// Restarts the idle pose: a one-shot ease to rest scale, then endless wobbles on the head and
    /// both ribs.
    /// </summary>
    public override void AnimateIdle ()
    {
        KillAnimations ();
        if (!dead) {
            TurnOnSprite (Sprite.idle);
            // Returns the body to unit scale after any squash left by action tweens.
            Sequence EnemyScaler = DOTween.Sequence ();
            EnemyScaler.Append (enemySprites.transform.DOScale (Vector3.one, 0.1f).SetEase (Ease.InOutQuad));
            animations.Add (EnemyScaler);

            Sequence Expand = DOTween.Sequence ();
            Expand.Append (head.transform.DOScale (Vector3.one, 0.15f).SetEase (Ease.InOutQuad));
            Expand.Join (head.transform.DOLocalRotate (new Vector3 (0f, 1.814f, 0f), 0.15f, RotateMode.Fast).SetEase (Ease.InOutQuad));

            Sequence Wobble = DOTween.Sequence ();
            Wobble.Append (head.transform.DOScale (new Vector3 (1.1f, 0.91f, 1.1f), 2.73f).SetEase (Ease.InOutQuad))
                .Join (head.transform.DOLocalRotate (new Vector3 (10f, 1.814f, 0f), 2.73f).SetEase (Ease.InOutQuad))
                .Append (head.transform.DOScale (Vector3.one, 2.51f).SetEase (Ease.InOutQuad))
                .Join (head.transform.DOLocalRotate (new Vector3 (0f, 1.814f, 0f), 2.51f).SetEase (Ease.InOutQuad))
                .SetLoops (int.MaxValue);
            // Expand plays once and Wobble then repeats int.MaxValue times. Only this wrapper goes
            // into the list.
            Sequence Anim = DOTween.Sequence ();
            Anim.Append (Expand);
            Anim.Append (Wobble);
            animations.Add (Anim);

            // Lead-in times differ (head 0.15, ribs1 0.8325, ribs2 1.515), so the three parts
            // start their wobble at different moments.
            Sequence ribsExpand = DOTween.Sequence ();
            ribsExpand.Append (ribs1.transform.DOScale (Vector3.one, 0.8325f).SetEase (Ease.InOutQuad));
            Sequence ribsWobble = DOTween.Sequence ();
            ribsWobble.Append (ribs1.transform.DOScale (new Vector3 (1.1f, 0.91f, 1.1f), 2.73f).SetEase (Ease.InOutQuad))
                      .Append (ribs1.transform.DOScale (Vector3.one, 2.51f).SetEase (Ease.InOutQuad))
                      .SetLoops (int.MaxValue);
            Sequence ribsAnim = DOTween.Sequence ();
            ribsAnim.Append (ribsExpand);
            ribsAnim.Append (ribsWobble);
            animations.Add (ribsAnim);

            Sequence ribsExpand2 = DOTween.Sequence ();
            ribsExpand2.Append (ribs2.transform.DOScale (Vector3.one, 1.515f).SetEase (Ease.InOutQuad))
                .Join (ribs2.transform.DOLocalRotate (new Vector3 (0f, 2.681f, 0.494f), 1.515f, RotateMode.Fast).SetEase (Ease.InOutQuad));
            Sequence ribsWobble2 = DOTween.Sequence ();
            ribsWobble2.Append (ribs2.transform.DOScale (new Vector3 (1.1f, 0.91f, 1.1f), 2.73f).SetEase (Ease.InOutQuad))
                .Join (ribs2.transform.DOLocalRotate (new Vector3 (-10.855f, 2.73f, -0.02f), 2.73f, RotateMode.Fast).SetEase (Ease.InOutQuad))
                .Append (ribs2.transform.DOScale (Vector3.one, 2.51f).SetEase (Ease.InOutQuad))
                .Join (ribs2.transform.DOLocalRotate (new Vector3 (0f, 2.681f, 0.494f), 2.51f, RotateMode.Fast).SetEase (Ease.InOutQuad))
                .SetLoops (int.MaxValue);
            Sequence ribsAnim2 = DOTween.Sequence ();
            ribsAnim2.Append (ribsExpand2);
            ribsAnim2.Append (ribsWobble2);
            animations.Add (ribsAnim2);
        }
    }
    /// <summary>
    /// Counts a turn and advances the step, then squashes the body. At the bottom of the squash it
    /// shows cringe and calls NowSpawn(2), which spawns up to two flies, before settling into idle.
    /// </summary>
    public bool AnimateSpawn ()
    {
        turnsMade++;
        currentAction = (currentAction + 1) % 3;
        KillAnimations ();
        TurnOnSprite(Sprite.idle);
        Sequence EnemyScaler = DOTween.Sequence ();
        EnemyScaler.Append (enemySprites.transform.DOScale (new Vector3(0.67f, 1.5f, 0.67f), AttackAnimTime(0.1f)).SetEase (Ease.InOutQuad))
            .Append (enemySprites.transform.DOScale (new Vector3(1.5f, 0.67f,  1.5f), AttackAnimTime(0.175f)).SetEase (Ease.OutQuad))
            .AppendCallback (() => TurnOnSprite(Sprite.cringe))
            .AppendCallback (() => NowSpawn(2))
            .Append (enemySprites.transform.DOScale (Vector3.one, AttackAnimTime(0.25f)).SetEase (Ease.OutQuad))
            .OnComplete (() => AnimateIdle());
        animations.Add (EnemyScaler);
        
        return true;
    }
    public override void AnimateAttack()
    {
        AnimateShoot();
    }
    public override void AnimateShoot ()
    {
        KillAnimations ();
        // Captured before currentAction advances at the end of this method, so a step-2 shot still
        // gooes even though the field is already 0 when the callbacks run.
        bool goo = currentAction == 2;
        TurnOnSprite(Sprite.idle);
        Sequence seq = DOTween.Sequence ();
        seq.Append (enemySprites.transform.DOScale (Vector3.one, AttackAnimTime(0.15f)).SetEase (Ease.InOutQuad))
            .AppendCallback (() => TurnOnSprite(Sprite.cringe))
            .Append (enemySprites.transform.DOScale (new Vector3(1.2f, 0.83f,  1f), AttackAnimTime(0.15f)).SetEase (Ease.InOutQuad))
            .Append (enemySprites.transform.DOScale (new Vector3(0.83f, 1.2f, 1f), AttackAnimTime(0.15f)).SetEase (Ease.InOutQuad))
            .AppendCallback (() => MakeBullet ())
            .AppendCallback (() => TurnOnSprite(goo ? Sprite.attack2 : Sprite.attack1))
            .AppendInterval (AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y))
            .AppendCallback (() => base.AnimateAttack ());
        // Goo is applied only after base.AnimateAttack has resolved the shot.
        if (goo)
            seq.AppendCallback (() => GooSpell(4, true));
        seq.AppendCallback (() => TurnOnSprite(Sprite.idle))
            .AppendInterval (AttackAnimTime(0.2f))
            .AppendCallback (() => app.controller.eventsController.EndEvent())
            .AppendInterval (AttackAnimTime(0.2f))
            .AppendCallback (() => AnimateIdle ());
        animations.Add (seq);
        // Runs as soon as the sequence is built, before any of its callbacks.
        currentAction = (currentAction + 1) % 3;
    }

    /// <summary>
    /// Puts flies into random free row-1 air slots, up to _amount. Any spawn first gooes two blocks
    /// once. With columns 0 and 2 free and _amount 2, it gooes 2 blocks and puts a fly in each;
    /// with only column 1 free, one fly.
    /// </summary>
    void NowSpawn (int _amount)
    {
        List<int> positions = new List<int>();
        for (int i = 0; i < 3; i++) {
            if (app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [i, 1]].owner_air == null)
                positions.Add (i);
        }
        if (positions.Count > 0 && _amount > 0)
            GooSpell (2);
        for (; _amount > 0 && positions.Count > 0; _amount--) {
            int index = Random.Range (0, positions.Count);
            Spawn("Fly",positions [index],1);
            positions.RemoveAt (index);
        }
    }

    /// <summary>
    /// The sequence runs 0.5 × (0.2 + 0.35 + 0.5) = 0.525 s. DoneHurting is called before the
    /// switch to idle.
    /// </summary>
    public override void AnimateHurt ()
    {
        KillAnimations ();
        if (!dead) {
            const float hurtAnimTime = 0.5f;
            TurnOnSprite (Sprite.hurt);
            Sequence hurtSequence = DOTween.Sequence ();
            hurtSequence.Append (enemySprites.transform.DOScale (new Vector3 (1.5f, 0.67f, 1.5f), hurtAnimTime * 0.2f).SetEase (Ease.OutQuad))
            .Append (enemySprites.transform.DOScale (new Vector3 (0.67f, 1.5f, 0.67f), hurtAnimTime * 0.35f).SetEase (Ease.InOutQuad))
            .AppendCallback (() => TurnOnSprite (Sprite.idle))
            .Append (enemySprites.transform.DOScale (Vector3.one, hurtAnimTime * 0.5f).SetEase (Ease.InOutQuad))
            .AppendCallback (() => DoneHurting ())
            .OnComplete (() => AnimateIdle ());
            animations.Add (hurtSequence);
        }
    }

    public override void AnimateBoogered ()
    {
        // Kill(true) completes the previous boogered tween before replacing it. AnimTween sits
        // outside the animations list, so KillAnimations leaves it running.
        AnimTween.Kill (true);
        TurnOnSprite (Sprite.boogered);

        const float effectScale = 2.0f;

        app.view.gibsView.Gibs (transform.position + new Vector3 (0, 0.5f, 0), GibsView.Size.Medium, new List<GibsView.Type> { GibsView.Type.Boogers, GibsView.Type.SplurtBoogers });
        Sequence AddPlusBoogers = DOTween.Sequence ();
        // Scale becomes (1 × 2 × 0.5, 2, 1) = (1, 2, 1): a stretch to double height that then
        // relaxes.
        AddPlusBoogers.Append (enemySprites.transform.DOScale (new Vector3(1f * effectScale * 0.5f, 1f * effectScale, 1f), 0.1f))
            .Join (enemySprites.transform.DOLocalRotate (Vector3.zero, 0.1f, RotateMode.Fast))
            .Append (enemySprites.transform.DOScale (Vector3.one, 0.3f));

        // Endless pulse that lasts until AnimTween is killed again.
        Sequence AddLessBoogers = DOTween.Sequence ();
        AddLessBoogers.Append (enemySprites.transform.DOScale (new Vector3 (1.111f, 0.9f, 1f), 0.5f))
            .Append (enemySprites.transform.DOScale (Vector3.one, 0.3f))
            .SetLoops (int.MaxValue);

        AnimTween = DOTween.Sequence ().Append (AddPlusBoogers).Append (AddLessBoogers).SetId (tweenID);
    }

    /// <summary>
    /// A short death squash that is not added to the list, so later calls to KillAnimations don't
    /// cut it off.
    /// </summary>
    void CorpseDie()
    {
        KillAnimations ();
        TurnOnSprite (Sprite.hurt);
        Sequence CorpseDie = DOTween.Sequence ();
        CorpseDie.Append (enemySprites.transform.DOScale (new Vector3 (1.43f, 0.7f, 1.43f), 0.125f).SetEase (Ease.InOutQuad))
        .Join (enemySprites.transform.DOScale (Vector3.one, 0.125f).SetEase (Ease.InOutQuad))
        .Append (enemySprites.transform.DOScale (new Vector3 (1.25f, 0.8f, 1f), 0.25f).SetEase (Ease.InOutQuad));
    }

    /// <summary>
    /// Clearing reactions stops any further spawns or attacks. Any enemy holding air slot (1,2) is
    /// told to die so the ghost can take that slot. dead is set last, so CorpseDie can still show
    /// the hurt head.
    /// </summary>
    void PassOn()
    {
        CorpseDie ();

        alive = false;
        reactions.Clear ();

        if (app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [1, 2]].owner_air != null)
            app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [1, 2]].owner_air.GetComponent<Enemy>().timeToDie();
        BygoneGhost.gameObject.SetActive(true);
        // Turns the ghost 180° around Y.
        BygoneGhost.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        app.model.enemies.Add(BygoneGhost);
        // The ghost is the entry just added, so it is addressed as the last item of the list.
        app.model.enemies [app.model.enemies.Count - 1].enemyName = EnemyName.None;
        app.model.enemies [app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(1,2,3,3);
        app.model.enemies[app.model.enemies.Count - 1].ChangeOwnership(1,2, app.model.enemies [app.model.enemies.Count - 1].gameObject);
        app.model.enemies[app.model.enemies.Count - 1].SendMessage("Init");

        dead = true;
    }

    /// <summary>
    /// While alive, every hit also calls NowSpawn(1): one fly in a free row-1 slot plus two goo
    /// blocks.
    /// </summary>
    public override void Hurt (float damage, Enemy.AttackImmunity _immunity = Enemy.AttackImmunity.SuperAttack, StatusEffect _status_effects = null, int _column = -1)
    {
        base.Hurt (damage,_immunity,_status_effects, _column);
        if (!dead)
            NowSpawn (1);
    }

    /// <summary>
    /// Boss death goes through PassOn, which hands over to the ghost.
    /// </summary>
    public override void BossTimeToDie ()
    {
        PassOn ();
    }
}
