/*
 * Chooses actions and plays the tween animations for one enemy type. Init registers three
 * reactions: attack when primed, prime, and move to the front. Each pairs a required cause mask
 * with an action and the cause it produces. Each Animate method first kills whatever runs under
 * tweenID, then builds a new DOTween sequence tagged with that id, so the next Animate call can
 * cancel it. TurnOnSprite picks which child sprite object is visible, and the melee animation
 * finishes by returning to idle and calling EndEvent on the events controller.
 */
using UnityEngine;
using DG.Tweening;

public class WilloWispEnemy : Enemy
{
    /// <summary>
    /// Child sprite objects that TurnOnSprite toggles; cringe and booger also stay on whenever
    /// boogerCounter is above zero.
    /// </summary>
    public GameObject idle1, idle2, hurt, attack, prime, cringe, booger;

    public override void Init()
    {
        base.Init();

        turns = 1;

        // Added most specific first: the attack needs the same CanAttack and InFrontRow flags as
        // priming, plus Primed.
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
    }

    #region AnimateStates
    public override void AnimateIdle()
    {
        // Scales the idle drift timing; floatTime becomes 8 * offset, so one drift cycle lasts
        // between 6 and 10 seconds.
        float offset = Random.Range( 0.75f, 1.25f );
        DOTween.Kill( tweenID );

        //Set Scale and sprite
        Sequence scaleResetSquence = DOTween.Sequence();
        scaleResetSquence.Append( enemySprites.transform.DOScale( Vector3.one, 0.15f ) ).AppendCallback( () => { TurnOnSprite( Sprite.idle1, true ); } );

        //Idle throb
        Sequence throbSquence = DOTween.Sequence();
        // One throb cycle lasts 0.7 s: squash, switch to idle2, restore scale, switch back to
        // idle1, looping indefinitely.
        throbSquence.Append(
                                enemySprites.transform.DOScale( new Vector3(1.25f, 0.8f, 1), 0.35f ).SetEase( Ease.InOutQuad )
                            )
                            .AppendCallback( () => { TurnOnSprite( Sprite.idle2, true ); } )
                            .Append(
                                enemySprites.transform.DOScale( Vector3.one, 0.35f ).SetEase( Ease.InOutQuad )
                            )
                            .AppendCallback( () => { TurnOnSprite( Sprite.idle1, true ); } )
                            .SetLoops( int.MaxValue );

        //Reset position
        Sequence posResetSEquence = DOTween.Sequence();
        // Takes 0.15 s, the same as the scale reset, which is why idleMove is inserted at 0.15 in
        // the outer sequence.
        posResetSEquence.Append( enemySprites.transform.DOLocalMove( new Vector3(0, 1.168065f, -0.1f), 0.15f ) );

        //Idle move
        float floatTime = 8 * offset;
        Sequence idleMove = DOTween.Sequence();

        // X sway split into quarter, half and quarter of floatTime; with offset 1 that is 2 s to
        // -0.2, 4 s to 0.2 and 2 s back to 0.
        idleMove.Append( enemySprites.transform.DOLocalMoveX(  -0.2f, floatTime / 4 ).SetEase( Ease.OutQuad ) )
                .Append( enemySprites.transform.DOLocalMoveX(  0.2f, floatTime / 2 ).SetEase( Ease.InOutQuad ) )
                .Append( enemySprites.transform.DOLocalMoveX(  0, floatTime / 4 ).SetEase( Ease.InQuad ) );
        
        float step;
        
        // Six dips of 0.1 on Y, each slot floatTime/12 long: the dip starts at i*2*step and the
        // rise at one step later. With offset 1, step is about 0.667 s and dips start at 0, 1.33,
        // 2.67 s and so on. Each tween lasts step * offset, so with offset above 1 they run past
        // their slot.
        for ( short i = 0; i < 6; i++ )
        {
            step = floatTime / 12;
            idleMove.Insert( i * step * 2, enemySprites.transform.DOLocalMoveY( 1.068065f, step * offset ).SetEase( Ease.InOutQuad ) )
                    .Insert( i * step * 2 + step, enemySprites.transform.DOLocalMoveY( 1.168065f, step * offset ).SetEase( Ease.InOutQuad ) );
        }

        // Two Z cycles with step floatTime/4: forward to 0.1 at 0 and 2*step, back to -0.1 at step
        // and 3*step; with offset 1 that is at 0, 2, 4 and 6 s.
        for ( short i = 0; i < 2; i++ )
        {
            step = floatTime / 4;
            idleMove.Insert( i * step * 2, enemySprites.transform.DOLocalMoveZ( 0.1f, step * offset ).SetEase( Ease.InOutQuad ) )
                    .Insert( i * step * 2 + step, enemySprites.transform.DOLocalMoveZ( -0.1f, step * offset ).SetEase( Ease.InOutQuad ) );
        }

        idleMove.SetLoops( int.MaxValue );

        Sequence sequence = DOTween.Sequence();

        // posReset runs alongside the scale reset from 0, and throb and idleMove both start at
        // 0.15 s. Only this outer sequence carries tweenID, so killing that id stops every nested
        // part.
        sequence.Append( scaleResetSquence ).Append( throbSquence ).Insert( 0,  posResetSEquence ).Insert( 0.15f,  idleMove ).SetId( tweenID );
    }

