using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// Base of every enemy and boss. An enemy holds a cell of the 3x3 battlefield (ground or air layer;
/// row 2 is the front row), acts through its reactions during the enemy turn and is hurt through
/// Hurt. Subclasses add reactions in Init after base.Init and override the Animate methods; the
/// attack animations call base.AnimateAttack at the moment the hit lands.
/// </summary>
public class Enemy : BumboElement
{
	/// <summary>
	/// One sprite state of an enemy, with the crown offset used while this state is shown.
	/// </summary>
	[System.Serializable]
	public class EnemySprite
	{
		public GameObject spriteObject;
		public Vector3 crownLocalPosition;
		public Vector3 crownLocalRotation;

		/// <summary>
		/// Puts the sprite object back to its authored local pose.
		/// </summary>
		public void SetTransform()
		{
			spriteObject.transform.localPosition = crownLocalPosition;
			spriteObject.transform.localRotation = Quaternion.Euler(crownLocalRotation);
		}
	}

	/// <summary>
	/// A hit passes the kind of attack it is; a hit of the kind the enemy is immune to does nothing.
	/// SuperAttack ignores immunity.
	/// </summary>
	public enum AttackImmunity
	{
		None,
		SuperAttack,
		ReduceSpellDamage,
		ReducePuzzleDamage
	}

	/// <summary>
	/// Ground (0) uses the ground layer of the battlefield, every other type the air layer.
	/// </summary>
	public enum EnemyType
	{
		Ground,
		ground = Ground,
		Flying,
		Grunt,
		OnPuzzle,
		Tiny
	}

	/// <summary>
	/// Champions are drawn from 1 to 9. Cursed and ManaDrain act in BumboController.TakeDamage,
	/// DeathDamage in timeToDie; the others only wear their crown.
	/// </summary>
	public enum ChampionType
	{
		None,
		DeathDamage,
		Cursed,
		ManaDrain,
		Champion4,
		Champion5,
		Champion6,
		Champion7,
		Champion8,
		Champion9
	}

	public enum MovementType
	{
		Normal,
		Stay
	}

	public EnemyName enemyName;
	public EnemyType enemyType;
	public MovementType movementType;
	public ChampionType championType;
	public AttackImmunity attackImmunity;

	public GameObject enemySprites;
	public GameObject crown;
	public GameObject primeObject;
	public GameObject healthIndicator;
	public Transform bulletOrigin;
	public BerserkView berserkView;

	public Position position = new Position(0, 0);
	public BattlefieldPosition battlefield_position;
	public BattlefieldPosition battlefieldPosition
	{
		get
		{
			return battlefield_position;
		}
		set
		{
			battlefield_position = value;
		}
	}

	public Sequence AnimTween;
	public string tweenID;

	public List<EnemyReaction> reactions = new List<EnemyReaction>();
	/// <summary>
	/// Results of the reactions made this turn (Moving, Attacking, Spawned, ...).
	/// </summary>
	public EnemyReaction.ReactionCause conditions;

	public float health;
	public int initialHealth;
	public int turns;
	public int turnsMade;
	public int boogerCounter;
	public int blind;
	public int poison;
	public int brieflyBerserk;
	public int drainCoinOnAttack;
	public int enemyWidth = 1;
	public int attackColumn;

	public bool alive = true;
	public bool boss;
	public bool primed;
	public bool passthrough;
	public bool berserk;
	public bool noFlyOver;
	public bool PermanentKnockback;
	public bool attackColumnOverride;
	/// <summary>
	/// Poop piles are targets but never count as living enemies.
	/// </summary>
	public bool isPoop;

	public float actTimeOverride;
	public float MoveSpeed = 1f;
	public float gibsZOffset;
	public Vector3 gibsPosition;
	public Vector3 HealthIconOffset;

	public GibsView.Size gibsDeadSize = GibsView.Size.Medium;
	public GibsView.Size gibsHurtSize = GibsView.Size.Small;
	public List<GibsView.Type> gibsDeadTypes = new List<GibsView.Type>();
	public List<GibsView.Type> gibsHurtTypes = new List<GibsView.Type>();

	public int attackedFrom = -1;

	EnemyReaction nextReaction;
	float animTimeSeed = 1f;

	#region Setup
	public virtual void Init()
	{
		BaseInit();
	}

