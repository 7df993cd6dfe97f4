using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Enemy with three looks, one per remaining health point; the look shown is always derived from
/// health, never stored on its own.
/// </summary>
public class ShitEnemy : Enemy
{
	//--------------------------------------------------------------------------
	#region VARIABLES
	//--------------------------------------------------------------------------
	
	/// <summary>
	/// State of the Shit Enemy
	/// </summary>
	public enum Sprite {
		State1,
		State2,
		State3
	}

	/// <summary>
	/// Must hold at least three entries, indexed by Sprite value; TurnOnSprite reads indices 0 to
	/// 2.
	/// </summary>
	public EnemySprite[] shitStates;

	/// <summary>
	/// Current sprite of the Shit Enemy
	/// </summary>
	private EnemySprite currentSprite;

	/// <summary>
	/// Current state (0-2) of the Shit Enemy
	/// </summary>
	private int currentState;

	//--------------------------------------------------------------------------
	#endregion

	//--------------------------------------------------------------------------
	#region INITIALIZATION
	//--------------------------------------------------------------------------
	
	/// <summary>
	/// Initializes all elements with default settings
	/// </summary>
	public override void Init() {
		// Health equals the floor number clamped to 1..3, so floor 1 gives 1 health and floor 5
		// gives 3.
		initialHealth = Mathf.Clamp(app.model.characterSheet.currentFloor, 1, 3);
		health = initialHealth;

		// INITIALIZE ENEMY FOUNDATION
		base.Init();

		// DETERMINE THE STATE FROM THE CURRENT HEALTH
		currentState = 3-(int) getHealth();
		// Health 3 maps to State1, health 1 to State2 via 3-1=2; health must stay within 1..3 or
		// the index leaves the shitStates range.
		TurnOnSprite((Sprite) currentState, true);
	}
	
	//--------------------------------------------------------------------------
	#endregion
	
	//--------------------------------------------------------------------------
	#region TWEENING
	//--------------------------------------------------------------------------
	
	/// <summary>
	/// Animates the shit getting hurt.
	/// </summary>
	public override void AnimateHurt()
	{
		// Killing the running wobble first stops an old tween from fighting the new one over the
		// same transform.
		DOTween.Kill(tweenID);
		// Resets the leftover mid-wobble scale so the old sprite is not left squashed when
		// switched off.
		currentSprite.spriteObject.transform.localScale = Vector3.one;

		// TURN OFF ANY PREVIOUS SPRITE AND TURN ON THE APPROPRIATE STATE
		currentState = 3-(int) getHealth();
		TurnOnSprite((Sprite) currentState, true);

		// Scale pairs 0.5714 and 1.75 multiply to about 1, so the stretch and squash keep roughly
		// the same area.
		DG.Tweening.Sequence mySequence = DOTween.Sequence();
		
		// first, scale it in
		mySequence
			.Append(
				currentSprite.spriteObject.transform.DOScale(new Vector3(0.5714f,1,1.75f),0.1f)
					.SetEase(Ease.OutQuad)
			).Join(
				currentSprite.spriteObject.transform.DOLocalRotate( new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd)
					.SetEase(Ease.OutQuad)
			)

		// second, squash it out
			.Append(
				currentSprite.spriteObject.transform.DOScale(new Vector3(1.75f,1,0.5714f), 0.1f)
			)
			.Join(
				currentSprite.spriteObject.transform.DOLocalRotate( new Vector3(32, 0, 0), 0.1f,  RotateMode.LocalAxisAdd)
			)
			.Append(
				currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.3f)
			)
		
		.SetId(tweenID)
			.OnComplete( () => {
				// Hurt state ends only when the full 0.5 second wobble finishes; killing the tween
				// by id skips this callback.
				DoneHurting();
			});
	}

	/// <summary>
	/// Adds health, capped at 3, and animates the shit into its new state.
	/// </summary>
	public override void AddHealth(float _health) {
		base.AddHealth(_health);

		DOTween.Kill(tweenID);
		// Clamped before the state is derived, so healing past 3 still maps to State1 rather than
		// a negative index.
		if (health > 3)
			health = 3;

		// CLEAR OUT THE LOCAL SCALE FROM PREVIOUS TWEENS
		currentSprite.spriteObject.transform.localScale = Vector3.one;

		// TURN OFF ANY PREVIOUS SPRITE AND TURN ON THE APPROPRIATE STATE
		currentState = 3-(int) getHealth();
		TurnOnSprite((Sprite) currentState, true);

		DG.Tweening.Sequence mySequence = DOTween.Sequence();
		
		// first, scale it in
		mySequence
			.Append(
				currentSprite.spriteObject.transform.DOScale(new Vector3(0.5714f, 1,1.75f),0.1f)
					.SetEase(Ease.OutQuad)
			)
				.Join(
					currentSprite.spriteObject.transform.DOLocalRotate( new Vector3(-32, 0, 0), 0.1f, RotateMode.LocalAxisAdd)
						.SetEase(Ease.OutQuad)
					)
				
			// second, squash it out
				.Append(
					currentSprite.spriteObject.transform.DOScale(new Vector3(1.75f,1,0.5714f), 0.1f)
				)
					.Join(
						currentSprite.spriteObject.transform.DOLocalRotate( new Vector3(32, 0, 0), 0.1f,  RotateMode.LocalAxisAdd)
							)
				.Append(
					currentSprite.spriteObject.transform.DOScale(Vector3.one, 0.3f)
			)
			.SetId(tweenID);
	}
	
	//--------------------------------------------------------------------------
	#endregion
	
	//--------------------------------------------------------------------------
	#region SPRITES
	//--------------------------------------------------------------------------
	
	/// <summary>
	/// Finds a sprite and turns it visibly On, all others become Off.
	/// </summary>
	/// <param name="_sprite">_Sprite.</param>
	public void TurnOnSprite(Sprite _sprite, bool _inherent_scale) {
		// With an out-of-range state no sprite matches and currentSprite keeps the previous
		// sprite.
		for(short i=0; i<3; i++) {
			shitStates[i].spriteObject.SetActive((int)_sprite == i);
			if( ((int)_sprite == i) ) {
				currentSprite = shitStates[i];
			}
		}

	
		Vector3 newScale = Vector3.one;
		newScale = currentSprite.spriteObject.transform.localScale;
		currentSprite.spriteObject.transform.localScale = newScale;
	}
	
	//--------------------------------------------------------------------------
	#endregion
	
	//--------------------------------------------------------------------------
	#region PUBLIC FUNCTIONS
	//--------------------------------------------------------------------------
	
	/// <summary>
	/// Boogers hit the Shit.
	/// </summary>
	/// <param name="_amount">Amount of Damage</param>
	public override void Booger(int _amount) {
		GibsView v = app.view.gibsView;
		Vector3 pos = transform.position+new Vector3(0,0.5f,0);
		GibsView.Size size = GibsView.Size.Single;
		List<GibsView.Type> types = new List<GibsView.Type>();
		types.Add(GibsView.Type.Boogers); types.Add(GibsView.Type.SplurtBoogers);
		v.Gibs(pos, size, types);
		
		// Gibs spawn before damage is applied, so they appear even if this hit kills the enemy.
		Hurt(_amount, AttackImmunity.None);
	}
	
	//--------------------------------------------------------------------------
	#endregion
}