    public override void AnimateBoogered()
    {
        DOTween.Kill( tweenID );
        // Starts the squash from unit scale instead of whatever scale a killed tween left behind.
        enemySprites.transform.localScale = Vector3.one;

        TurnOnSprite( Sprite.boogered, true );

        //Set Scale
        Sequence scaleResetSquence = DOTween.Sequence();
        // Quick 0.1 s squash to (0.5, 1, 2), then 0.3 s back to unit scale.
        scaleResetSquence.Append( enemySprites.transform.DOScale( new Vector3(0.5f, 1, 2), 0.1f ) ).Append( enemySprites.transform.DOScale( Vector3.one, 0.3f ) );

        //Idle throb
        Sequence throbSquence = DOTween.Sequence();
        throbSquence.Append(
                                enemySprites.transform.DOScale( new Vector3(1.25f, 0.8f, 1), 0.4f ).SetEase( Ease.InOutQuad )
                            )
                            .Append(
                                enemySprites.transform.DOScale( Vector3.one, 0.4f ).SetEase( Ease.InOutQuad )
                            )
                            .SetLoops( int.MaxValue );

        //Reset position
        Sequence posResetSEquence = DOTween.Sequence();
        // Rest height for this state is 1.1 at z 0, below the idle rest of 1.168065 at z -0.1.
        posResetSEquence.Append( enemySprites.transform.DOLocalMove( new Vector3( 0, 1.1f, 0 ), 0.15f ) );

        //Idle move
        Sequence idleMove = DOTween.Sequence();

        // A 0.4 s bob between 1.068065 and 1.1, looping indefinitely.
        idleMove
            .Insert( 0, enemySprites.transform.DOLocalMoveY( 1.068065f, 0.2f ).SetEase( Ease.InOutQuad ) )
            .Insert( 0.2f, enemySprites.transform.DOLocalMoveY( 1.1f, 0.2f ).SetEase( Ease.InOutQuad ) )
            .SetLoops( int.MaxValue );


        Sequence sequence = DOTween.Sequence();

        sequence.Append( scaleResetSquence ).Append( throbSquence ).Insert( 0,  posResetSEquence ).Insert( 0.15f,  idleMove ).SetId( tweenID );
    }

    public override void AnimateHurt()
    {
        DOTween.Kill( tweenID );
        enemySprites.transform.localScale = Vector3.one;

        Sequence shake = DOTween.Sequence();

        // The tilts of -32 and +32 degrees add relative to each other for a net zero rotation,
        // while X and Z scale swap between 0.5714 and 1.75. DoneHurting runs after about 0.5 s. A
        // Kill on tweenID before then skips OnComplete, so DoneHurting is not called.
        shake.AppendCallback( () => { TurnOnSprite( Sprite.hurt, true ); } )
            .Append( enemySprites.transform.DOScale( new Vector3(0.5714f, 1, 1.75f), 0.1f ).SetEase( Ease.OutQuad ) )
            .Join( enemySprites.transform.DOLocalRotate( new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd ).SetEase( Ease.OutQuad ) )
            .Append( enemySprites.transform.DOScale( new Vector3(1.75f, 1, 0.5714f), 0.1f ) )
            .Join( enemySprites.transform.DOLocalRotate( new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd ) )
            .Append( enemySprites.transform.DOScale( Vector3.one, 0.3f ) ).SetId( tweenID )
            .OnComplete( () => { DoneHurting(); } );
    }

    public override void AnimatePrime()
    {
        // Scales every prime duration; one throb cycle lasts 0.6 * scaleOffset, between 0.45 and
        // 0.66 s.
        float scaleOffset = Random.Range( 0.75f, 1.1f );
        DOTween.Kill( tweenID );

        Sequence reset = DOTween.Sequence();
        // Moves to y 1.068065, z 0 before switching to the prime sprite.
        reset.Append( enemySprites.transform.DOScale( Vector3.one, 0.15f * scaleOffset ) ).Join( enemySprites.transform.DOLocalMove( new Vector3(0, 1.068065f, 0), 0.15f * scaleOffset ) ).AppendCallback( () => { TurnOnSprite( Sprite.prime, true ); } );

        //Prime throb
        Sequence throbSquence = DOTween.Sequence();
        throbSquence.Append( enemySprites.transform.DOScale( new Vector3(1.5f, 0.75f, 1), 0.3f * scaleOffset ).SetEase( Ease.InOutQuad ) )
                    .Append( enemySprites.transform.DOScale( Vector3.one, 0.3f * scaleOffset ).SetEase( Ease.InOutQuad ) )
                    .SetLoops( int.MaxValue );

        Sequence sequence = DOTween.Sequence();

        sequence.Append( reset )
                .Append( throbSquence ).SetId( tweenID );
    }