	/// <summary>
	/// Sets the enemy up for a new life; a pooled enemy gets its recorded initialHealth back. Ends
	/// by starting the idle animation, so subclasses set their sprites before calling it.
	/// </summary>
	public void BaseInit()
	{
		tweenID = "Enemy" + GetInstanceID();
		DOTween.Kill(tweenID);
		if (initialHealth != 0)
		{
			health = initialHealth;
		}
		initialHealth = (int)health;
		alive = !isPoop;
		turnsMade = 0;
		boogerCounter = 0;
		blind = 0;
		poison = 0;
		brieflyBerserk = 0;
		berserk = false;
		Unprime(false);
		conditions = EnemyReaction.ReactionCause.Nothing;
		nextReaction = null;
		reactions.Clear();
		if (crown != null)
		{
			crown.GetComponent<CrownView>().SetChampion(championType);
		}
		healthIndicator.GetComponent<HealthIndicatorView>().SetHealth((int)health);
		AnimateIdle();
	}

	public void SetChampion(ChampionType _type)
	{
		championType = _type;
	}

	/// <summary>
	/// Places a new enemy of that prefab name into the room at (x, y).
	/// </summary>
	public void Spawn(string _enemy_name, int _x, int _y, bool _dust = false)
	{
		Enemy enemy = PoolManager.Pools["Enemies"].Spawn(_enemy_name, Vector3.zero, Quaternion.Euler(new Vector3(0f, 180f, 0f))).GetComponent<Enemy>();
		app.model.enemies.Add(enemy);
		enemy.enemyName = app.model.enemyModel.enemyNames[_enemy_name];
		enemy.setPosition(_x, _y);
		enemy.ChangeOwnership(_x, _y);
		enemy.Init();
		if (_dust)
		{
			enemy.SpawnDust();
		}
	}
	#endregion

	#region Turn
	public virtual void ResetTurn()
	{
		// A slowed round (StopWatch) gives every enemy one action less.
		turnsMade = app.model.characterSheet.bumboRoundModifiers.slow ? 1 : 0;
		conditions = EnemyReaction.ReactionCause.Nothing;
		nextReaction = null;
	}

	public bool TurnsLeft()
	{
		return alive && turnsMade < turns;
	}

	/// <summary>
	/// Picks the first reaction whose causes hold now. A boogered enemy plans nothing: it spends its
	/// turn getting clean (EnemiesUnboogerEvent).
	/// </summary>
	public void PlanNextMove()
	{
		nextReaction = null;
		if (!TurnsLeft() || boogerCounter > 0)
		{
			return;
		}
		EnemyReaction.ReactionCause now = conditions & ~EnemyReaction.ReactionCause.Primed;
		if (CanAttack())
		{
			now |= EnemyReaction.ReactionCause.CanAttack;
		}
		if (CanMove())
		{
			now |= EnemyReaction.ReactionCause.CanMove;
		}
		if (CanSpell())
		{
			now |= EnemyReaction.ReactionCause.CanSpell;
		}
		if (CanSpawn())
		{
			now |= EnemyReaction.ReactionCause.CanSpawn;
		}
		if (InFrontRow())
		{
			now |= EnemyReaction.ReactionCause.InFrontRow;
		}
		if (primed)
		{
			now |= EnemyReaction.ReactionCause.Primed;
		}
		if (app.controller.aiController.BattlefieldEffect(position.x, position.y) == BattlefieldEffect.Effect.Fog)
		{
			now |= EnemyReaction.ReactionCause.HasStatusFog;
		}
		now |= turns - turnsMade > 1 ? EnemyReaction.ReactionCause.TwoActions : EnemyReaction.ReactionCause.OneAction;
		for (int i = 0; i < reactions.Count && nextReaction == null; i++)
		{
			if (reactions[i].WillReact(now))
			{
				nextReaction = reactions[i];
			}
		}
	}

	bool Plans(EnemyReaction.ReactionCause _result)
	{
		return nextReaction != null && nextReaction.ResultingCondition() == _result;
	}

	public virtual bool WillMove()
	{
		return Plans(EnemyReaction.ReactionCause.Moving);
	}

	public bool WillAttack()
	{
		return Plans(EnemyReaction.ReactionCause.Attacking);
	}

	public bool WillPrime()
	{
		return Plans(EnemyReaction.ReactionCause.Primed);
	}

	/// <summary>
	/// Spells, spawns and the like: any planned reaction that is not a move, an attack or a prime.
	/// </summary>
	public bool WillAct()
	{
		return nextReaction != null && !Plans(EnemyReaction.ReactionCause.Moving) && !Plans(EnemyReaction.ReactionCause.Attacking) && !Plans(EnemyReaction.ReactionCause.Primed);
	}

