using UnityEngine;
using DG.Tweening;

public class ScreecherEnemy : Enemy
{
    /// <summary>
    /// The four sprite objects shown and hidden by TurnOnSprite; at most one of idle and hurt is
    /// active at a time, while cringe and booger can be active together.
    /// </summary>
    public GameObject idle;
    public GameObject hurt;
    public GameObject cringe;
    public GameObject booger;

	public enum Sprite {
		idle,		// default state
		hurt,		// when damaged by player
		cringe,		// when the player has cringed
		boogered	// when blown in the face 
	}

	public override void Init()
	{
		turns = 1;
		base.Init();
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, CastFear, EnemyReaction.ReactionCause.Spelled));
	}

	/// <summary>
	/// A positive boogerCounter overrides the request: TurnOnSprite(Sprite.hurt) with boogerCounter
	/// 2 hides idle and hurt and shows cringe plus booger, the same as Sprite.boogered.
	/// </summary>
	public void TurnOnSprite(Sprite _sprite)
    {
        idle.SetActive(_sprite == Sprite.idle && boogerCounter == 0);
        hurt.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
        cringe.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);
        booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
    }

    /// <summary>
    /// Always true, so the CanSpell condition of the reaction registered in Init is always met.
    /// </summary>
    public override bool CanSpell()
    {
	    return true;
    }

    public override void AnimateIdle()
    {
		float jiggleness = Random.Range(0.75f, 1.25f); // randomize the overall speed multiplier so we don't have idle enemies getting in sync completely

	    // Killing tweenID first stops any earlier idle, boogered or hurt sequence, since each of
	    // them is tagged with the same id.
	    DOTween.Kill(tweenID);
	    Sequence reset = DOTween.Sequence();
		reset.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f))
		  .AppendCallback(() => TurnOnSprite(Sprite.idle));
		Sequence breathe = DOTween.Sequence();
	    breathe
		  .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.35f).SetEase(Ease.InOutQuad))
		  .Append(enemySprites.transform.DOScale(Vector3.one, 0.35f).SetEase(Ease.InOutQuad))
		  .SetLoops(int.MaxValue);
		Sequence weightShift = DOTween.Sequence();
	    weightShift.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.168065f, -0.1f), 0.15f));
		// With jiggleness between 0.75 and 1.25, one jiggle cycle lasts 6 to 10 seconds, spent as
		// a quarter moving left, a half moving right and a quarter returning to centre.
		float speed = 8f * jiggleness;
		Sequence jiggle = DOTween.Sequence();
		jiggle.Append(enemySprites.transform.DOLocalMoveX(-0.2f, speed / 4f).SetEase(Ease.OutQuad))
		  .Append(enemySprites.transform.DOLocalMoveX(0.2f, speed / 2).SetEase(Ease.InOutQuad))
		  .Append(enemySprites.transform.DOLocalMoveX(0, speed / 4f).SetEase(Ease.InQuad))
		;
		// little excitement hop
		int frames = 12;
		// Each hop takes two slots of d = speed / 12 (down, then up), starting at i * 2d, so six
		// hops fill exactly one cycle; for speed 8, d is about 0.67 and the hops start at 0, 1.33,
		// 2.67 and so on.
		for (short i = 0; i < 6; i++) {
			float d = speed / frames;
			float timing = i * d * 2f;
			jiggle.Insert(timing, enemySprites.transform.DOLocalMoveY(1.068065f, d * jiggleness).SetEase(Ease.InOutQuad))
			  	  .Insert(timing + d, enemySprites.transform.DOLocalMoveY(1.168065f, d * jiggleness).SetEase(Ease.InOutQuad))
			   ;
		}
		// do a little twist between the hops
		for (short i = 0; i < 2; i++) {
			// Two twists of d = speed / 4 each, starting at 0 and speed / 2, tilt forward on z and
			// then back, matching the left and right halves of the jiggle.
			float d = speed / 4;
			float timing = i * d * 2;
			jiggle.Insert(timing, enemySprites.transform.DOLocalMoveZ(0.1f, d * jiggleness).SetEase(Ease.InOutQuad))
				  .Insert(timing+d, enemySprites.transform.DOLocalMoveZ(-0.1f, d * jiggleness).SetEase(Ease.InOutQuad))
			 ;
		}
		jiggle.SetLoops(int.MaxValue);
		
	    // reset runs first and breathe follows it, while weightShift starts at 0 and jiggle starts
	    // at 0.15 once the reset scale has finished; the id lets the next Kill(tweenID) stop the
	    // whole set.
	    Sequence idleAnim = DOTween.Sequence();
	    idleAnim
	        .Append(reset)
	        .Append(breathe)
	        .Insert(0, weightShift)
		    .Insert(0.15f, jiggle)
		    .SetId(tweenID);
    }

    public override void AnimateBoogered()
    {
	    DOTween.Kill(tweenID);
	    enemySprites.transform.localScale = Vector3.one;

		// reset from any previous tween
		TurnOnSprite(Sprite.boogered);
		Sequence reset = DOTween.Sequence();
		reset
			.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 1f, 2f), 0.1f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
		

	    // breathe in and out more heavy
	    Sequence breathe = DOTween.Sequence();
		breathe
		  .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f).SetEase(Ease.InOutQuad))
		  .Append(enemySprites.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InOutQuad))
		  .SetLoops(int.MaxValue);
		// shift the weight
		Sequence weightShift = DOTween.Sequence();
	    weightShift.Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.1f, 0f), 0.15f));
	    
	    // hop up and down heavily
		Sequence hop = DOTween.Sequence();
		// One 0.4 second hop between y 1.068065 and 1.1, looped for the life of the sequence.
		hop.Insert(0, enemySprites.transform.DOLocalMoveY(1.068065f, 0.2f).SetEase(Ease.InOutQuad))
		   .Insert(0.2f, enemySprites.transform.DOLocalMoveY(1.1f, 0.2f).SetEase(Ease.InOutQuad))
		   .SetLoops(int.MaxValue)
		   ;
		
	    Sequence boogerAnim = DOTween.Sequence();
	    boogerAnim
	        .Append(reset)
	        .Append(breathe)
	        .Insert(0, weightShift)
		    .Insert(0.15f, hop)
		    .SetId(tweenID);
    }
    public override void AnimateHurt()
    {
	    DOTween.Kill(tweenID);
	    enemySprites.transform.localScale = Vector3.one;
	    
	    Sequence reset = DOTween.Sequence();
	    // The two rotations add -32 and then +32 degrees on x, so the net tilt is zero once the
	    // sequence ends.
	    reset.AppendCallback(() => TurnOnSprite(Sprite.hurt))
		    .Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1f, 1.75f), 0.1f).SetEase(Ease.OutQuad))
		    .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
		    .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 1f, 0.5714f), 0.1f))
		    .Join(enemySprites.transform.DOLocalRotate(new Vector3(32f, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd))
		    .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
		    .SetId(tweenID);

	    // DOTween.Kill without completing skips OnComplete, so if another animation kills tweenID
	    // first, DoneHurting is not called.
	    reset.OnComplete(() =>
	    {
		    DoneHurting();
	    });
    }

	public bool CastFear()
	{
		// animTime scales most durations below, so the speed of the whole fear animation follows
		// AttackAnimTime.
		float animTime = AttackAnimTime(1f);
		turnsMade++;
		// Completing the previous AnimTween makes its remaining callbacks run before this sequence
		// replaces it.
		AnimTween.Kill(true);
		Sequence fear = DOTween.Sequence();

		fear.Append(
					DOTween.Sequence().AppendCallback(() => TurnOnSprite(Sprite.idle)).Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
				).Append(
					DOTween.Sequence()
						.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f * animTime).SetEase(Ease.InOutQuad))
						.Join(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f * animTime).SetEase(Ease.InOutQuad))
						.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * animTime).SetEase(Ease.InOutQuad))
						.Join(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f * animTime).SetEase(Ease.InOutQuad))
						.InsertCallback(0.2f * animTime, () => TurnOnSprite(Sprite.cringe))
						.AppendCallback(() => {
							// Action points drop only after the squash and stretch, about 0.7 *
							// animTime into the second stage.
							ReduceActionPoints();
						})
						.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f * animTime).SetEase(Ease.InQuad))
						.AppendCallback(() => TurnOnSprite(Sprite.idle)).AppendInterval(AttackAnimTime(0.5f)).AppendCallback(() => {
							AnimateIdle();
						})
				);
		fear.SetId(tweenID);
		// Keeping the sequence here lets the next CastFear complete it through
		// AnimTween.Kill(true).
		AnimTween = fear; // set the animation to this
		
		return true;
	}
}
