/*
 * Drives a three-part enemy (butt, middle, head) that moves one column left or right on the
 * battlefield grid, primes, and attacks. Init registers reactions that pair a cause with an effect
 * and a resulting cause: CanMove leads to MoveToSide, CanAttack or Nothing leads to Prime, and
 * Primed leads to Attack. CanMove chooses the direction, flipping it at the walls at x 0 and 2 and
 * at occupied neighbours, and MoveToSide then steps that way. Each Animate method first calls
 * KillAnimations and then builds DOTween sequences into the shared animations list, and
 * TurnOnSprite picks which head object is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LarryEnemy : Enemy 
{
	/// <summary>
	/// Its spriteObject is the head transform that the animations move and scale.
	/// </summary>
	public Enemy.EnemySprite head;
	/// <summary>
	/// Exactly one of these four head objects is switched on by each TurnOnSprite call, and
	/// headHurt is also used for the boogered look.
	/// </summary>
	public GameObject headIdle;
	public GameObject headHurt;
	public GameObject headAttack;
	public GameObject headPrime;
	public GameObject middle;
	public GameObject butt;
    /// <summary>
    /// Overlay that is active only while the boogered sprite is shown.
    /// </summary>
    public GameObject boogerObject;

	// Sprite part, that represents the current Context state (idle, hurt, boogered, attack).
	private Enemy.EnemySprite currentSprite;
	
	// Some vars for readability.
	public enum MoveDirection{Left,Right};
	/// <summary>
	/// Picked at random in Init and flipped by CanMove at a wall or when the neighbouring cell is
	/// taken.
	/// </summary>
	public MoveDirection moveDirection;
	
	// Sprite names.
	public enum Sprite{idle,hurt,attack,prime,boogered};
	
	// Animations.
	private List<Sequence> animations;



    // Init() method.
    public override void Init()
	{
		// Created here because KillAnimations and every Animate method read this list.
		animations = new List<Sequence>();
	
		// The integer overload of Random.Range leaves out the upper bound, so this gives 0 or 1,
		// which is Left or Right with equal odds.
		this.moveDirection = (MoveDirection)UnityEngine.Random.Range(0,2);
		// AnimateHurt resets the scale of this sprite's object directly.
		this.currentSprite = this.head;
	
		base.Init();


		// Assigned after base.Init, so it replaces any value set there.
		this.turns = 1;

		// set up reactions
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Primed, new EnemyReaction.Effect(this.Attack), EnemyReaction.ReactionCause.Attacking));
		// With the reaction above, CanAttack leads to Prime with the result Primed, and Primed is
		// the cause that leads to Attack, so an attack goes through a primed stage first.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, new EnemyReaction.Effect(this.Prime), EnemyReaction.ReactionCause.Primed));

		// MoveToSide relies on CanMove having already turned moveDirection toward a free, in-range
		// cell.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, new EnemyReaction.Effect(this.MoveToSide), EnemyReaction.ReactionCause.Moving));

		// When no other cause holds, the enemy primes.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Nothing, new EnemyReaction.Effect(this.Prime), EnemyReaction.ReactionCause.Primed));
	}
	
	
	
	
	// TurnOnSprite.
	// 
	// Turns on the needed [parts of the] sprite.
	public void TurnOnSprite(Sprite _sprite, bool _inherent_scale)
	{
		// A positive booger counter overrides whatever sprite was asked for, so callbacks that
		// request idle or attack still show the boogered look.
		if(this.boogerCounter > 0)
		{
			_sprite = LarryEnemy.Sprite.boogered;
		}
		
		// Each object is switched on only when it matches the sprite, which clears whatever an
		// earlier call switched on.
		this.headIdle.SetActive(_sprite == LarryEnemy.Sprite.idle);

		this.headPrime.SetActive(_sprite == LarryEnemy.Sprite.prime);

		this.headAttack.SetActive(_sprite == LarryEnemy.Sprite.attack);

		// Boogered reuses the hurt head, and the booger overlay below tells the two apart.
		this.headHurt.SetActive(_sprite == LarryEnemy.Sprite.hurt || _sprite == LarryEnemy.Sprite.boogered);

		this.boogerObject.SetActive(_sprite == LarryEnemy.Sprite.boogered);
	}



	// KillAnimations.
	// 
	// Manual.
	public void KillAnimations()
	{
		// Only sequences added to the list are killed here. The move sequences nested inside a
		// union are covered when that union is killed.
		for(int i=0; i<this.animations.Count; i++)
			this.animations[i].Kill(true);
		
		// Clearing keeps sequences that are already dead from being killed again and stops the
		// list from growing with each animation.
		this.animations.Clear();
	}

	// CanAttack.
	// 
	// Returns, whenether _enemy can attack at the moment.
	public override bool CanAttack()
	{
		// Can attack only if he can move.
		if(base.CanMove() == false)
			return false;
		
		// It calls base.CanMove, not this class's override, so the wall and neighbour checks and
		// direction flips in CanMove are not run here. When movement is allowed, about one call in
		// three returns true.
		return Random.Range(0f,1f) < 0.33f;
	}
	
	// CanMove.
	// 
	// Returns, whenether _enemy can move to the next position at the moment.
	public override bool CanMove()
	{
		// Stop, if he can't move in general.
		if(base.CanMove() == false)
			return false;
		
		
		
		// Change direction, if the direction matches a wall.
		if( this.position.x == 0 && this.moveDirection == MoveDirection.Left || this.position.x == 2 && this.moveDirection == MoveDirection.Right)
		{
			// Change direction.
			this.moveDirection = (MoveDirection)(((int)this.moveDirection+1) % 2);
		}
		
		
		// No direction is used - try the other one.
		int direction_value = 1;
		// Example: at x 2 facing Right, the wall check flips to Left, so direction_value is -1 and
		// the cell at x 1 is checked.
		if(this.moveDirection == MoveDirection.Left)
			direction_value = -1;

		// A ground enemy is blocked only by a ground owner and a flying enemy only by an air
		// owner, so a flyer can pass over a ground unit in the next cell.
		if(  (this.enemyType == Enemy.EnemyType.Ground && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[this.position.x + direction_value, this.position.y]].owner_ground != null) || 
		     (this.enemyType == Enemy.EnemyType.Flying && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[this.position.x + direction_value, this.position.y]].owner_air != null)  )
		{			
			// Flipping before returning false means the next check tries the other side. An enemy
			// boxed in on both sides swaps direction on each call and does not move.
			this.moveDirection = (MoveDirection)(((int)this.moveDirection+1) % 2);
			return false;
		}

		// The cell in moveDirection is free, and MoveToSide will step there.
		return true;
	}



	// Animations.
	//
	public override void AnimateIdle()
	{
		// Every duration below is multiplied by a value from 0.87 to 1, so enemies that draw
		// different values pulse at different speeds.
		float time_muliplayer = Random.Range(0.87f,1f);

		this.KillAnimations();
		
		
		// 0.	Basic animation.
		Sequence icon_size_up = DOTween.Sequence();
		// Over 0.15 s, this brings all three parts back to unit scale and to their idle offsets,
		// then shows the idle head.
		icon_size_up.Append(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1,1,1), 0.15f));
		icon_size_up.Join(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1,1,1), 0.15f));
		icon_size_up.Join(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1,1,1), 0.15f));
		icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(0.255f,0,0), 0.15f, false).SetEase(Ease.InOutQuad));
		icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(0.128f,0,0.034f), 0.15f, false).SetEase(Ease.InOutQuad));
		icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.head.spriteObject.transform, new Vector3(0.116f,0,0.07f), 0.15f, false).SetEase(Ease.InOutQuad));
		icon_size_up.AppendCallback(delegate() 
		                            {
			this.TurnOnSprite(LarryEnemy.Sprite.idle, true);
		});



		// butt
		Sequence butt_move = DOTween.Sequence();
		// Each leg lasts 1.3 s times the multiplier, so one full swing of the butt between x
		// -0.255 and 0.255 takes 2.6 s when the multiplier is 1.
		butt_move.Append(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(-0.255f, 0,0), 1.3f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		butt_move.Append(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(0.255f, 0,0), 1.3f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		// This sequence is neither listed nor given an id. It runs nested inside union.
		butt_move.SetLoops(int.MaxValue);
		
		Sequence butt_scale = DOTween.Sequence();
		// The x and z scales of 1.05 and 0.952 multiply to about 1, so the part squashes while
		// keeping roughly the same footprint.
		butt_scale.Append(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1.05f, 1 , 0.952f), 0.387f * time_muliplayer).SetEase(Ease.InOutQuad));
		butt_scale.Append(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1,1,1), 0.4173f * time_muliplayer).SetEase(Ease.InOutQuad));
		// The scale loops run on their own, outside union, so they are listed and tagged with
		// tweenID to be stopped later.
		butt_scale.SetId(this.tweenID);
		butt_scale.SetLoops(int.MaxValue);
		this.animations.Add(butt_scale);
		
		
		
		// middle
		Sequence middle_move = DOTween.Sequence();
		middle_move.Append(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(-0.128f, 0, 0.034f), 1.3f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		middle_move.Append(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(0.128f , 0, 0.034f), 1.3f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		middle_move.SetLoops(int.MaxValue);
		
		Sequence middle_scale = DOTween.Sequence();
		// The cycle periods differ between parts: 0.8043 for the butt, 0.7261 for the middle and
		// 0.7903 for the head, each times the multiplier. This keeps the three squashes out of
		// step.
		middle_scale.Append(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1.05f, 1 , 0.952f), 0.353f * time_muliplayer).SetEase(Ease.InOutQuad));
		middle_scale.Append(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1,1,1), 0.3731f * time_muliplayer).SetEase(Ease.InOutQuad));
		middle_scale.SetId(this.tweenID);
		middle_scale.SetLoops(int.MaxValue);
		
		this.animations.Add(middle_scale);

		
		
		// head
		Sequence head_move = DOTween.Sequence();
		head_move.Append(ShortcutExtensions.DOLocalMove(this.head.spriteObject.transform, new Vector3(-0.116f, 0, 0.07f), 1.3f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		head_move.Append(ShortcutExtensions.DOLocalMove(this.head.spriteObject.transform, new Vector3(0.116f , 0, 0.07f), 1.3f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		head_move.SetLoops(int.MaxValue);
		
		Sequence head_scale = DOTween.Sequence();
		head_scale.Append(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1.05f, 1 , 0.952f), 0.407f * time_muliplayer).SetEase(Ease.InOutQuad));
		head_scale.Append(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1,1,1), 0.3833f * time_muliplayer).SetEase(Ease.InOutQuad));
		head_scale.SetId(this.tweenID);
		head_scale.SetLoops(int.MaxValue);
		
		this.animations.Add(head_scale);
		

		
		// union.
		Sequence union = DOTween.Sequence();
		// With a multiplier of 1, the reset plays at 0 s, the head swing starts at 0.15 s when the
		// reset ends, the middle at 0.47 s and the butt at 0.94 s, so the sway runs from head to
		// tail.
		union.Insert(0, icon_size_up);
		union.Append(head_move);
		union.Insert(0.47f * time_muliplayer, middle_move);
		union.Insert(0.94f * time_muliplayer, butt_move);
		union.SetId(this.tweenID);
		this.animations.Add(union);
	}
	public override void AnimatePrime()
    {
        // Same construction as AnimateIdle, but with shorter 0.5 s swings and a larger squash.
        float time_muliplayer = Random.Range(0.87f,1f);

        this.KillAnimations();


        // 0.	Basic animation.
        Sequence icon_size_up = DOTween.Sequence();
        icon_size_up.Append(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1,1,1), 0.15f));
        icon_size_up.Join(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1,1,1), 0.15f));
        icon_size_up.Join(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1,1,1), 0.15f));
        icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(0.275f,0,0), 0.15f, false).SetEase(Ease.InOutQuad));
        icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(0.128f,0,0.034f), 0.15f, false).SetEase(Ease.InOutQuad));
        // The head is held at x 0 here and is not given a move sequence, so only the middle and
        // butt swing while primed.
        icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.head.spriteObject.transform, new Vector3(0,0,0.07f), 0.15f, false).SetEase(Ease.InOutQuad));
        icon_size_up.AppendCallback(delegate() 
		                            {
			this.TurnOnSprite(LarryEnemy.Sprite.prime, true);
		});



		// butt
		Sequence butt_move = DOTween.Sequence();
		butt_move.Append(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(-0.2755f, 0,0), 0.5f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		butt_move.Append(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(0.275f , 0,0), 0.5f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		butt_move.SetLoops(int.MaxValue);
		
		Sequence butt_scale = DOTween.Sequence();
		// 1.2 times 0.833 is about 1, a deeper squash than the idle one.
		butt_scale.Append(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1.2f, 1 , 0.833f), 0.387f * time_muliplayer).SetEase(Ease.InOutQuad));
		butt_scale.Append(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1,1,1), 0.4173f * time_muliplayer).SetEase(Ease.InOutQuad));
		butt_scale.SetId(this.tweenID);
		butt_scale.SetLoops(int.MaxValue);
		this.animations.Add(butt_scale);
		
		
		// middle
		Sequence middle_move = DOTween.Sequence();
		middle_move.Append(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(-0.128f, 0, 0.034f), 0.5f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		middle_move.Append(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(0.128f , 0, 0.034f), 0.5f * time_muliplayer, false).SetEase(Ease.InOutQuad));
		middle_move.SetLoops(int.MaxValue);
		
		Sequence middle_scale = DOTween.Sequence();
		middle_scale.Append(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1.2f, 1 , 0.833f), 0.353f * time_muliplayer).SetEase(Ease.InOutQuad));
		middle_scale.Append(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1,1,1), 0.3731f * time_muliplayer).SetEase(Ease.InOutQuad));
		middle_scale.SetId(this.tweenID);
		middle_scale.SetLoops(int.MaxValue);
		
		this.animations.Add(middle_scale);
		
		
		
		// head
		Sequence head_scale = DOTween.Sequence();
		head_scale.Append(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1.2f, 1 , 0.833f), 0.407f * time_muliplayer).SetEase(Ease.InOutQuad));
		head_scale.Append(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1,1,1), 0.3833f * time_muliplayer).SetEase(Ease.InOutQuad));
		head_scale.SetId(this.tweenID);
		head_scale.SetLoops(int.MaxValue);
		
		this.animations.Add(head_scale);



		// union.
		Sequence union = DOTween.Sequence();
		union.Insert(0, icon_size_up);
		// The body swing starts from the middle at 0.233 s and the butt at 0.466 s, times the
		// multiplier.
		union.Insert(0.233f * time_muliplayer, middle_move);
		union.Insert(0.466f * time_muliplayer, butt_move);
		union.SetId(this.tweenID);
		this.animations.Add(union);
    }
    public override void AnimateBoogered()
    {
        // Set at once rather than through a callback, so the boogered head shows before the reset
        // tween runs.
        this.TurnOnSprite(LarryEnemy.Sprite.boogered, true);

        float time_muliplayer = Random.Range(0.87f,1f);
        
        this.KillAnimations();

        
        Sequence icon_size_up = DOTween.Sequence();
        // Unlike the other animations, this one scales the whole enemySprites transform rather
        // than each part.
        icon_size_up.Append(ShortcutExtensions.DOScale(enemySprites.transform, new Vector3(1, 1 , 1), 0.15f).SetEase(Ease.InOutQuad));
        icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(0.275f,0,0), 0.15f, false).SetEase(Ease.InOutQuad));
        icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(0.128f,0,0.034f), 0.15f, false).SetEase(Ease.InOutQuad));
        icon_size_up.Join(ShortcutExtensions.DOLocalMove(this.head.spriteObject.transform, new Vector3(0,0,0.07f), 0.15f, false).SetEase(Ease.InOutQuad));
        icon_size_up.Join(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1,1,1), 0.15f));
        icon_size_up.Join(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1,1,1), 0.15f));
        icon_size_up.Join(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1,1,1), 0.15f));

        
        
        // Scake
        Sequence enemy_scale = DOTween.Sequence();
        // One breathing cycle lasts 2.15 s plus 1.93 s, 4.08 s in all, and these durations are not
        // multiplied.
        enemy_scale.SetLoops(int.MaxValue);
        enemy_scale.Append(ShortcutExtensions.DOScale(enemySprites.transform, new Vector3(1.1f,0.91f,1.1f), 2.15f).SetEase(Ease.InOutQuad));
        enemy_scale.Append(ShortcutExtensions.DOScale(enemySprites.transform, Vector3.one, 1.93f).SetEase(Ease.InOutQuad));

        
        
        // union.
        Sequence union = DOTween.Sequence();
        // Only union is listed, and the reset and breathing sequences are nested in it.
        union.Append(icon_size_up);
        union.Append(enemy_scale);
        this.animations.Add(union);
    }
    public override void AnimateAttack()
	{
		// Kill animations.
		this.KillAnimations();

		
		// Order on the timeline: show the prime head, gather the parts at x 0, squash to 1.35 by
		// 0.741, show the attack head, stretch to 0.8 by 1.25, fire the bullet, show the idle
		// head, then scale back to one.
		Sequence union = DOTween.Sequence();

        	union.AppendCallback(delegate() 
			{
				this.TurnOnSprite(LarryEnemy.Sprite.prime, true);
			});

	        // Every duration goes through AttackAnimTime, so one setting there changes the pace of
	        // the whole attack.
	        union.Append(ShortcutExtensions.DOLocalMove(this.butt.transform, new Vector3(0,0,0), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
	        union.Join(ShortcutExtensions.DOLocalMove(this.middle.transform, new Vector3(0,0,0.034f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
	        union.Join(ShortcutExtensions.DOLocalMove(this.head.spriteObject.transform, new Vector3(0,0,0.07f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
	        union.Join(ShortcutExtensions.DOScale(this.butt.transform, new Vector3(1,1,1), this.AttackAnimTime(0.15f)));
	        union.Join(ShortcutExtensions.DOScale(this.middle.transform, new Vector3(1,1,1), this.AttackAnimTime(0.15f)));
	        union.Join(ShortcutExtensions.DOScale(this.head.spriteObject.transform, new Vector3(1,1,1), this.AttackAnimTime(0.15f)));

	        union.Append(ShortcutExtensions.DOScale(enemySprites.transform, new Vector3(1.35f, 0.741f, 1), this.AttackAnimTime(0.23f)));
	        union.AppendCallback(delegate() 
                                 { 
                this.TurnOnSprite(LarryEnemy.Sprite.attack, true);
            });
	        
	        union.Append(ShortcutExtensions.DOScale(enemySprites.transform, new Vector3(0.8f, 1.25f, 1), this.AttackAnimTime(0.2f)));
	        
	        union.AppendCallback(delegate() 
                                 { 
				this.MakeBullet();
			});

	        union.AppendCallback(delegate() { this.TurnOnSprite(LarryEnemy.Sprite.idle, true); });
	        
        union.Append(ShortcutExtensions.DOScale(enemySprites.transform, Vector3.one, this.AttackAnimTime(0.33f)));
	        

		// union.Duration(true) minus the last 0.33 step is the moment MakeBullet fires. Each row
		// between this enemy and the last row adds one 0.25 step. Example: with mapSize.y 5 and
		// battlefield_position.y 1, base.AnimateAttack runs 3 steps after the shot.
		if(this.app.view.shitView.availableShit[this.battlefield_position.x].shielding == false)
        	union.InsertCallback(union.Duration(true) - AttackAnimTime(0.33f) + AttackAnimTime(0.25f)*(this.app.model.mapModel.mapSize.y-1 - this.battlefield_position.y), delegate() { 
		    	base.AnimateAttack();
		});
		else
			union.InsertCallback(union.Duration(true) - AttackAnimTime(0.33f) + AttackAnimTime(0.25f)*(this.app.model.mapModel.mapSize.y-1 - this.battlefield_position.y), delegate() { 
		    	base.AnimateAttack();
		});
        

        // EndEvent is called only after this sequence plays through, so killing it early by
        // another animation skips the call. It comes before AnimateIdle, which kills this sequence.
        union.AppendInterval(this.AttackAnimTime(0.5f)).AppendCallback(delegate() { 
			// The event is ended after a pause of AttackAnimTime(0.5) that follows the final
			// scale-back.
			this.app.controller.eventsController.EndEvent();
		}).AppendCallback(delegate() {
			this.AnimateIdle();
		}).SetId(this.tweenID);
		this.animations.Add(union);
	}
    public override void AnimateHurt()
    {
        this.KillAnimations();
        
        
        // Set directly, with no tween, so the hurt motion starts from unit scale.
        currentSprite.spriteObject.transform.localScale = Vector3.one;
        

        Sequence union = DOTween.Sequence();
        union.AppendCallback(delegate() {
			   this.TurnOnSprite(LarryEnemy.Sprite.hurt, true);
   		});
   		// 0.5714 and 1.75 are reciprocals, so the flatten and the stretch that follows each keep x
   		// times z at 1.
   		union.Append(ShortcutExtensions.DOScale(enemySprites.transform, new Vector3(0.5714f,1, 1.75f), 0.1f).SetEase(Ease.OutQuad));
        // The -32 and +32 rotations about x are both added in local axis mode, so together they
        // cancel out and leave the rotation where it started.
        union.Join(ShortcutExtensions.DOLocalRotate(enemySprites.transform, new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad));
        union.Append(ShortcutExtensions.DOScale(enemySprites.transform, new Vector3(1.75f,1, 0.5714f), 0.1f));
		union.AppendCallback(delegate() {
			// Adds the GreenFog status with a value of 2, partway through the hurt motion.
			this.AddStatus(EnemyStatusView.EnemyStatus.GreenFog, 2);
		});
        union.Join(ShortcutExtensions.DOLocalRotate(enemySprites.transform, new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd));
        union.Append(ShortcutExtensions.DOScale(enemySprites.transform, Vector3.one, 0.3f));
        // DoneHurting runs when union completes, about 0.5 s after it starts: 0.1 plus 0.1 plus
        // 0.3.
        union.SetId(this.tweenID).OnComplete(delegate() {
			this.DoneHurting();
        });
        this.animations.Add(union);
    }


	/// <summary>
	/// Moves one column toward moveDirection, counts a turn and returns true. It checks no bounds
	/// itself, so it expects CanMove to have turned the direction away from walls and occupied
	/// cells.
	/// </summary>
	public virtual bool MoveToSide()
	{
		if(this.moveDirection == MoveDirection.Left)
		{
			// The battlefield index maps grid coordinates to the position passed to
			// UpdatePosition.
			this.UpdatePosition(this.app.model.aiModel.battlefieldPositionIndex[this.position.x-1,this.position.y]);
			this.turnsMade += 1;
			return true;
		}
		else if(this.moveDirection == MoveDirection.Right)
		{
			this.UpdatePosition(this.app.model.aiModel.battlefieldPositionIndex[this.position.x+1,this.position.y]);
			this.turnsMade += 1;
			return true;
		}
		
		return false;
	}
}
