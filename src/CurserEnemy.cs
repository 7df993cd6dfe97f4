/*
 * An enemy with one turn whose attack adds one curse and whose death adds three more. Each Animate
 * method kills the running AnimTween (completing it) before building a new sequence, so only one
 * body animation drives enemySprites at a time. Sprites change only through TurnOnSprite callbacks
 * at set points in those sequences. The attack sequence ends the current event and then starts the
 * idle animation itself.
 */
using UnityEngine;
using DG.Tweening;

public class CurserEnemy : Enemy {
    public enum Sprite : int { idle, cringe, hurt, prime, attack, boogered };
    public GameObject idle;
    public GameObject cringe;
    public GameObject prime;
    public GameObject attack;
    public GameObject hurt;
    public GameObject booger;

    public override void Init(){
        turns = 1;
        base.Init();
        reactions.Add( new EnemyReaction( EnemyReaction.ReactionCause.CanAttack, Attack, EnemyReaction.ReactionCause.Attacking ) );
    }

    /// <summary>
    /// While boogerCounter is above zero, cringe and booger stay on and the other sprites stay off,
    /// whatever is asked. Otherwise the requested sprite is shown alone, except that boogered shows
    /// cringe with the booger overlay.
    /// </summary>
    public void TurnOnSprite(Sprite _sprite){
        idle.SetActive( _sprite == Sprite.idle && boogerCounter == 0 );
        prime.SetActive( _sprite == Sprite.prime && boogerCounter == 0 );
        attack.SetActive( _sprite == Sprite.attack && boogerCounter == 0 );
        cringe.SetActive( _sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0 );
        hurt.SetActive( _sprite == Sprite.hurt && boogerCounter == 0);
        booger.SetActive( _sprite == Sprite.boogered || boogerCounter > 0);
    }

    public override void AnimateIdle(){
        // Each call draws a factor between 0.75 and 1 that scales the bob time. For example, 0.8
        // gives a 0.8 s rise and a 0.8 s fall.
        float myRand = UnityEngine.Random.Range(0.75f, 1f);

        AnimTween.Kill(true);

        Sequence bounceDown = DOTween.Sequence();
        bounceDown.Append( enemySprites.transform.DOScale( Vector3.one, 0.15f).SetEase(Ease.InOutQuad)).Join( enemySprites.transform.DOMoveY(0.667f, 0.15f).SetEase(Ease.InOutQuad)).AppendCallback( delegate {TurnOnSprite(Sprite.idle);} );

        Sequence squish = DOTween.Sequence();
        squish.Append(enemySprites.transform.DOScale( new Vector3(1.25f, 0.8f, 1f), 0.35f).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOScale( new Vector3(1f, 1f, 1f), 0.35f).SetEase(Ease.InOutQuad)).SetLoops( int.MaxValue );

        Sequence height = DOTween.Sequence();
        height.Append(enemySprites.transform.DOMoveY(1f, 1f * myRand).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOMoveY(0.667f, 1f * myRand).SetEase(Ease.InOutQuad)).SetLoops( int.MaxValue );

        Sequence idleSequence = DOTween.Sequence();
        // The bob is inserted at 0.15 s, right after bounceDown, so it runs alongside the squish
        // loop rather than after it. The int.MaxValue loops keep both going until the sequence is
        // killed.
        idleSequence.Append( bounceDown ).Append(squish).Insert(0.15f, height).SetId(tweenID);

        AnimTween = idleSequence;
    }