	/// <summary>
	/// Runs the planned reaction. The reaction's effect counts the turn it uses; its result is kept
	/// in conditions for the rest of the turn.
	/// </summary>
	public bool Act()
	{
		EnemyReaction reaction = nextReaction;
		nextReaction = null;
		if (reaction == null || !reaction.React())
		{
			return false;
		}
		conditions |= reaction.ResultingCondition();
		return true;
	}

	public virtual bool CanAttack()
	{
		return true;
	}

	public virtual bool CanMove()
	{
		return !primed;
	}

	public virtual bool CanSpell()
	{
		return false;
	}

	public virtual bool CanSpawn()
	{
		return false;
	}

	public bool InFrontRow()
	{
		return position.y == app.model.aiModel.roomHeight - 1;
	}

	public bool NeedsHealth()
	{
		return health < initialHealth;
	}

	public virtual bool Attack()
	{
		turnsMade++;
		Unprime(true);
		AnimateAttack();
		return true;
	}

	public virtual bool Prime()
	{
		primed = true;
		turnsMade++;
		primeObject = Instantiate((GameObject)Resources.Load("Prime"), transform);
		primeObject.transform.position = new Vector3(transform.position.x - 0.35f, 1.3f, transform.position.z - 0.2f);
		primeObject.transform.rotation = Quaternion.Euler(new Vector3(-90f, 0f, 180f));
		AnimatePrime();
		return true;
	}

	public void Unprime(bool _animate)
	{
		primed = false;
		GameObject marker = primeObject;
		primeObject = null;
		if (marker == null)
		{
			return;
		}
		if (_animate)
		{
			marker.transform.DOScale(Vector3.zero, 0.15f).OnComplete(() => Destroy(marker));
		}
		else
		{
			Destroy(marker);
		}
	}

