/*
 * Drives an enemy that sets turns to 2, primes and then attacks only from row 2, and otherwise
 * runs MoveToGuard. Each Animate method first kills the running AnimTween, which completes it. It
 * then builds a new DOTween sequence on enemySprites and stores it back in AnimTween. TurnOnSprite
 * chooses the visible pose, and a booger state overrides the others. On death it explodes and
 * heals enemies in the surrounding 3x3 cells, and from row 2 it also deals a hit.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using UnityEngine.UI;

public class PooferEnemy : Enemy
{
    /// <summary>
    /// Poses for TurnOnSprite; boogered shows the cringe and booger objects together.
    /// </summary>
    public enum Sprite {attack, cringe, hurt, idle, prime, boogered};

    /// <summary>
    /// One child object per pose; TurnOnSprite keeps only one visible, except that cringe and
    /// booger can appear together.
    /// </summary>
    public GameObject idle;
    public GameObject attack;
    public GameObject cringe;
    public GameObject hurt;
    public GameObject prime;
    public GameObject booger;

    /// <summary>
    /// Added to the random 0.75 to 1 factor in AnimateIdle, so a larger value makes every idle loop
    /// slower.
    /// </summary>
    public virtual float speedOffset() { return 0; }
    /// <summary>
    /// Health that HealSurrounding adds to each living enemy in range.
    /// </summary>
    public virtual float healAmount() { return 1; }


    public override void Init() {
        turns = 2;
        base.Init();

        // Each entry pairs the cause flags it needs with an effect and the cause flag it reports.
        // A primed enemy that can attack attacks, and one holding two actions uses AttackTwice.
        // One that can only attack primes, and one that can move runs MoveToGuard.
        reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, 
            new EnemyReaction.Effect(Attack), 
            (EnemyReaction.ReactionCause.Attacking)));

        reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.TwoActions,
            new EnemyReaction.Effect(AttackTwice),
            (EnemyReaction.ReactionCause.Attacking)));

        reactions.Add(new EnemyReaction(
            EnemyReaction.ReactionCause.CanAttack,
            new EnemyReaction.Effect(Prime),
            EnemyReaction.ReactionCause.Primed));

        reactions.Add(new EnemyReaction(
            (EnemyReaction.ReactionCause.CanMove),
            new EnemyReaction.Effect(MoveToGuard),
            (EnemyReaction.ReactionCause.Moving)));
    }

    public override bool CanAttack()
    {
        // Attacking is possible only from row 2; any other y returns false.
        if(position.y != 2)
        {
            return false;
        }
        return true;
    }
    
    public void TurnOnSprite(Sprite _sprite)
    {
        // While boogerCounter is above 0, every plain pose is forced off and cringe plus booger
        // stay on whatever _sprite asks for; e.g. TurnOnSprite(Sprite.idle) with boogerCounter 1
        // shows only cringe and booger.
        idle.SetActive((_sprite == Sprite.idle) && boogerCounter == 0);
        prime.SetActive((_sprite == Sprite.prime) && boogerCounter == 0);
        attack.SetActive((_sprite == Sprite.attack) && boogerCounter == 0);
        cringe.SetActive((_sprite == Sprite.cringe || _sprite == Sprite.boogered) || boogerCounter > 0);
        hurt.SetActive((_sprite == Sprite.hurt) && boogerCounter == 0);
        booger.SetActive( _sprite == Sprite.boogered || boogerCounter > 0 );
    }

    public override void AnimateIdle()
    {
        // Example: a roll of 0.9 with offset 0 gives speed 0.9, so each squash half takes 0.405 s
        // and each bob half takes 1.17 s.
        float speed = Random.Range(0.75f, 1) + speedOffset();

        AnimTween.Kill(true);

        // Returns to scale 1 and Y 0.667 in 0.15 s, so the loops start from the rest pose whatever
        // the previous sequence left behind.
        Sequence reset = DOTween.Sequence();
        reset.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad))
            .Join(enemySprites.transform.DOMoveY(0.667f, 0.15f).SetEase(Ease.InOutQuad))
            .AppendCallback(() => TurnOnSprite(Sprite.idle));


        Sequence squash = DOTween.Sequence();
        // int.MaxValue loops keep the squash and the bob running until the next Animate call kills
        // AnimTween.
        squash.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), 0.45f * speed).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.45f * speed).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);

        Sequence yMove = DOTween.Sequence();

        yMove.Append(enemySprites.transform.DOMoveY(1, 1.3f * speed).SetEase(Ease.InOutQuad))
            .Append(enemySprites.transform.DOMoveY(0.667f, 1.3f * speed).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);




        // The bob is inserted at 0.15 s so it starts right after the 0.15 s return to Y 0.667 in
        // reset.
        Sequence idleAnim = DOTween.Sequence()
            .Append(reset)
            .Append(squash)
            .Insert(0.15f, yMove);

        idleAnim.SetId(tweenID);
        AnimTween = idleAnim;
    }

    public override void AnimatePrime()
    {
        AnimTween.Kill(true);

        // The first squash goes from tall to wide and switches to the prime pose; squash2 then
        // pulses between 1.5x0.66 and 1.25x0.8 until it is killed.
        Sequence squash = DOTween.Sequence();
        squash.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1), 0.15f))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), 0.15f))
            .AppendCallback(() => TurnOnSprite(Sprite.prime));

        Sequence squash2 = DOTween.Sequence();
        squash2.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1), 0.15f))
            .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), 0.2f))
            .SetLoops(int.MaxValue)
            .SetId(tweenID);

        Sequence primeAnim = DOTween.Sequence()
            .Append(squash)
            .Append(squash2)
            .SetId(tweenID);

        AnimTween = primeAnim;

    }

    public override void AnimateBoogered()
    {
        AnimTween.Kill(true);
        // Scale is reset directly so the 0.5x2 stretch starts from rest rather than from a size
        // left mid-tween.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite(Sprite.boogered);

        Sequence stretch = DOTween.Sequence();
        stretch.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2, 1), 0.1f))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
        

        Sequence squash = DOTween.Sequence();
        squash.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1), .5f))
            .Append(enemySprites.transform.DOScale(Vector3.one, .3f))
            .SetLoops(int.MaxValue);
        
        Sequence boogeredAnim = DOTween.Sequence()
            .Append(stretch)
            .Append(squash);

        boogeredAnim.SetId(tweenID);
        AnimTween = boogeredAnim;
    }

    public override void AnimateAttack()
    {
        AnimTween.Kill(true);
        Sequence squash = DOTween.Sequence();
        // Wind-up: widens over 0.3, shows cringe, holds 0.15, restores scale over 0.15, then shows
        // the attack pose, each time scaled by AttackAnimTime.
        squash.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 1f, 0.8f), AttackAnimTime(0.3f)))
            .AppendCallback(() => TurnOnSprite(Sprite.cringe))
            .AppendInterval(AttackAnimTime(0.15f))
            .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
            .AppendCallback(() => TurnOnSprite(Sprite.attack));

        // Saved so the return leg lands back on the starting Z.
        Vector3 originalPos = enemySprites.transform.position;

        Sequence move = DOTween.Sequence();

        // The lunge targets bumboHurt's Z when the shit object in this column is not shielding,
        // and that shield's Z otherwise; both targets are offset by 0.4.
        if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            // If AttackAnimTime returned its argument unchanged: wait 0.375, lunge in Z until
            // 0.575, rise to Y 1.5 until 0.475, then fall from 0.475 to 0.575, where
            // base.AnimateAttack runs.
            move.AppendInterval(AttackAnimTime(0.375f))
                .Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
                .Insert(AttackAnimTime(0.375f + 0.1f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                .AppendCallback(() => base.AnimateAttack());
        }
        else
        {
            // Against a shield the hop lands at Y 0 instead of 0.1.
            move.AppendInterval(AttackAnimTime(0.375f))
                .Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
                .Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
                .Insert(AttackAnimTime(0.375f + 0.1f), enemySprites.transform.DOMoveY(.0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
                .AppendCallback(() => base.AnimateAttack());
        }
        


        // Duration() is read after the 0.2 return leg has been appended, so with unchanged times
        // the drop to Y 0 is inserted at 0.675 and ends with the return at 0.775. EndEvent fires
        // only after that, and then idle restarts.
        move.AppendCallback(()=>TurnOnSprite(Sprite.idle))
            .Append(enemySprites.transform.DOMoveZ(originalPos.z, AttackAnimTime(0.2f))
            .SetEase(Ease.Linear))
            .Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f))
            .SetEase(Ease.OutQuad))
            .Insert(move.Duration() - AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0, AttackAnimTime(0.1f))
            .SetEase(Ease.InQuad))
            .AppendCallback(() => app.controller.eventsController.EndEvent())
            .AppendCallback(() => AnimateIdle());

            AnimTween = move;
    }

    public bool AttackTwice()
    {
        // Uses a turn and marks the enemy primed at once, spawning the Prime marker as a child
        // offset from the sprite and keeping it in primeObject.
        turnsMade++;
        primed = true;
        GameObject prime = Instantiate((GameObject)Resources.Load("Prime"), transform);
        prime.transform.position = new Vector3(transform.position.x - 0.35f, 1.3f, transform.position.z - 0.2f);
        prime.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 180));
        primeObject = prime;
        AnimatePrime();

        // After AttackAnimTime(1), Unprime(true) and Attack are both scheduled at the same time,
        // inserted in that order, so the prime and the attack fall in a single turn.
        Sequence attackTwice = DOTween.Sequence();
        attackTwice.InsertCallback(AttackAnimTime(1), ()=> Unprime(true))
                    .InsertCallback(AttackAnimTime(1), ()=> Attack());

        print("attacking twice!");
        return true;
    }

    public override void AnimateHurt()
    {
        AnimTween.Kill(true);
        enemySprites.transform.localScale = Vector3.one;
        

        // The -32 and +32 local rotations cancel out, and 0.5714 is about 1/1.75, so both
        // distorted frames keep X times Z near 1. DoneHurting runs when the 0.5 s sequence
        // completes.
        Sequence hurtAnim = DOTween.Sequence()
            .AppendCallback(() => TurnOnSprite(Sprite.hurt))
            .Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1, 1.75f), 0.1f).SetEase(Ease.OutQuad))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
            .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 1, 0.5714f), 0.1f))
            .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
            .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
            .SetId(tweenID)
            .OnComplete(() => DoneHurting());

        AnimTween = hurtAnim;
    }

    public override void timeToDie()
    {
        AnimTween.Kill(true);
        // The pooled Boom spawns 0.2 toward -Z from the sprite and stays hidden until Explode
        // fires inside the sequence.
        GameObject explosion = PoolManager.Pools["Status Effects"].Spawn("Boom", enemySprites.transform.position - new Vector3(0, 0, .2f), Quaternion.Euler(new Vector3(-90, 0, 0))).gameObject;
        BoomView boomView = explosion.GetComponent<BoomView>();
        boomView.gameObject.SetActive(false);
        // The wobble takes 0.17 s; after it, gibs, explosion and healing run in that order.
        Sequence dieAnim = DOTween.Sequence()
            .AppendCallback(() => TurnOnSprite(Sprite.hurt))
            .Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1), 0.1f))
            .Append(enemySprites.transform.DOScale(new Vector3(0.95f, 1.05f, 1), 0.07f))
            .AppendCallback(() => app.view.gibsView.Gibs(transform.position, gibsDeadSize, gibsDeadTypes))
            .AppendCallback(() => boomView.Explode(0, false))
            .AppendCallback(() => HealSurrounding());

        // Only an enemy in row 2 deals a hit on death: TakeDamage(-0.5, this) when its column has
        // no shield, and 1 damage to that shield otherwise.
        if (position.y == 2)
        {
            if(!app.view.shitView.availableShit[battlefield_position.x].shielding)
            {
                dieAnim.AppendCallback(() => app.controller.TakeDamage(-0.5f, this));
            }
            else
            {
                dieAnim.AppendCallback(() => app.view.shitView.availableShit[battlefield_position.x].shieldDamage(1));
            }
        }
            // base.timeToDie waits for OnComplete, so it runs after the animation and every
            // callback before it.
            dieAnim.SetId(tweenID).OnComplete(() => base.timeToDie());

        AnimTween = dieAnim;
    }

    public void HealSurrounding()
    {
        // Covers the inclusive 3x3 box around this enemy; e.g. at (2,1) it heals living enemies
        // with x from 1 to 3 and y from 0 to 2, including this cell if this enemy still counts as
        // alive.
        for (int i = 0; i < app.model.enemies.Count; i++)
        {
            if (app.model.enemies[i].alive && app.model.enemies[i].position.x >= position.x - 1 && app.model.enemies[i].position.y >= position.y - 1
                && app.model.enemies[i].position.x <= position.x + 1 && app.model.enemies[i].position.y <= position.y + 1)
            {
                app.model.enemies[i].health += healAmount();
                // The indicator receives health cast to int, which truncates, so a health of 2.5
                // displays as 2.
                app.model.enemies[i].healthIndicator.GetComponent<HealthIndicatorView>().SetHealth((int)app.model.enemies[i].health);
            }
        }
    }
    }
