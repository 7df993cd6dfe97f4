/*
 * A cultist enemy that alternates between two kinds of turn. One is a spell that sends another
 * living, not-already-berserk enemy briefly berserk. The other is an attack firing two red bullets
 * down its column. The timeToAttack flag drives the alternation: CastSpell sets it, AnimateAttack
 * clears it, and CanAttack and CanSpell read it. Bullets come from the Bullets pool and are
 * despawned when their flight tween finishes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using Random=UnityEngine.Random;

public class RedCultistEnemy : FloatingCultistEnemy
{
	private bool timeToAttack = false;
	public override void Init()
	{
		base.Init();		
		enemyName = EnemyName.RedCultist;
		turns = 1;
		// Base-class reactions are dropped so only these three apply.
		reactions.Clear();
		reactions.Add(
			new EnemyReaction	(EnemyReaction.ReactionCause.CanAttack|EnemyReaction.ReactionCause.Primed,
							new EnemyReaction.Effect(Attack),
							EnemyReaction.ReactionCause.Attacking			));
		reactions.Add(
			new EnemyReaction	(EnemyReaction.ReactionCause.CanAttack,
							new EnemyReaction.Effect(Prime),
							EnemyReaction.ReactionCause.Primed			));
		reactions.Add(
			new EnemyReaction	(EnemyReaction.ReactionCause.CanSpell,
							new EnemyReaction.Effect(CastSpell),
							EnemyReaction.ReactionCause.Spelled			));
		
	}
	public override bool CanAttack()
	{
		return timeToAttack;
	}
	public override bool CanSpell(){
		return !timeToAttack;
	}
	public override void AnimatePrime()
	{
		// Kill(true) completes the previous animation before this one replaces it.
		AnimTween.Kill(true);
		var anim1 = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(Vector3.one,0.15f))
			.AppendCallback(()=>{TurnOnSprite(Sprite.attack1);});
		
		// The squash-and-stretch pulse repeats until a later Kill stops it.
		var anim2 = DOTween.Sequence()
				.Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f),1.25f).SetEase(Ease.InOutQuad))
				.Append(enemySprites.transform.DOScale(Vector3.one,1.133f).SetEase(Ease.InOutQuad))
				.SetLoops(int.MaxValue);
		
		// Chaining plays the attack1 sprite swap once before the looping pulse starts.
		var anim = DOTween.Sequence()
			.Append(anim1).Append(anim2)
			.SetId(tweenID);
		
		AnimTween = anim;
	}
	public override void AnimateAttack()
	{
		AnimTween.Kill (true);
		// Clearing the flag makes the next turn a spell turn.
		timeToAttack = false;
		var anim = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f),AttackAnimTime(0.15f)))
			.AppendCallback(()=>{TurnOnSprite(Sprite.attack2);})
			.Append(enemySprites.transform.DOScale(new Vector3(0.83f, 1.2f, 1f),AttackAnimTime(0.15f)))
			.AppendCallback(()=>{MakeBullet(1);});
		// dur is the length of the two squash steps, ending when the first bullet fires.
		float dur = anim.Duration(true);
		// The wait is 0.25 per row between this enemy and the last row, the same per-row rate as
		// the bullet flight in MakeBullet. For example, mapSize.y 3 and position.y 0 gives two
		// rows.
		anim.AppendInterval(AttackAnimTime(0.25f)*(app.model.mapModel.mapSize.y-1-battlefield_position.y))
			.AppendCallback(()=>{base.AnimateAttack();});
		// The second bullet fires 0.25 after the first. Its base.AnimateAttack call sits one
		// flight time later, so that call runs once per bullet.
		anim.InsertCallback(dur+AttackAnimTime(0.25f), ()=>{MakeBullet(2);})
			.InsertCallback(dur+AttackAnimTime(0.25f)+AttackAnimTime(0.25f)*(app.model.mapModel.mapSize.y-1-battlefield_position.y),()=>{base.AnimateAttack();});
		// After a further pause the event ends and the enemy returns to idle.
		anim.AppendInterval(AttackAnimTime(0.75f))
			.AppendCallback(()=>{app.controller.eventsController.EndEvent();})
			.AppendCallback(()=>{AnimateIdle();});
		
		
		AnimTween = anim;
	}

	public bool CastSpell()
	{
		// Counting the turn and arming timeToAttack makes the next turn take the attack path.
		turnsMade++;
		timeToAttack = true;
		AnimTween.Kill (true);
		TurnOnSprite(Sprite.spell1);
		
		AnimTween = DOTween.Sequence()
			.Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f),AttackAnimTime(0.15f)))
			.AppendCallback(()=>{TurnOnSprite(Sprite.spell2);})
			.Append(enemySprites.transform.DOScale(new Vector3(0.83f, 1.2f, 1f),AttackAnimTime(0.15f)))
			.AppendCallback(()=>{MakeBerserk();})
			.AppendInterval(AttackAnimTime(0.25f))
			.AppendCallback(()=>{AnimateIdle();});
			
		return true;
	}
	
	public void MakeBerserk()
	{
		// Candidates are enemies at a position other than this one that are alive and have
		// brieflyBerserk at zero or below.
		List<Enemy> enemies = new List<Enemy>();
		for (int i=0; i<app.model.enemies.Count; i++)
		{
			if (app.model.enemies[i].position.x!=position.x || app.model.enemies[i].position.y!=position.y)
			{
				if (app.model.enemies[i].alive && app.model.enemies[i].brieflyBerserk<=0)
					enemies.Add (app.model.enemies[i]);
			}
		}
		// One candidate is picked at random; with none, nothing happens.
		if (enemies.Count>0) enemies[Random.Range(0, enemies.Count)].GoBrieflyBerserk();
	}

	public void MakeBullet(int _bullet_num)
	{
		GameObject shooting_bullet =  PoolManager.Pools["Bullets"].Spawn ("Bullets Red",  bulletOrigin.position, Quaternion.identity).gameObject;
		// z counts rows to the last row. The flight lasts 0.25 per row, and the arc peak sits 0.5
		// per row above the midpoint of the start height and the target height.
		int z = (app.model.mapModel.mapSize.y-1-battlefield_position.y);
		float time = AttackAnimTime (z*0.25f);
		float jump_height = ((((app.view.bumboHurt.transform.position.y+0.4f)+bulletOrigin.position.y)/2)+0.5f*z);

		var anim = DOTween.Sequence();
			// The first bullet reaches the player unless the availableShit in this column is
			// shielding. The second reaches the player only if that entry's health is 1 or less.
			// Otherwise the bullet stops at that entry.
			if (_bullet_num==1 && !app.view.shitView.availableShit[battlefield_position.x].shielding || 
				_bullet_num == 2 && app.view.shitView.availableShit[battlefield_position.x].GetHealth()<=1)
			anim.Append(shooting_bullet.transform.DOMoveZ(app.view.bumboHurt.transform.position.z+0.1f,time).SetEase(Ease.Linear));
			else
			anim.Append(shooting_bullet.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z+0.1f,time).SetEase(Ease.Linear));

			// Height rises for the first half and falls to 0.4 above bumboHurt in the second,
			// while depth moves linearly; the bullet is despawned afterward.
			anim.Insert(0,shooting_bullet.transform.DOMoveY(jump_height,time/2).SetEase(Ease.OutQuad))
				.Insert (time/2,shooting_bullet.transform.DOMoveY((app.view.bumboHurt.transform.position.y+0.4f),time/2).SetEase(Ease.InQuad))
				.AppendCallback(()=>{PoolManager.Pools["Bullets"].Despawn(shooting_bullet.transform);});
	}
}
