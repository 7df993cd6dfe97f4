/*
 * Drives one enemy type on a grid battlefield: it primes, then shoots, and on death it spawns a
 * "Dip" in its own column. Each Animate method first completes the running tween with
 * DOTween.Kill(AnimTween, true), then builds a new DOTween sequence tagged with tweenID and stores
 * it back in AnimTween. Sprite swaps go through TurnOnSprite, which keeps currentSprite in step
 * with what is shown. The shoot sequence fires the bullet, ends the current event through the
 * events controller and then goes back to the idle loop.
 */
using System;
using UnityEngine;
using DG.Tweening;


public class ButtheadEnemy : Enemy
{

	public enum Sprite {idle1, idle2, hurt, attack, prime, boogered};

	public EnemySprite idle1;
	public EnemySprite idle2;
	public EnemySprite hurt;
	public EnemySprite attack;
	public EnemySprite prime;
	public EnemySprite booger;
	/// <summary>
	/// The last sprite chosen through TurnOnSprite; AnimateHurt and AnimateBoogered reset its
	/// localScale to one before they start.
	/// </summary>
	private EnemySprite currentSprite;

	public override void Init()
	{
		currentSprite = idle1;
		base.Init();
		// Set after base.Init(), so it overrides any turn count the base class assigns.
		turns = 1;
		// Paired with the next reaction: Prime produces the Primed cause, and this reaction's
		// cause includes Primed, so an attack follows a prime.
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
	}