	/// <summary>
	/// One row towards the player, if that cell is free.
	/// </summary>
	public virtual bool MoveToFront()
	{
		if (InFrontRow() || !Free(position.x, position.y + 1))
		{
			return false;
		}
		UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x, position.y + 1]);
		turnsMade++;
		return true;
	}

	/// <summary>
	/// One step towards the guard spot: forward first, else sideways.
	/// </summary>
	public virtual bool MoveToGuard()
	{
		EnemyPosition guard = PathFindToGuard();
		int x = position.x, y = position.y;
		if (guard.y > y && Free(x, y + 1))
		{
			y++;
		}
		else if (guard.x != x && Free(x + (guard.x > x ? 1 : -1), y))
		{
			x += guard.x > x ? 1 : -1;
		}
		else
		{
			return false;
		}
		UpdatePosition(app.model.aiModel.battlefieldPositionIndex[x, y]);
		turnsMade++;
		return true;
	}

	/// <summary>
	/// The guard spot is the free front-row cell nearest to the enemy's column, or its own cell when
	/// it already stands in the front row or the row is full.
	/// </summary>
	public EnemyPosition PathFindToGuard()
	{
		if (!InFrontRow())
		{
			for (int d = 0; d < 3; d++)
			{
				for (int s = -1; s <= 1; s += 2)
				{
					int x = position.x + d * s;
					if (x >= 0 && x < app.model.aiModel.roomWidth && Free(x, app.model.aiModel.roomHeight - 1))
					{
						return new EnemyPosition(x, app.model.aiModel.roomHeight - 1);
					}
				}
			}
		}
		return new EnemyPosition(position.x, position.y);
	}

	/// <summary>
	/// Hook: enemies that hit back when struck set up their counter here (called after each hit
	/// that is not a SuperAttack).
	/// </summary>
	public virtual void Counter()
	{
	}

	/// <summary>
	/// The counter itself (MonsterCounterEvent); the attack animation ends the event.
	/// </summary>
	public virtual void CounterAttack()
	{
		AnimateAttack();
		app.model.isEnemyCountering = false;
		app.model.counteringEnemy = null;
	}

	/// <summary>
	/// Hook: called on every enemy when the player takes damage.
	/// </summary>
	public virtual void BumboTookDamage()
	{
	}

	/// <summary>
	/// Hook: called on every enemy when the player makes a combo.
	/// </summary>
	public virtual void MadeCombo(Block.BlockType _block)
	{
	}
	#endregion

	#region Battlefield
	BattlefieldPosition Cell(int _x, int _y)
	{
		return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]];
	}

	/// <summary>
	/// Free in this enemy's layer; a flyer also may not enter the air over a noFlyOver enemy.
	/// </summary>
	bool Free(int _x, int _y)
	{
		BattlefieldPosition cell = Cell(_x, _y);
		if (enemyType == EnemyType.Ground)
		{
			return cell.owner_ground == null;
		}
		return cell.owner_air == null && (cell.owner_ground == null || !cell.owner_ground.GetComponent<Enemy>().noFlyOver);
	}

	/// <summary>
	/// Columns are 1.25 apart around x = 0, rows 0.9 apart with the front row at z = -2.8.
	/// </summary>
	Vector3 CellPosition(int _x, int _y, int _width, int _height)
	{
		return new Vector3((_x - (_width - 1) / 2f) * 1.25f, transform.position.y, (_height - 1 - _y) * 0.9f - 2.8f);
	}

	public void setPosition(int _x, int _y, int _width = 3, int _height = 3, bool _animate = false)
	{
		position.x = _x;
		position.y = _y;
		Vector3 target = CellPosition(_x, _y, _width, _height);
		if (_animate)
		{
			AnimateMove(target, 0.5f * app.model.enemyAnimationSpeed);
		}
		else
		{
			transform.position = target;
		}
	}

	/// <summary>
	/// Claims the cell (a width-3 enemy its whole row) in the enemy's layer.
	/// </summary>
	public virtual void ChangeOwnership(int x, int y)
	{
		for (int i = enemyWidth == 3 ? 0 : x; i <= (enemyWidth == 3 ? 2 : x); i++)
		{
			if (enemyType == EnemyType.Ground)
			{
				Cell(i, y).owner_ground = gameObject;
			}
			else
			{
				Cell(i, y).owner_air = gameObject;
			}
		}
		battlefield_position = Cell(x, y);
	}

	public virtual void ChangeOwnership(int x, int y, GameObject _enemy)
	{
		_enemy.GetComponent<Enemy>().ChangeOwnership(x, y);
	}

	/// <summary>
	/// Moves to the battlefield cell with that index: leaves the cells it owns, claims the new one
	/// and animates there over _time (0 jumps at once).
	/// </summary>
	public void UpdatePosition(int _battlefield_index, float _time = 0.5f)
	{
		for (int i = 0; i < app.model.aiModel.roomWidth; i++)
		{
			if (i == position.x || enemyWidth == 3)
			{
				BattlefieldPosition cell = Cell(i, position.y);
				if (cell.owner_ground == gameObject)
				{
					cell.owner_ground = null;
				}
				if (cell.owner_air == gameObject)
				{
					cell.owner_air = null;
				}
			}
		}
		BattlefieldPosition to = app.model.aiModel.battlefieldPositions[_battlefield_index];
		position.x = to.x;
		position.y = to.y;
		ChangeOwnership(to.x, to.y);
		AnimateMove(CellPosition(to.x, to.y, app.model.aiModel.roomWidth, app.model.aiModel.roomHeight), _time * app.model.enemyAnimationSpeed);
	}

	/// <summary>
	/// One row back, if that cell is free.
	/// </summary>
	public void Knockback()
	{
		if (position.y > 0 && Free(position.x, position.y - 1))
		{
			UpdatePosition(app.model.aiModel.battlefieldPositionIndex[position.x, position.y - 1], 0.25f);
		}
	}

	/// <summary>
	/// Adds this enemy's health to the front_row_score of every cell, weighted by distance through
	/// the battlefield response table.
	/// </summary>
	public void ScoreEnemy()
	{
		List<float> table = app.model.aiModel.BattlefieldResponseTable;
		for (int i = 0; i < app.model.aiModel.battlefieldPositions.Count; i++)
		{
			BattlefieldPosition cell = app.model.aiModel.battlefieldPositions[i];
			int distance = Mathf.Abs(cell.x - position.x) + Mathf.Abs(cell.y - position.y);
			if (distance < table.Count)
			{
				cell.front_row_score += getHealth() * table[distance];
			}
		}
	}

	/// <summary>
	/// Puts a fog, green fog or blood shield on the enemy's cell for that many rounds.
	/// </summary>
	public void AddStatus(EnemyStatusView.EnemyStatus _status, int _turns)
	{
		app.controller.RemoveBattlefieldEffect(position.x, position.y);
		bool shield = _status == EnemyStatusView.EnemyStatus.BloodShield;
		GameObject view = PoolManager.Pools["Status Effects"].Spawn(shield ? "Blood Shield" : "Fog", transform.position, Quaternion.identity).gameObject;
		int index = app.model.aiModel.battlefieldPositionIndex[position.x, position.y];
		if (shield)
		{
			view.GetComponent<BloodShieldEffectView>().Appear();
			app.model.aiModel.battlefieldEffects[index] = new BloodShieldBFEffect(view, _turns);
			return;
		}
		FogEffectView fog = view.GetComponent<FogEffectView>();
		fog.x = position.x;
		fog.y = position.y;
		fog.Appear(_status == EnemyStatusView.EnemyStatus.GreenFog);
		fog.UpdateNumber(_turns);
		app.model.aiModel.battlefieldEffects[index] = new FogBFEffect(view, _turns);
	}
	#endregion

	#region Health
	public float getHealth()
	{
		return health;
	}

	public virtual void AddHealth(float _health)
	{
		health += _health;
		healthIndicator.GetComponent<HealthIndicatorView>().SetHealth((int)health);
	}

	/// <summary>
	/// A hit. The cell's blood shield eats it, fog halves its accuracy and hits back, a hit of the
	/// enemy's immunity does nothing. A killing blow ends an enemy at once (timeToDie); a boss plays
	/// its hurt and BossTimeToDie, the room end then leads to BossDyingEvent. Status effects land
	/// on an enemy that survives, even a zero-damage hit.
	/// </summary>
	public virtual void Hurt(float damage, AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1)
	{
		if (health <= 0)
		{
			return;
		}
		attackedFrom = _column;
		bool player = _immunity != AttackImmunity.SuperAttack;
		BattlefieldEffect effect = app.model.aiModel.battlefieldEffects[app.model.aiModel.battlefieldPositionIndex[position.x, position.y]];
		if (player)
		{
			app.controller.trinketController.OnEnemyHit(_immunity);
			if (effect.effect == BattlefieldEffect.Effect.Fog)
			{
				FogEffectView fog = effect.view.GetComponent<FogEffectView>();
				if (!app.model.counteringFog.Contains(fog))
				{
					app.model.counteringFog.Add(fog);
				}
				app.model.isFogCountering = true;
				if (Random.Range(0f, 1f) >= effect.AffectAccuracy(1f))
				{
					Resisted();
					return;
				}
			}
		}
		if (damage > 0 && attackImmunity != AttackImmunity.None && _immunity == attackImmunity)
		{
			Resisted();
			damage = 0;
		}
		if (damage > 0 && effect.effect == BattlefieldEffect.Effect.Shield)
		{
			damage = effect.AffectDamage((int)damage);
			app.controller.RemoveBattlefieldEffect(position.x, position.y);
			Resisted();
		}
		// A player's hit may crit (double damage) by the trinkets' crit chance; RoidRage's crit is
		// spent by the next hit.
		if (damage > 0 && player)
		{
			if (app.model.characterSheet.bumboRoundModifiers.crit || Random.Range(0f, 1f) < app.controller.trinketController.GetCrit())
			{
				damage *= 2;
			}
			app.model.characterSheet.bumboRoundModifiers.crit = false;
		}
		if (damage > 0)
		{
			health -= damage;
			if (player)
			{
				AttackLanded();
			}
			app.view.soundsView.PlaySound(SoundsView.SoundName.EnemiesHurt);
			healthIndicator.GetComponent<HealthIndicatorView>().SetHealth((int)Mathf.Max(health, 0f));
			if (health <= 0)
			{
				health = 0;
				alive = false;
				if (player)
				{
					app.controller.trinketController.OnKill();
				}
				if (boss)
				{
					BossTimeToDie();
					AnimateHurt();
				}
				else
				{
					timeToDie();
				}
				return;
			}
			HurtGibs();
			AnimateHurt();
		}
		if (_status_effect != null)
		{
			if (_status_effect.blind)
			{
				Blind(1);
			}
			if (_status_effect.poison)
			{
				Poison(1);
			}
			if (Random.Range(0f, 1f) < _status_effect.knockback)
			{
				Knockback();
			}
		}
		if (player)
		{
			// The trinkets' attack effects land like a spell's status effect.
			if (app.controller.trinketController.WillBlind())
			{
				Blind(1);
			}
			if (app.controller.trinketController.WillPoison())
			{
				Poison(1);
			}
			if (app.controller.trinketController.WillKnockback())
			{
				Knockback();
			}
			Counter();
		}
	}

	/// <summary>
	/// The trinkets' on-attack gains of a player's hit that lands; a splash hurts the enemies next
	/// to this one by 1.
	/// </summary>
	void AttackLanded()
	{
		app.controller.trinketController.GainRandomManaFromAttack();
		app.controller.trinketController.GainHealthFromAttack();
		app.controller.trinketController.GainAPFromAttack();
		if (!app.controller.trinketController.Splash())
		{
			return;
		}
		foreach (Enemy e in app.model.enemies.ToArray())
		{
			if (e != this && e.alive && Mathf.Abs(e.position.x - position.x) + Mathf.Abs(e.position.y - position.y) == 1)
			{
				e.Hurt(1f, AttackImmunity.SuperAttack);
			}
		}
	}

	/// <summary>
	/// The end of a hurt animation: back to the pose the enemy is in.
	/// </summary>
	public void DoneHurting()
	{
		if (boogerCounter > 0)
		{
			AnimateBoogered();
		}
		else if (primed)
		{
			AnimatePrime();
		}
		else
		{
			AnimateIdle();
		}
	}

	public void Resisted()
	{
		app.view.missView.Show();
	}

	/// <summary>
	/// Death: a DeathDamage champion strikes once more, gibs fly and the enemy leaves the board
	/// (AIController.DeleteEnemy runs OnDeath, then pools it or, for a boss, hides it).
	/// </summary>
	public virtual void timeToDie()
	{
		alive = false;
		health = 0;
		if (championType == ChampionType.DeathDamage)
		{
			Strike();
		}
		DeathGibs();
		DOTween.Kill(tweenID);
		app.controller.aiController.DeleteEnemy(gameObject);
	}

	/// <summary>
	/// Hook run when a boss's health reaches 0: it stops acting.
	/// </summary>
	public virtual void BossTimeToDie()
	{
		reactions.Clear();
	}

	/// <summary>
	/// Clears what the pooled object would otherwise carry into its next life.
	/// </summary>
	public virtual void OnDeath()
	{
		Unprime(false);
		championType = ChampionType.None;
	}

	/// <summary>
	/// Takes the enemy off the board without a death (rerolls, room changes).
	/// </summary>
	public void RemoveEnemy()
	{
		DOTween.Kill(tweenID);
		Unprime(false);
		championType = ChampionType.None;
		app.controller.aiController.DeleteEnemy(gameObject, true, true);
	}

	public virtual void Despawn()
	{
		RemoveEnemy();
	}

	public void BossDespawn()
	{
		DOTween.Kill(tweenID);
		Unprime(false);
		app.model.enemies.Remove(this);
		gameObject.SetActive(false);
	}

	public virtual void HurtGibs()
	{
		app.view.gibsView.Gibs(transform.position + new Vector3(0f, 0.5f, gibsZOffset), gibsHurtSize, gibsHurtTypes);
	}

	public virtual void DeathGibs()
	{
		app.view.gibsView.Gibs(transform.position + gibsPosition + new Vector3(0f, 0.5f, gibsZOffset), gibsDeadSize, gibsDeadTypes);
	}

	public void SpawnDust()
	{
		BlockDustView dust = PoolManager.Pools["Blocks"].Spawn("Block Dust").GetComponent<BlockDustView>();
		dust.transform.position = transform.position;
		dust.Play();
	}
	#endregion

	#region Status
	public virtual void Booger(int _amount)
	{
		if (!alive)
		{
			return;
		}
		boogerCounter += _amount;
		AnimateBoogered();
		// Trinkets can make boogers hurt.
		float damage = app.controller.trinketController.BoogerDamage();
		if (damage > 0)
		{
			Hurt(damage, AttackImmunity.ReducePuzzleDamage);
		}
	}

	/// <summary>
	/// One booger less; once clean the enemy goes back to its prime or idle pose if animated.
	/// </summary>
	public void Unbooger(bool _animate)
	{
		if (boogerCounter > 0)
		{
			boogerCounter--;
		}
		if (boogerCounter == 0 && _animate)
		{
			if (primed)
			{
				AnimatePrime();
			}
			else
			{
				AnimateIdle();
			}
		}
	}

	/// <summary>
	/// A blind enemy's attacks are easier to dodge; one blind wears off per enemy turn.
	/// </summary>
	public virtual void Blind(int _amount, bool _animate = true)
	{
		blind += _amount;
	}

	public virtual void Unblind(bool _animate = true)
	{
		if (blind > 0)
		{
			blind--;
		}
	}

	/// <summary>
	/// Poison hurts 1 at the end of each enemy turn (EndEnemiesTurnEvent) and wears off with an even
	/// chance each turn.
	/// </summary>
	public virtual void Poison(int _amount)
	{
		poison += _amount;
	}

	public virtual void Unpoison(bool _animate = true)
	{
		if (poison > 0 && Random.Range(0f, 1f) < 0.5f)
		{
			poison--;
		}
	}

	/// <summary>
	/// Berserk for the rest of this enemy turn: its hits deal double damage.
	/// </summary>
	public void GoBrieflyBerserk()
	{
		brieflyBerserk = 1;
		berserkView.TurnOn();
	}

	public void ReduceBerserk()
	{
		if (brieflyBerserk > 0 && --brieflyBerserk == 0 && !berserk)
		{
			berserkView.TurnOff();
		}
	}

	/// <summary>
	/// Ends the turn's plan and the causes it left behind.
	/// </summary>
	public void RemoveAugs()
	{
		conditions = EnemyReaction.ReactionCause.Nothing;
		nextReaction = null;
	}

	public void AddCurse(int _amount)
	{
		app.controller.AddCurse(_amount);
	}

	public void ReduceActionPoints()
	{
		app.controller.ReduceActionPoints();
	}

	/// <summary>
	/// Takes one mana of a random colour the player has.
	/// </summary>
	public void ManaDrain()
	{
		List<int> colours = new List<int>();
		for (int i = 0; i < 6; i++)
		{
			if (app.model.mana[i] > 0)
			{
				colours.Add(i);
			}
		}
		if (colours.Count == 0)
		{
			return;
		}
		short[] drain = new short[6];
		drain[colours[Random.Range(0, colours.Count)]] = -1;
		app.controller.UpdateMana(drain, true);
		app.controller.ShowManaDrain();
	}

	public void ShowTint(bool _show)
	{
		foreach (Renderer r in enemySprites.GetComponentsInChildren<Renderer>(true))
		{
			r.material.color = _show ? app.model.enemyHighlightColor : Color.white;
		}
	}
	#endregion

	#region Attack
	/// <summary>
	/// Where the hit lands: the column's poop shield if it is up, else the player, who may dodge
	/// (blind enemies miss more). A berserk hit deals a whole heart.
	/// </summary>
	void Strike()
	{
		ShitController shield = app.view.shitView.availableShit[attackColumnOverride ? attackColumn : battlefield_position.x];
		if (shield.shielding)
		{
			shield.shieldDamage(1);
			return;
		}
		float dodge = app.model.characterSheet.bumboRoundModifiers.nextAttackDodgeChance + app.controller.DodgeChance() + (blind > 0 ? 0.5f : 0f)
			+ (app.model.characterSheet.bumboRoundModifiers.dodgeRounds > 0 ? 0.2f : 0f);
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++)
		{
			dodge += app.controller.GetTrinket(i).AddToDodge();
		}
		if (Random.Range(0f, 1f) < dodge)
		{
			app.Notify("miss.attack", app.controller.eventsController);
			return;
		}
		app.view.bumboHurt.Hurt();
		app.controller.TakeDamage(berserk || brieflyBerserk > 0 ? -1f : -0.5f, this);
		// TheVirus (for the room): an enemy that hits the player is poisoned.
		if (app.model.characterSheet.bumboRoomModifiers.poisonOnHit)
		{
			Poison(1);
		}
		app.controller.trinketController.OnHurt();
		app.controller.UpdateStats();
		if (drainCoinOnAttack > 0)
		{
			app.controller.ModifyCoins(-drainCoinOnAttack);
		}
	}

	/// <summary>
	/// The hit itself; subclass attack animations call it when they reach the player.
	/// </summary>
	public virtual void AnimateAttack()
	{
		Strike();
	}

	/// <summary>
	/// A bullet from bulletOrigin to the player, or to the shield up in this column. It flies
	/// AttackAnimTime(0.25) per row.
	/// </summary>
	public void MakeBullet()
	{
		GameObject bullet = PoolManager.Pools["Bullets"].Spawn("Bullets Red", bulletOrigin.position, Quaternion.identity).gameObject;
		int rows = app.model.mapModel.mapSize.y - 1 - battlefield_position.y;
		float time = AttackAnimTime(0.25f) * rows;
		float target_y = app.view.bumboHurt.transform.position.y + 0.4f;
		ShitController shield = app.view.shitView.availableShit[battlefield_position.x];
		DOTween.Sequence()
			.Append(bullet.transform.DOMoveZ((shield.shielding ? shield.transform.position.z : app.view.bumboHurt.transform.position.z) + 0.1f, time).SetEase(Ease.Linear))
			.Insert(0f, bullet.transform.DOMoveY((target_y + bulletOrigin.position.y) / 2f + 0.5f * rows, time / 2f).SetEase(Ease.OutQuad))
			.Insert(time / 2f, bullet.transform.DOMoveY(target_y, time / 2f).SetEase(Ease.InQuad))
			.AppendCallback(() => PoolManager.Pools["Bullets"].Despawn(bullet.transform));
	}

	public float AttackAnimTime(float _time)
	{
		return _time * app.model.enemyAttackSpeed;
	}

	public float HurtAnimTime(float _time)
	{
		return _time * app.model.enemyAnimationSpeed;
	}

	/// <summary>
	/// Rolls this enemy's speed factor for the AnimTime calls that follow.
	/// </summary>
	public void AnimTimeSeed()
	{
		animTimeSeed = Random.Range(0.75f, 1.25f);
	}

	public float AnimTime(float _time, bool _unscaled = false)
	{
		return _time * animTimeSeed * (_unscaled ? 1f : app.model.enemyAnimationSpeed);
	}
	#endregion

	#region Animations
	public virtual void AnimateIdle()
	{
		AnimTween.Kill(true);
		float speed = Random.Range(0.75f, 1.25f);
		AnimTween = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f))
			.Append(DOTween.Sequence()
				.Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1f), 0.5f * speed).SetEase(Ease.InOutQuad))
				.Append(enemySprites.transform.DOScale(Vector3.one, 0.5f * speed).SetEase(Ease.InOutQuad))
				.SetLoops(int.MaxValue))
			.SetId(tweenID);
	}

	public virtual void AnimateHurt()
	{
		AnimTween.Kill(true);
		enemySprites.transform.localScale = Vector3.one;
		AnimTween = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), HurtAnimTime(0.1f)).SetEase(Ease.OutQuad))
			.Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), HurtAnimTime(0.1f)))
			.Append(enemySprites.transform.DOScale(Vector3.one, HurtAnimTime(0.3f)))
			.SetId(tweenID)
			.OnComplete(DoneHurting);
	}

	public virtual void AnimatePrime()
	{
		AnimTween.Kill(true);
		AnimTween = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f))
			.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f))
			.Append(DOTween.Sequence()
				.Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f))
				.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f))
				.SetLoops(int.MaxValue))
			.SetId(tweenID);
	}

	public virtual void AnimateBoogered()
	{
		AnimTween.Kill(true);
		AnimTween = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
			.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
			.Append(DOTween.Sequence()
				.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
				.Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
				.SetLoops(int.MaxValue))
			.SetId(tweenID);
	}

	/// <summary>
	/// Lunge to the player (or the shield up in this column), hit, come back; then the attack event
	/// ends.
	/// </summary>
	public virtual void AnimateMelee()
	{
		AnimTween.Kill(true);
		ShitController shield = app.view.shitView.availableShit[battlefield_position.x];
		float start_z = enemySprites.transform.position.z;
		AnimTween = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), AttackAnimTime(0.3f)))
			.Append(enemySprites.transform.DOMoveZ((shield.shielding ? shield.transform.position.z : app.view.bumboHurt.transform.position.z) + 0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
			.Join(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.2f)))
			.AppendCallback(Strike)
			.Append(enemySprites.transform.DOMoveZ(start_z, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
			.AppendCallback(() => app.controller.eventsController.EndEvent())
			.AppendCallback(() => AnimateIdle());
	}

	/// <summary>
	/// Shoots a bullet and hits when it lands; then the attack event ends.
	/// </summary>
	public virtual void AnimateShoot()
	{
		AnimTween.Kill(true);
		AnimTween = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.25f)))
			.Append(enemySprites.transform.DOScale(new Vector3(0.83f, 1.2f, 1f), AttackAnimTime(0.15f)))
			.AppendCallback(MakeBullet)
			.AppendInterval(AttackAnimTime(0.25f) * (app.model.mapModel.mapSize.y - 1 - battlefield_position.y))
			.AppendCallback(Strike)
			.Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f)))
			.AppendCallback(() => app.controller.eventsController.EndEvent())
			.AppendCallback(() => AnimateIdle());
	}

	public virtual void AnimateMove(Vector3 _position, float _time)
	{
		if (_time <= 0f)
		{
			transform.position = _position;
			return;
		}
		transform.DOMove(_position, _time).SetEase(Ease.InOutQuad);
	}
	#endregion
}
