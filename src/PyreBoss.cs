/*
 * Runs a fire-crowned boss that ignores damage while its flame burns and reacts to block combos,
 * spells, priming and attacks through tweened sprite animations. While onFire is true, Hurt passes
 * zero damage. A combo of the block type held in fireType puts the flame out, hurts the boss, and
 * lets CanSpell return true, so the first reaction can relight it with a new random type. The
 * animation methods share AnimTween, and most of them first call Kill(true) on it so that only one
 * main sequence drives enemySprites at a time. attackCount alternates normal shots with a stronger
 * shot, and MakeBullet's flight time matches the wait in both shooting sequences.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;

public class PyreBoss : Boss
{
    /// <summary>
    /// Poses chosen through TurnOnSprite; idle and boogered also depend on onFire.
    /// </summary>
    public enum Sprite {
		
		idle,
		prime,
		attack,
		hurt,
		enflamed,
		boogered
	}

	public UnityEngine.GameObject head;

	public UnityEngine.GameObject idleObject;

	public UnityEngine.GameObject sadObject;

	public UnityEngine.GameObject primedObject;

	public UnityEngine.GameObject attackObject;

	public UnityEngine.GameObject enflamedObject;

	public UnityEngine.GameObject hurtObject;

	public UnityEngine.GameObject boogerObject;

	/// <summary>
	/// Flame visual, scaled down when put out and grown back on reignite; its texture offset
	/// selects the current fire type's frame.
	/// </summary>
	public UnityEngine.GameObject fireObject;
	public UnityEngine.Light fireLight;

	/// <summary>
	/// Cycles 1, 2, 3 in AnimateAttack; 3 selects the super shot.
	/// </summary>
	private int attackCount;

	/// <summary>
	/// Block type that must be comboed to put the fire out; set only by ChangeFire.
	/// </summary>
	private Block.BlockType fireType;

	private bool onFire;

	/// <summary>
	/// Light colour per block type, indexed by the type's integer value, so it needs an entry for
	/// every index ChangeFire can produce.
	/// </summary>
	private UnityEngine.Color[] fireColors;

	/// <summary>
	/// Light cookie per block type, indexed the same way as fireColors.
	/// </summary>
	public UnityEngine.Texture[] cookies;

	public override void Init () {
		this.attackCount = 0;
		this.onFire = true;
		this.fireLight.intensity = 1.5f;

		// Filled before ChangeFire below, which reads from it by fire type.
		fireColors = new UnityEngine.Color[6];
        fireColors[0] = new UnityEngine.Color(1f, 1f, 1f);
        fireColors[1] = new UnityEngine.Color(1f, 0f, 0f);
        fireColors[2] = new UnityEngine.Color(1f, 0.6f, 0f);
        fireColors[3] = new UnityEngine.Color(0f, 0.64f, 0.09f);
        fireColors[4] = new UnityEngine.Color(0.55f, 0.64f, 0.64f);
        fireColors[5] = new UnityEngine.Color(1f, 0.92f, 0f);

		this.ChangeFire();

		// A non-zero initialHealth overrides health; either way initialHealth then records the
		// health the boss starts with.
		turns = 3;
		if(initialHealth!=0){
			health = initialHealth;
		}
		initialHealth = (int)health;

		base.Init ();

		// Reactions are added in this order: relight when spelling is allowed, attack when already
		// primed, prime and attack in one turn from the front row with two actions, otherwise just
		// prime.
		this.reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanSpell,
			new EnemyReaction.Effect(IgnightFire),
			EnemyReaction.ReactionCause.Nothing
		));
		this.reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed,
			new EnemyReaction.Effect(Attack),
			EnemyReaction.ReactionCause.Attacking
		));
		this.reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.TwoActions,
			new EnemyReaction.Effect(PrimeAndAttack),
			EnemyReaction.ReactionCause.Attacking
		));
		this.reactions.Add(new EnemyReaction(
			EnemyReaction.ReactionCause.CanAttack,
			new EnemyReaction.Effect(Prime),
			EnemyReaction.ReactionCause.Primed
		));
	}

	/// <summary>
	/// Spelling is only possible once the fire is out, and the spell relights it.
	/// </summary>
	public override bool CanSpell () {
		return !this.onFire;
	}

	public virtual void TurnOnSprite (PyreBoss.Sprite _sprite) {
		// A booger effect overrides any requested pose. Boogered also turns on the idle or sad
		// object, so the booger overlay shows on top of the base pose.
		if(boogerCounter > 0) _sprite = PyreBoss.Sprite.boogered;
		this.idleObject.SetActive( (_sprite == PyreBoss.Sprite.idle || _sprite == PyreBoss.Sprite.boogered) && onFire );
		this.sadObject.SetActive( (_sprite == PyreBoss.Sprite.idle || _sprite ==  PyreBoss.Sprite.boogered)&& !onFire );
		this.primedObject.SetActive( _sprite == PyreBoss.Sprite.prime );
		this.attackObject.SetActive( _sprite == PyreBoss.Sprite.attack );
		this.hurtObject.SetActive( _sprite == PyreBoss.Sprite.hurt );
		this.enflamedObject.SetActive( _sprite == PyreBoss.Sprite.enflamed );
		this.boogerObject.SetActive( _sprite == PyreBoss.Sprite.boogered );
	}

	public override void MadeCombo (Block.BlockType _block) {
		// Only a combo of the current fire type while burning counts. onFire is cleared before
		// Hurt, so the override below applies the full 1 damage instead of resisting.
		if(this.onFire && this.fireType == _block){
			this.app.view.soundsView.Steam();
			this.Unprime(true);
			this.onFire = false;
			// Replays idle after onFire is cleared, so the sad object is shown instead of the idle
			// one.
			this.AnimateIdle();

			Sequence animation = DOTween.Sequence();
			animation.Append(fireObject.transform.DOScale(UnityEngine.Vector3.zero, 0.125f).SetEase(Ease.InQuad));
			animation.Append(fireLight.DOIntensity(0f, 0.125f).SetEase(Ease.OutQuad));

			this.Hurt(1f, (Enemy.AttackImmunity.SuperAttack));
		}
	}

	private void ChangeFire () {
		// The draw picks only from these five values. Random.Range with ints excludes the upper
		// bound, so indices 0 to 4 are picked.
		int[] _allowedTypes = new int[]{0, 2, 3, 4, 5};
		this.fireType = (Block.BlockType)_allowedTypes[UnityEngine.Random.Range(0, 5)];
		// The texture is read as a 3-column, 2-row atlas. Type 4 gives x = 1 × 0.3333 and y =
		// floor(4/3) × 0.5 = 0.5.
		float _offsetX = ((int)this.fireType) % 3f * 0.3333f;
		float _offsetY = UnityEngine.Mathf.Floor( ((int)this.fireType) / 3f) * 0.5f;
		this.fireObject.GetComponent<UnityEngine.Renderer>().material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(_offsetX, _offsetY));
		this.fireLight.color = this.fireColors[(int)this.fireType];
		this.fireLight.cookie = this.cookies[(int)this.fireType];
	}

	public override void AnimateIdle () {
		// Unused in the sequences below, which use fixed durations.
		float _breathTime = UnityEngine.Random.Range(1.75f, 2.25f);

		// Completes the previous tween at once, so its end state applies before the position reset
		// and the new sequence.
		this.AnimTween.Kill(true);
		this.enemySprites.transform.localPosition = UnityEngine.Vector3.zero;
		this.TurnOnSprite(PyreBoss.Sprite.idle);
		Sequence animation = DOTween.Sequence();
		animation.Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, 0.15f).SetEase(Ease.InOutQuad)).Join(this.head.transform.DOLocalRotate(new UnityEngine.Vector3(0f, 0f, -3.13f), 0.15f).SetEase(Ease.InOutQuad));

		Sequence breath = DOTween.Sequence();
		// Squash-and-stretch breathing that loops practically forever, because the loop count is
		// int.MaxValue.
		breath.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.1f, 0.909f, 1.1f), 2.33f).SetEase(Ease.InOutQuad)).Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, 2.173f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);

		Sequence flame = DOTween.Sequence();
		flame.Append(this.head.transform.DOLocalRotate(new UnityEngine.Vector3(0f, 0f, 2.97f), 0.771f).SetEase(Ease.InOutQuad)).AppendInterval(0.067f).Append(this.head.transform.DOLocalRotate(new UnityEngine.Vector3(0f, 0f, -3.13f), 0.613f).SetEase(Ease.InOutQuad)).AppendInterval(0.073f).SetLoops(int.MaxValue);

		Sequence anim = DOTween.Sequence();
		// Settles the pose first, then runs the breathing and head-sway loops together.
		anim.Append(animation).Append(breath).Join(flame);
		
		this.AnimTween = anim;
	}

	/// <summary>
	/// Reaction effect for CanSpell. It rolls a new fire type, counts a turn and returns true.
	/// </summary>
	public bool IgnightFire () {
		
		this.ChangeFire();

		this.AnimTween.Kill(true);
		this.turnsMade ++;
		this.onFire = true;
		this.fireObject.SetActive(true);
		// Flame starts flat and wide and grows in the sequence below while the light rises from 0.
		this.fireObject.transform.localScale = new UnityEngine.Vector3(2f, 0f, 1f);
		this.enemySprites.transform.localScale = new UnityEngine.Vector3(1.5f, 0.67f, 1.5f);
		this.fireLight.intensity = 0f;
		this.TurnOnSprite(PyreBoss.Sprite.enflamed);

		Sequence attackAnim = DOTween.Sequence();
		attackAnim
			.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.909f, 1.1f, 0.909f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
			.Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
			.Insert(0f, this.head.transform.DOScale(new UnityEngine.Vector3(0.909f, 1.1f, 0.909f), this.AttackAnimTime(0.5f)).SetEase(Ease.InOutQuad))
			.Insert(0f, this.fireObject.transform.DOScale(new UnityEngine.Vector3(1.25f, 1.5f, 1.5f), this.AttackAnimTime(0.5f)).SetEase(Ease.InOutQuad))
			.Append(this.head.transform.DOScale(UnityEngine.Vector3.one, this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
			.Join(this.fireObject.transform.DOScale(new UnityEngine.Vector3(1.2f, 0.83f, 1.2f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
			.Append(this.fireObject.transform.DOScale(UnityEngine.Vector3.one, this.AttackAnimTime(0.125f)).SetEase(Ease.InOutQuad))
			.AppendCallback(() => {
				// Hands back to the looping idle once the flame has settled.
				this.AnimateIdle();
			} )
			.Insert(0f, this.fireLight.DOIntensity(2f, this.AttackAnimTime(0.625f)).SetEase(Ease.OutQuad))
			.Insert(0.625f, this.fireLight.DOIntensity(1.5f, this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad));

		this.AnimTween = attackAnim;

		return true;
	}

	/// <summary>
	/// The shake ends by switching to the prime sprite, then a breathing loop holds the primed pose
	/// until another animation kills it.
	/// </summary>
	public override void AnimatePrime () {

		this.AnimTween.Kill(true);
		Sequence primeShake = DOTween.Sequence();
		primeShake.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.8f, 1.25f, 1f), 0.15f)).Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.25f, 0.8f, 1.25f), 0.15f)).AppendCallback(() => {
			this.TurnOnSprite(PyreBoss.Sprite.prime);
		});

		Sequence primeBreath = DOTween.Sequence();
		primeBreath.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.5f, 0.66f, 1.5f), 0.15f)).Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.25f, 0.8f, 1.25f), 0.2f)).SetLoops(int.MaxValue);


		Sequence anim = DOTween.Sequence();
		anim.Append(primeShake).Append(primeBreath).SetId(this.tweenID);
		this.AnimTween = anim;
	}

	/// <summary>
	/// Primes and attacks in the same reaction. The prime marker is loaded from Resources as a
	/// child of the boss.
	/// </summary>
	public bool PrimeAndAttack () {
		this.turnsMade ++;
		this.primed = true;

		UnityEngine.GameObject _prime = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prime"), this.transform);
        _prime.transform.position = new UnityEngine.Vector3(this.transform.position.x - 0.35f, 1.3f, this.transform.position.z - 0.2f);
        _prime.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(-90f, 0f, 180f));
        this.primeObject = _prime;
		this.AnimatePrime();
		// This sequence is not stored in AnimTween, so AnimatePrime's looping tween stays in place
		// until Attack replaces it. Unprime and Attack both fire after one scaled attack time.
		Sequence anim = DOTween.Sequence();
		anim.InsertCallback(this.AttackAnimTime(1f), () => {
			this.Unprime(true);
		} ).InsertCallback(this.AttackAnimTime(1f), () => {
			this.Attack();
		} );
		
		return true;
	}

	public override void AnimateAttack () {
		// Counter runs 1, 2, 3, 1; attacks 1 and 2 are normal shots and every third is the super
		// shot.
		this.attackCount = (this.attackCount%3)+1;
		if(this.attackCount < 3){
			this.AnimateShoot();
		} else {
			this.AnimateSuperShoot();
		}
	}

	/// <summary>
	/// Plays wind-up, fires MakeBullet, waits for the bullet to land, then finishes the event and
	/// returns to idle.
	/// </summary>
	public override void AnimateShoot () {

		this.AnimTween.Kill(true);
		this.TurnOnSprite(PyreBoss.Sprite.prime);
		Sequence attackAnim = DOTween.Sequence();
		attackAnim
			.Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
			.AppendCallback(() => {
				this.TurnOnSprite(PyreBoss.Sprite.attack);
			})
			.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.2f, 0.83f, 1f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
			.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.83f, 1.2f, 1f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
			.AppendCallback(() => {
				this.MakeBullet();
			}).AppendInterval(this.AttackAnimTime(0.25f) * (this.app.model.mapModel.mapSize.y-1 - this.battlefield_position.y));
			
		if(!this.app.view.shitView.availableShit[this.battlefield_position.x].shielding){
			attackAnim.AppendCallback(() => {
				base.AnimateAttack();
			});
		} else {
			attackAnim.AppendCallback(() => {
				base.AnimateAttack();
			});
		}

		attackAnim.AppendCallback(() => {
			this.TurnOnSprite(PyreBoss.Sprite.prime);
		}).AppendInterval(this.AttackAnimTime(0.5f)).AppendCallback(() => {
			// EndEvent runs after the prime pose has held for half an attack time, and before idle
			// restarts.
			this.app.controller.eventsController.EndEvent();
		})
		.AppendCallback(() => {
			this.AnimateIdle();
			} );

		this.AnimTween = attackAnim;
	}


	/// <summary>
	/// Stronger shot with three charge pulses and a room light change around them.
	/// </summary>
	public void AnimateSuperShoot () {
		// Scale factor for the room light fades, which take durations directly rather than through
		// AttackAnimTime.
		float time_ratio = this.AttackAnimTime(1f);
		this.AnimTween.Kill(true);
		this.TurnOnSprite(PyreBoss.Sprite.prime);
		Sequence attackAnim = DOTween.Sequence();
		(
			attackAnim
				.Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
		).AppendCallback(() => {
			this.TurnOnSprite(PyreBoss.Sprite.enflamed);
		}).AppendCallback(() => {
			// Dims the room to the DisableSpell scheme while charging; it is set back to the Enemy
			// scheme just before the bullet.
			this.app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.DisableSpell, 0.375f * time_ratio, true);
		});
		// Three pulses of stretch then partial release build the charge.
		for (int i = 0; i < 3; i++)
		{
			attackAnim.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.83f, 1.25f, 1f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
				.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.91f, 1.1f, 1f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad));
		}
		attackAnim.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.5f, 0.667f, 1f), this.AttackAnimTime(0.25f)).SetEase(Ease.InOutQuad))
		.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.83f, 1.2f, 1f), this.AttackAnimTime(0.15f)).SetEase(Ease.InOutQuad))
		.AppendCallback(() => {
			this.app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Enemy, 0.25f * time_ratio, true);
		})
		.AppendCallback(() => {
			this.MakeBullet();
		}).AppendInterval(this.AttackAnimTime(0.25f) * (this.app.model.mapModel.mapSize.y-1 - this.battlefield_position.y));
		
		if(!this.app.view.shitView.availableShit[this.battlefield_position.x].shielding){
			attackAnim.AppendCallback(() => {
				base.AnimateAttack();
			});
		} else {
			attackAnim.AppendCallback(() => {
				base.AnimateAttack();
			});
		}

		attackAnim.AppendCallback(() => {
			this.TurnOnSprite(PyreBoss.Sprite.prime);
		}).AppendInterval(this.AttackAnimTime(0.5f)).AppendCallback(() => {
			this.app.controller.eventsController.EndEvent();
		})
		.AppendCallback(() => {
			this.AnimateIdle();
			} );

		this.AnimTween = attackAnim;
	}

	/// <summary>
	/// Fires one pooled red bullet from the "Bullet Origin" child in an arc. Its duration matches
	/// the interval that both shooting sequences wait.
	/// </summary>
	public void MakeBullet () {

		UnityEngine.GameObject shooting_bullet = PoolManager.Pools["Bullets"].Spawn("Bullets Red", this.transform.Find("Bullet Origin").transform.position, UnityEngine.Quaternion.identity).gameObject;

		// Rows between the boss and the last map row; flight time grows by one scaled quarter unit
		// per row.
		int _rows = this.app.model.mapModel.mapSize.y-1 - this.battlefield_position.y;
		float _time_taken = this.AttackAnimTime(0.25f) * _rows;
		// Apex is the midpoint of origin and target heights plus 0.5 per row. With origin y 1,
		// bumboHurt y 0.2 and 2 rows: (0.6 + 1)/2 + 1 = 1.8.
		float _peakHeight = ((this.app.view.bumboHurt.transform.position.y + 0.4f) + this.transform.Find("Bullet Origin").transform.position.y)/2 + (0.5f * _rows);
		Sequence flying = DOTween.Sequence();
		// With a shield in this column the bullet stops at the shield's z; otherwise it travels to
		// bumboHurt.
		if(!this.app.view.shitView.availableShit[this.battlefield_position.x].shielding){
			flying.Append(shooting_bullet.transform.DOMoveZ(this.app.view.bumboHurt.transform.position.z + 0.1f, _time_taken).SetEase(Ease.Linear));
		} else {
			flying.Append(shooting_bullet.transform.DOMoveZ(this.app.view.shitView.availableShit[this.battlefield_position.x].transform.position.z + 0.1f, _time_taken).SetEase(Ease.Linear));
		}
		// Height rises with OutQuad for half the flight and falls with InQuad for the other half,
		// while z moves linearly, which gives an arc.
		flying.Insert(0, shooting_bullet.transform.DOMoveY(_peakHeight, _time_taken/2).SetEase(Ease.OutQuad))
				.Insert(_time_taken/2, shooting_bullet.transform.DOMoveY(this.app.view.bumboHurt.transform.position.y + 0.4f, _time_taken/2).SetEase(Ease.InQuad))
				.AppendCallback(() => {
					// Returns the bullet to the pool after its flight.
					PoolManager.Pools["Bullets"].Despawn(shooting_bullet.transform);
				});
	}

	public override void AnimateHurt () {
		// Random 0.95 to 1.15 time factor so repeated hurt animations don't play in lockstep.
		float _time_ratio = UnityEngine.Random.Range(0.95f, 1.15f);
		this.AnimTween.Kill(true);
		this.TurnOnSprite(PyreBoss.Sprite.hurt);

		Sequence animation = DOTween.Sequence();
		animation.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.8f, 1.25f, 0.8f), 0.175f*_time_ratio).SetEase(Ease.OutQuad))
			.Join(this.enemySprites.transform.DOLocalRotate(new UnityEngine.Vector3(-32.6f, 0f, 0f), 0.175f*_time_ratio).SetEase(Ease.OutQuad))
			.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.05f, 0.9524f, 1.05f), 0.25f*_time_ratio).SetEase(Ease.InOutQuad))
			.Join(this.enemySprites.transform.DOLocalRotate(new UnityEngine.Vector3(0f, 0f, 0f), 0.25f*_time_ratio).SetEase(Ease.OutQuad))
			.AppendCallback(() => {
				this.TurnOnSprite(PyreBoss.Sprite.idle);
			} ).Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, 0.5f*_time_ratio).SetEase(Ease.InOutQuad));

		Sequence anim = DOTween.Sequence();
		// DoneHurting is only reached if this sequence completes rather than being killed.
		anim.Append(animation).OnComplete(() => {
			this.DoneHurting();
		});

		this.AnimTween = anim;
	}

	public override void AnimateBoogered () {
		this.AnimTween.Kill(true);
		this.TurnOnSprite(PyreBoss.Sprite.boogered);

		// Spawns large booger gibs half a unit above the boss.
		this.app.view.gibsView.Gibs(this.transform.position + new UnityEngine.Vector3(0f, 0.5f, 0f), GibsView.Size.Large_Left, new System.Collections.Generic.List<GibsView.Type>{GibsView.Type.Boogers, GibsView.Type.SplurtBoogers});
		Sequence initialSpasm = DOTween.Sequence();
		initialSpasm.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(0.5f, 2f, 1f), 0.1f))
			.Join(this.enemySprites.transform.DOLocalRotate(UnityEngine.Vector3.zero, 0.1f))
		.Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, 0.3f));
		
		Sequence averageSpasm = DOTween.Sequence();
		averageSpasm.Append(this.enemySprites.transform.DOScale(new UnityEngine.Vector3(1.111f, 0.9f, 1f), 0.5f))
		.Append(this.enemySprites.transform.DOScale(UnityEngine.Vector3.one, 0.3f)).SetLoops(int.MaxValue);

		Sequence anim = DOTween.Sequence();
		// A sharp spasm followed by a looping twitch that lasts until another animation kills it.
		anim.Append(initialSpasm).Append(averageSpasm).SetId(this.tweenID);
		this.AnimTween = anim;

	}

	public override void Hurt (float damage, Enemy.AttackImmunity _immunity = Enemy.AttackImmunity.SuperAttack, StatusEffect _status_effects = null, int _column = -1) {
		// While burning, Resisted is called and the base Hurt still runs, but with zero damage.
		if(onFire){
			Resisted();
			base.Hurt(0, _immunity, _status_effects, _column);
		} else {
			base.Hurt(damage, _immunity, _status_effects, _column);
		}
	}
}