    public override void AnimatePrime(){
        AnimTween.Kill(true);

        Sequence toPrime = DOTween.Sequence();
        // The sprite stretches tall, then squats, and only then switches to the prime sprite.
        toPrime.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1), 0.15f)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), 0.15f)).AppendCallback(delegate{TurnOnSprite(Sprite.prime);} );


        Sequence idle = DOTween.Sequence();
        // This loop pulses between a deeper squat and the prime squat until another animation
        // kills it.
        idle.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1), 0.15f)).Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), 0.2f)).SetLoops( int.MaxValue ).SetId( tweenID );

        Sequence primeSequence = DOTween.Sequence();
        primeSequence.Append(toPrime).Append( idle ).SetId( tweenID );
        AnimTween = primeSequence;
    }

    public override void AnimateBoogered(){
        AnimTween.Kill(true);

        // Scale is reset so the cringe stretch starts from normal size.
        enemySprites.transform.localScale = Vector3.one;
        TurnOnSprite( Sprite.boogered );

        Sequence cringe = DOTween.Sequence();
        cringe.Append(enemySprites.transform.DOScale( new Vector3(0.5f, 2f, 1), 0.1f)).Append(enemySprites.transform.DOScale( Vector3.one, 0.3f ));

        Sequence idle = DOTween.Sequence();
        idle.Append(enemySprites.transform.DOScale( new Vector3(1.111f, 0.9f, 1), 0.5f)).Append(enemySprites.transform.DOScale( Vector3.one, 0.3f )).SetLoops( int.MaxValue );

        Sequence boogeredSequence = DOTween.Sequence();
        boogeredSequence.Append(cringe).Append( idle ).SetId( tweenID );
        AnimTween = boogeredSequence;
    }

    public override void AnimateAttack(){
        AnimTween.Kill(true);

        Sequence cringe = DOTween.Sequence();
        // The wind-up squats and rises, holds the cringe sprite briefly, then switches to the
        // attack sprite while stretching tall.
        cringe.Append( enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1), AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad) ).Join(enemySprites.transform.DOLocalMoveY(0.86f, AttackAnimTime(0.3f)).SetEase(Ease.InOutQuad)).AppendCallback( delegate {TurnOnSprite(Sprite.cringe);} ).AppendInterval( AttackAnimTime(0.15f) ).AppendCallback(delegate{TurnOnSprite(Sprite.attack);} ).Append( enemySprites.transform.DOScale( new Vector3(0.8f, 1.25f, 1), AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad) );

        Sequence attackSequence = DOTween.Sequence();
        // The curse is added only after the wind-up. EndEvent is called once the idle sprite is
        // back, and AnimateIdle then replaces this sequence as AnimTween.
        attackSequence.Append(cringe).AppendCallback(delegate{AddCurse(1);} ).Append(enemySprites.transform.DOScale( Vector3.one, AttackAnimTime(0.5f)).SetEase(Ease.InOutQuad)).AppendCallback(delegate{TurnOnSprite(Sprite.idle);} ).AppendCallback( delegate{app.controller.eventsController.EndEvent();} ).AppendCallback( delegate{AnimateIdle();} );
        AnimTween = attackSequence;
    }

    public override void AnimateHurt(){
        AnimTween.Kill(true);

        // Starting from unit scale keeps the squashes volume-neutral: 0.5714 × 1.75 ≈ 1.
        enemySprites.transform.localScale = Vector3.one;

        Sequence hurtSequence = DOTween.Sequence();
        // The two relative 32° rotations cancel out, tipping the sprite back and then forward to
        // where it began. DoneHurting runs on completion.
        hurtSequence.AppendCallback(delegate{TurnOnSprite(Sprite.hurt);} ).Append(enemySprites.transform.DOScale( new Vector3(0.5714f, 1, 1.75f), 0.1f).SetEase(Ease.OutQuad)).Join(enemySprites.transform.DOLocalRotate( new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)).Append( enemySprites.transform.DOScale( new Vector3(1.75f, 1, 0.5714f), 0.1f) ).Join(enemySprites.transform.DOLocalRotate( new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd)).Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetId(tweenID).OnComplete(delegate{DoneHurting();} );
        AnimTween = hurtSequence;
    }

    public override void OnDeath(){
        base.OnDeath();
        // The three curses are added after the base death handling.
        AddCurse(3);
    }
}