    public override void AnimateAttack()
    {
        // Attack and melee share one animation.
        AnimateMelee();
    }

    public override void AnimateMelee()
    {
        DOTween.Kill( tweenID );

        Sequence reset = DOTween.Sequence();
        reset.Append( enemySprites.transform.DOScale( Vector3.one, AttackAnimTime( 0.15f ) ) ).Join( enemySprites.transform.DOLocalMove( new Vector3(0, 1.068065f, 0), AttackAnimTime( 0.15f ) ) ).AppendCallback( () => { TurnOnSprite( Sprite.idle1, true ); } );

        // World position captured before the lunge, so the return leg goes back to the starting z.
        Vector3 pos = enemySprites.transform.position;

        //Actually do the attack
        Sequence punch = DOTween.Sequence();

        // The shield check for this column decides the lunge target: the shield's z when
        // shielding, otherwise the player's z. Both branches then run base.AnimateAttack through
        // BaseAnimateAttack() at impact.
        if( !app.view.shitView.availableShit[ battlefield_position.x ].shielding )
            punch.Append( enemySprites.transform.DOMoveZ( app.view.bumboHurt.transform.position.z + 0.4f, AttackAnimTime( 0.2f) ).SetEase( Ease.Linear ) )
            .Join( enemySprites.transform.DOMoveY( 1.5f, AttackAnimTime( 0.1f) ).SetEase( Ease.OutQuad ) )
            .Insert( AttackAnimTime( 0.175f ), enemySprites.transform.DOMoveY( 0.1f, AttackAnimTime( 0.1f) ).SetEase( Ease.InQuad ) )
            .AppendCallback( () => { BaseAnimateAttack(); });
        else
            punch.Append( enemySprites.transform.DOMoveZ( app.view.shitView.availableShit[ battlefield_position.x ].transform.position.z + 0.4f, AttackAnimTime( 0.2f) ).SetEase( Ease.Linear ) )
            .Join( enemySprites.transform.DOMoveY( 1.5f, AttackAnimTime( 0.1f) ).SetEase( Ease.OutQuad ) )
            .Insert( AttackAnimTime( 0.175f ), enemySprites.transform.DOMoveY( 0.0f, AttackAnimTime( 0.1f) ).SetEase( Ease.InQuad ) )
            .AppendCallback( () => { BaseAnimateAttack(); });

        // Return leg. Duration(true) is read after the Append and Join, so the drop to y 0 is
        // inserted to finish with the sequence. punch has no tweenID, so the Kill inside
        // AnimateIdle does not stop it, and EndEvent still fires after the scaled 0.5 s interval.
        punch.Append( enemySprites.transform.DOMoveZ( pos.z, AttackAnimTime( 0.2f) ).SetEase( Ease.Linear ) )
            .Join( enemySprites.transform.DOMoveY( 1.25f, AttackAnimTime( 0.1f) ).SetEase( Ease.OutQuad ) )
            .Insert( punch.Duration(true) - AttackAnimTime( 0.1f ), enemySprites.transform.DOMoveY( 0f, AttackAnimTime( 0.1f) ).SetEase( Ease.InQuad ) )
            .AppendCallback( () => { AnimateIdle(); } )
            .AppendInterval( AttackAnimTime( 0.5f ) )
            .AppendCallback( () => { app.controller.eventsController.EndEvent(); } );
    }

    /// <summary>
    /// _ignorethis is not read.
    /// </summary>
    public void TurnOnSprite( Sprite _sprite, bool _ignorethis )
    {
        idle1.SetActive( _sprite == Sprite.idle1 );
        idle2.SetActive( _sprite == Sprite.idle2 );
        hurt.SetActive( _sprite == Sprite.hurt );
        attack.SetActive( _sprite == Sprite.attack );
        prime.SetActive( _sprite == Sprite.prime );
        cringe.SetActive( _sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0 );
        booger.SetActive( _sprite == Sprite.boogered || boogerCounter > 0 );
    }

    /// <summary>
    /// Calls the base class's AnimateAttack, not this class's override, which would restart the
    /// melee animation.
    /// </summary>
    void BaseAnimateAttack()
    {
        base.AnimateAttack();
    }

    /// <summary>
    /// Each value matches one sprite object, except boogered, which shows cringe and booger
    /// together.
    /// </summary>
    public enum Sprite
    {
        idle1,
        idle2,
        hurt,
        attack,
        prime,
        cringe,
        boogered
    }
    #endregion
}
