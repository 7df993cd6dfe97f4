/*
 * Drives a battlefield enemy through two reactions: one casts Fog on itself and the other spawns a
 * Dip into the cell below. Each action, idle, hurt and boogered state has its own
 * squash-and-stretch DOTween sequence. Every animation method kills the shared AnimTween,
 * completing it first, and then builds a new sequence tagged with tweenID, so only one stored body
 * animation runs at a time. Action sequences switch sprites through TurnOnSprite at fixed points,
 * apply their effect after the stretch, and end in AnimateIdle's looping breathing.
 */
using UnityEngine;
using DG.Tweening;

public class ArsemouthEnemy : Enemy {
	public enum Sprite {
		idle,
		attack,
		hurt,
		prime,
		summon1,
		summon2,
		boogered
	}
	public Enemy.EnemySprite idle;
	public Enemy.EnemySprite attack;
	public Enemy.EnemySprite hurt;
	public Enemy.EnemySprite prime;
	public Enemy.EnemySprite summon1;
	public Enemy.EnemySprite summon2;
	public Enemy.EnemySprite booger;
	/// <summary>
	/// This is the sprite the crown is parented to and whose local scale carries over to the next
	/// switch.
	/// </summary>
	private Enemy.EnemySprite currentSprite;

	public override void Init() {
		// Set before anything else so that TurnOnSprite, which reads this sprite's transform,
		// finds a value.
		this.currentSprite = this.idle;
		base.Init();
		this.turns = 1;
		// The first reaction pairs HasStatusFog with spawning Dips. The second passes Nothing as
		// its cause and HasStatusFog as its third argument, and casts Fog.
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.HasStatusFog, new EnemyReaction.Effect(this.AnimateSpawnDips), EnemyReaction.ReactionCause.Nothing));
		this.reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.Nothing, new EnemyReaction.Effect(this.CastFog), EnemyReaction.ReactionCause.HasStatusFog));
	}

	public bool AnimateSpawnDips() {
		// Incremented here and again inside SpawnDips when the sequence reaches that callback.
		this.turnsMade++;
		float multiplier = this.AttackAnimTime(1.0f);
		this.AnimTween.Kill (true);
		// With m = AttackAnimTime(1), the body squashes to 1.25x0.8 over 0.4m, stretches to
		// 0.8x1.25 over 0.3m, spawns, and settles over 0.3m before idling; measured from the start
		// of the inner sequence, summon1 appears at 0.2m and summon2 at 0.55m.
		this.AnimTween = DOTween.Sequence ()
			.Append(DOTween.Sequence ()
				.AppendCallback ( () => {
					TurnOnSprite(Sprite.idle, true);
				})
				.Append (this.enemySprites.transform.DOScale (Vector3.one, this.AttackAnimTime(0.15f))))
			.Append (DOTween.Sequence ()
				.Append (this.enemySprites.transform.DOScale (new Vector3 (1.25f, 0.8f, 1f), 0.4f * multiplier).SetEase (Ease.InOutQuad))
				.Join (this.enemySprites.transform.DOScale (new Vector3 (1.25f, 0.8f, 1f), 0.4f * multiplier).SetEase (Ease.InOutQuad))
				.Append (this.enemySprites.transform.DOScale (new Vector3 (0.8f, 1.25f, 1f), 0.3f * multiplier).SetEase (Ease.InOutQuad))
				.Join (this.enemySprites.transform.DOScale (new Vector3 (0.8f, 1.25f, 1f), 0.3f * multiplier).SetEase (Ease.InOutQuad))
				.AppendCallback ( () => {
					this.SpawnDips ();
				})
				.Append (this.enemySprites.transform.DOScale (Vector3.one, 0.3f * multiplier).SetEase (Ease.InQuad))
				.AppendCallback (() => {
					this.AnimateIdle();
				})
				.InsertCallback (0.2f * multiplier, () => {
					TurnOnSprite(Sprite.summon1, true);
				})
				.InsertCallback (0.55f * multiplier, () => {
					TurnOnSprite(Sprite.summon2, true);
				}))
			.SetId(this.tweenID);
		return true;
	}

	public bool SpawnDips() {
		this.turnsMade++;
		// The y != 2 test keeps the y + 1 lookup from going past row 2. A Dip is spawned only if
		// that cell has no ground occupant; otherwise nothing spawns, but the turn is still
		// counted.
		if (this.position.y != 2 && this.app.model.aiModel.battlefieldPositions[this.app.model.aiModel.battlefieldPositionIndex[this.position.x, this.position.y + 1]].owner_ground == null) {
			this.Spawn ("Dip", this.position.x, this.position.y + 1, false);
		}
		return true;
	}

	public bool CastFog() {
		float multiplier = this.AttackAnimTime(1.0f);
		this.turnsMade++;
		this.AnimTween.Kill (true);
		// With m = 1, Fog is added for 2 at 0.15 + 0.7 = 0.85s. The attack sprite shows from 0.55m
		// into the inner sequence until idle returns at 1.0m, and a 0.5m pause comes before
		// AnimateIdle.
		this.AnimTween = DOTween.Sequence ()
			.Append(DOTween.Sequence ()
				.AppendCallback ( () => {
					TurnOnSprite(Sprite.idle, true);
				})
				.Append (this.enemySprites.transform.DOScale (Vector3.one, 0.15f * multiplier)))
			.Append (DOTween.Sequence ()
				.Append (this.enemySprites.transform.DOScale (new Vector3 (1.25f, 0.8f, 1f), 0.4f * multiplier).SetEase (Ease.InOutQuad))
				.Join (this.enemySprites.transform.DOScale (new Vector3 (1.25f, 0.8f, 1f), 0.4f * multiplier).SetEase (Ease.InOutQuad))
				.Append (this.enemySprites.transform.DOScale (new Vector3 (0.8f, 1.25f, 1f), 0.3f * multiplier).SetEase (Ease.InOutQuad))
				.Join (this.enemySprites.transform.DOScale (new Vector3 (0.8f, 1.25f, 1f), 0.3f * multiplier).SetEase (Ease.InOutQuad))
				.AppendCallback ( () => {
					this.AddStatus(EnemyStatusView.EnemyStatus.Fog, 2);
				})
				.Append (this.enemySprites.transform.DOScale (Vector3.one, 0.3f * multiplier).SetEase (Ease.InQuad))
				.AppendCallback (() => {
					TurnOnSprite(Sprite.idle, true);
				})
				.AppendInterval (0.5f * multiplier)
				.InsertCallback (0.2f * multiplier, () => {
					TurnOnSprite(Sprite.summon1, true);
				})
				.InsertCallback (0.55f * multiplier, () => {
					TurnOnSprite(Sprite.attack, true);
				})
				.AppendCallback (() => {
					this.AnimateIdle();
				}))
		.SetId(this.tweenID);
		return true;
	}

	public override void AnimateIdle() {
		// Drawn fresh on each call, so the 0.5 * multiplier breathing cycle lasts between 1.875
		// and 2.625 seconds, and the int.MaxValue loops keep it running until the next Kill.
		float multiplier = UnityEngine.Random.Range (3.75f, 5.25f);
		this.AnimTween.Kill (true);
		this.AnimTween = DOTween.Sequence ()
			.Append(DOTween.Sequence ()
				.AppendCallback ( () => {
					TurnOnSprite(Sprite.idle, true);
				})
				.Append (this.enemySprites.transform.DOScale (new Vector3 (1.25f, 0.8f, 1f), 0.15f)))
			.Append (
				DOTween.Sequence ()
					.Append (this.enemySprites.transform.DOScale (new Vector3 (0.8f, 1.25f, 1f), 0.3f * multiplier).SetEase (Ease.InOutQuad))
					.Append (this.enemySprites.transform.DOScale (new Vector3 (1.25f, 0.8f, 1f), 0.2f * multiplier).SetEase (Ease.InOutQuad))
					.SetLoops(int.MaxValue))
			.SetId(this.tweenID);
	}

	public override void AnimateBoogered() {
		this.AnimTween.Kill (true);
		// The booger sprite is shown at once, followed by a 0.5x2 pop and an endless 0.8s wobble.
		this.TurnOnSprite (Sprite.boogered, true);
		this.AnimTween = DOTween.Sequence ()
			.Append(DOTween.Sequence ()
				.Append (this.enemySprites.transform.DOScale (new Vector3 (0.5f, 2f, 1f), 0.1f))
				.Append (this.enemySprites.transform.DOScale (Vector3.one, 0.3f)))
			.Append(DOTween.Sequence ()
				.Append (this.enemySprites.transform.DOScale (new Vector3 (1.111f, 0.9f, 1f), 0.5f))
				.Append (this.enemySprites.transform.DOScale (Vector3.one, 0.3f))
				.SetLoops(int.MaxValue))
			.SetId(this.tweenID);
	}

	public override void AnimateHurt() {
		// Range(0, 0) is always 0, so this returns the Y rotation to zero over 0.15s; the tween is
		// not stored in AnimTween, so Kill does not stop it.
		RotateRandomY(0f, 0f, 0.15f);
		this.AnimTween.Kill (true);
		// Reset after the kill so the hurt squash always starts from unit scale.
		this.enemySprites.transform.localScale = Vector3.one;
		// 0.5714 * 1.75 is about 1, so the squash keeps the area, and the additive -32 and +32 X
		// tilts cancel before DoneHurting runs.
		this.AnimTween = DOTween.Sequence ()
			.AppendCallback ( () => {
				TurnOnSprite(Sprite.hurt, true);
			})
			.Append (this.enemySprites.transform.DOScale (new Vector3 (0.5714f, 1.75f, 1f), this.AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
			.Join (this.enemySprites.transform.DOLocalRotate (new Vector3 (-32f, 0f, 0f), this.AttackAnimTime(0.1f), RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
			.Append (this.enemySprites.transform.DOScale (new Vector3 (1.75f, 0.5714f, 1f), this.AttackAnimTime(0.1f)))
			.Join (this.enemySprites.transform.DOLocalRotate (new Vector3 (32f, 0f, 0f), this.AttackAnimTime(0.1f), RotateMode.LocalAxisAdd))
			.Append (this.enemySprites.transform.DOScale (Vector3.one, this.AttackAnimTime(0.3f)))
			.SetId(this.tweenID)
			.OnComplete (() => {
				DoneHurting();
			});
	}

	public void RotateRandomY(float _min, float _max, float _duration) {
		this.enemySprites.transform.DOLocalRotate (new Vector3 (0f, UnityEngine.Random.Range (_min, _max), 0f), _duration, RotateMode.Fast);
	}

	public void TurnOnSprite(Sprite _sprite, bool _inherent_scale) {
		// While boogerCounter > 0, every other sprite stays hidden and only the booger shows,
		// whatever is requested.
		this.idle.spriteObject.SetActive (_sprite == Sprite.idle && this.boogerCounter == 0);
		this.summon1.spriteObject.SetActive (_sprite == Sprite.summon1 && this.boogerCounter == 0);
		this.summon2.spriteObject.SetActive (_sprite == Sprite.summon2 && this.boogerCounter == 0);
		this.attack.spriteObject.SetActive (_sprite == Sprite.attack && this.boogerCounter == 0);
		this.hurt.spriteObject.SetActive (_sprite == Sprite.hurt && this.boogerCounter == 0);
		this.prime.spriteObject.SetActive (_sprite == Sprite.prime && this.boogerCounter == 0);
		this.booger.spriteObject.SetActive (_sprite == Sprite.boogered || this.boogerCounter > 0);
		Vector3 previousScale = Vector3.one;
		// The outgoing sprite's scale is copied onto the incoming one at the end, so switching
		// sprites does not snap the scale.
		previousScale = this.currentSprite.spriteObject.transform.localScale;
		// summon1, summon2 and attack have no case, so showing them leaves currentSprite, and the
		// crown, on the previous sprite.
		switch (_sprite) {
		case Sprite.idle:
			this.currentSprite = this.idle;
			break;
		case Sprite.hurt:
			this.currentSprite = this.hurt;
			break;
		case Sprite.prime:
			this.currentSprite = this.prime;
			break;
		case Sprite.boogered:
			this.currentSprite = this.booger;
			break;
		}
		// The crown follows the current sprite even when boogering hides it, taking that sprite's
		// offset and rotation at unit scale.
		this.crown.transform.SetParent (this.currentSprite.spriteObject.transform);
		this.crown.transform.localPosition = this.currentSprite.crownLocalPosition;
		this.crown.transform.localRotation = Quaternion.Euler (this.currentSprite.crownLocalRotation);
		this.crown.transform.localScale = Vector3.one;
		this.currentSprite.spriteObject.transform.localScale = previousScale;
	}
}