	public override void OnDeath()
	{
		base.OnDeath();
		// Scans this column from row 2 down to the enemy's own row and spawns in the first one
		// with no ground owner. For example, with position.y 0 it checks rows 2, 1 and 0. If
		// position.y is above 2, the loop never runs and nothing spawns.
		for(int i = 2; i >= position.y; i--)
		{
			if(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, i]].owner_ground == null)
			{
				// The last argument is true only when the free cell found is row 2.
				Spawn("Dip", position.x, i, i == 2);
				break;
			}
		}
	}

	public override void AnimateIdle()
	{
		// The four idle steps use 0.3, 0.2, 0.2 and 0.3 of this value, which add up to 1, so one
		// loop lasts 1.25 to 1.75 seconds.
		float duration = UnityEngine.Random.Range(1.25f, 1.75f);
		DOTween.Kill(AnimTween, true);

		Sequence intro = DOTween.Sequence();
		intro.Append(enemySprites.transform.DOScale(Vector3.one, 0.15f));

		Sequence idle = DOTween.Sequence();
		// Each scale target roughly keeps x*y near 1 (0.8*1.25, 1.125*0.889), so the body squashes
		// and stretches without changing its apparent area.
		idle.AppendCallback(() => TurnOnSprite(ButtheadEnemy.Sprite.idle1, true)).
				Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f*duration).SetEase(Ease.InQuad)).
				Append(enemySprites.transform.DOScale(new Vector3(1.125f, 0.889f, 1f), 0.2f*duration).SetEase(Ease.InQuad)).
				AppendCallback(() => TurnOnSprite(ButtheadEnemy.Sprite.idle2, true)).
				Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f*duration)).
			Append(enemySprites.transform.DOScale(Vector3.one, 0.3f*duration).SetEase(Ease.InQuad)).
			SetLoops(int.MaxValue);

		Sequence result = DOTween.Sequence();
		result.Append(intro).Append(idle).SetId(tweenID);
		AnimTween = result;
	}

	public override void AnimateBoogered()
	{
		DOTween.Kill(AnimTween, true);
		currentSprite.spriteObject.transform.localScale = Vector3.one;
		TurnOnSprite(ButtheadEnemy.Sprite.boogered, true);

		Sequence intro = DOTween.Sequence();
		intro.Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f)).
			Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));

		Sequence idle = DOTween.Sequence();
		idle.Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f)).
			Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).
			SetLoops(int.MaxValue);

		Sequence result = DOTween.Sequence();
		result.Append(intro).Append(idle).SetId(tweenID);	
		AnimTween = result;
	}

	public override void AnimateHurt()
	{
		DOTween.Kill(AnimTween, true);
		currentSprite.spriteObject.transform.localScale = Vector3.one;

		Sequence result = DOTween.Sequence().
			AppendCallback(() => TurnOnSprite(ButtheadEnemy.Sprite.hurt, true)).
			Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1.75f, 1f), 0.1f).SetEase(Ease.OutQuad)).
				Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad)).
			Append(enemySprites.transform.DOScale(new Vector3(1.75f, 0.5714f, 1f), 0.1f)).
				Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0f, 0f), 0.1f, RotateMode.LocalAxisAdd)).
			Append(enemySprites.transform.DOScale(Vector3.one, 0.3f)).SetId(tweenID).
			OnComplete(() => DoneHurting());
		
		AnimTween = result;
	}

	public override void AnimatePrime()
	{
		DOTween.Kill(AnimTween, true);
		Sequence intro = DOTween.Sequence();
		intro.Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f)).
			Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.833f, 1f), 0.15f)).
			AppendCallback(() => TurnOnSprite(ButtheadEnemy.Sprite.prime, true));

		Sequence idle = DOTween.Sequence();
		idle.Append(enemySprites.transform.DOScale(new Vector3(1.3f, 0.77f, 1f), 0.15f)).
			Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.833f, 1f), 0.2f)).
			SetLoops(int.MaxValue).SetId(tweenID);

		Sequence result = DOTween.Sequence();
		result.Append(intro).Append(idle).SetId(tweenID);
		AnimTween = result;
	}

	public override void AnimateAttack()
	{
		AnimateShoot();
	}

	public override void AnimateShoot()
	{
		DOTween.Kill(AnimTween, true);

		Sequence result = DOTween.Sequence().
			Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f))).
				Join(enemySprites.transform.DOLocalMove(new Vector3(0, 0, 0), AttackAnimTime(0.15f))).
			Append(enemySprites.transform.DOScale(new Vector3(1.2f, 0.83f, 1f), AttackAnimTime(0.15f))).
			Append(enemySprites.transform.DOScale(new Vector3(0.6667f, 1.5f, 1f), AttackAnimTime(0.15f))).
			AppendCallback(() => TurnOnSprite(ButtheadEnemy.Sprite.attack, true)).
			AppendCallback(() => MakeBullet()).
			Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.25f * (float)(app.model.mapModel.mapSize.y - 1 - battlefield_position.y))));

			if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
			{
				result.AppendCallback(() => base.AnimateAttack());
            }
			else
			{
				result.AppendCallback(() => base.AnimateAttack());
			}

		result.AppendInterval(AttackAnimTime(0.5f))
		.AppendCallback(() => app.controller.eventsController.EndEvent())
		.AppendCallback(() => AnimateIdle());

		AnimTween = result;
	}

	public void TurnOnSprite(ButtheadEnemy.Sprite _sprite, bool _inherent_scale)
	{
		// While boogerCounter is above zero, every normal sprite is hidden and the next line keeps
		// the booger sprite visible, whatever is requested.
		idle1.spriteObject.SetActive(_sprite == Sprite.idle1 && boogerCounter == 0);
		idle2.spriteObject.SetActive(_sprite == ButtheadEnemy.Sprite.idle2 && boogerCounter == 0);
		hurt.spriteObject.SetActive(_sprite == ButtheadEnemy.Sprite.hurt && boogerCounter == 0);
		attack.spriteObject.SetActive(_sprite == ButtheadEnemy.Sprite.attack && boogerCounter == 0);
		prime.spriteObject.SetActive(_sprite == ButtheadEnemy.Sprite.prime && boogerCounter == 0);
		booger.spriteObject.SetActive(_sprite == ButtheadEnemy.Sprite.boogered || boogerCounter > 0);

		Vector3 inherentScale = new Vector3(1, 1, 1);
		inherentScale = currentSprite.spriteObject.transform.localScale;

		// Sprite.attack has no case, so showing the attack sprite leaves currentSprite on the
		// previous sprite.
		switch (_sprite)
		{
			case Sprite.idle1:
				currentSprite = idle1;
				break;
			case Sprite.idle2:
				currentSprite = idle2;
				break;
			case Sprite.hurt:
				currentSprite = hurt;
				break;
			case Sprite.prime:
				currentSprite = prime;
				break;
			case Sprite.boogered:
				currentSprite = booger;
				break;
		}
	}
}
