/*
 * Plays a player throw for the front combo and applies its damage; the throw type must be set
 * through SetThrowType before Execute. A small combo animates the arm and a projectile toward the
 * closest enemy in the attack column and hurts it on arrival. A medium combo hurts the closest
 * enemy of every column at once, and a larger combo hands off to a mega attack event. NextEvent
 * puts an enemy counter before the next combo when one is pending.
 */
using UnityEngine;
using DG.Tweening;

public class ThrowAttackEvent : BumboEvent {
	/// <summary>
	/// Selects the arm art and projectile; for Flick it also switches to spell damage with trinket
	/// bonuses instead of puzzle damage.
	/// </summary>
	private Block.BlockType throwType;

	public ThrowAttackEvent() { }

	public void SetThrowType(Block.BlockType _throw)
	{
		throwType = _throw;
	}

	public Block.BlockType GetThrowType()
	{
		return throwType;
	}

	public void ThrowAtEnemy(int _damage_amount)
	{
		app.view.soundsView.PlaySound(SoundsView.SoundName.ProjectileHit);
		// The target is looked up again at impact, so damage goes to whoever is closest in the
		// attack column at that moment.
		HurtEnemy(app.controller.ClosestEnemy(app.model.attackColumn), _damage_amount);
	}

	public override void Execute() {
		Sequence s = DOTween.Sequence();
		// Read before the combo is removed at the end; the callbacks capture this copy.
		int damage_amount = app.model.combos[0].Amount;

		if (app.model.combos[0].ComboLevel == Combo.Level.Small)
		{
			if (app.controller.ClosestEnemy(app.model.attackColumn)!=null)
			{
				app.view.bumboThrow.transform.localScale = Vector3.one;
				app.view.bumboThrow.transform.position = new Vector3(-0.1f, 0.66f, -5.6f);
				app.view.bumboThrow.transform.rotation = Quaternion.Euler(new Vector3(-0.1f, -55.88f, -5.6f));
				
				// Shifts the throw sideways per column: column 0 gives -1.25, column 1 gives 0 and
				// column 2 gives 1.25.
				float column_shift = (app.model.attackColumn - 1f) * 1.25f;
				
				ProjectileView projectile = app.view.bumboProjectileBone;
				
				switch (throwType)
				{
				case Block.BlockType.Bone:
					app.view.bumboThrow.ChangeArm(Block.BlockType.Bone, app.model.characterSheet.bumboType);
					projectile = app.view.bumboProjectileBone;
					break;
				case Block.BlockType.Booger:
					app.view.bumboThrow.ChangeArm(Block.BlockType.Booger, app.model.characterSheet.bumboType);
					projectile = app.view.bumboProjectileBooger;
					break;
				case Block.BlockType.Tooth:
					app.view.bumboThrow.ChangeArm(Block.BlockType.Tooth, app.model.characterSheet.bumboType);
					projectile = app.view.bumboProjectileTooth;
					break;
				case Block.BlockType.Flick:
					app.view.bumboThrow.ChangeArm(app.model.puzzleFlickType, app.model.characterSheet.bumboType);
					// A flicked throw shows the flicked block's arm and projectile; unlisted kinds
					// use the wild projectile.
					switch (app.model.puzzleFlickType)
					{
					default:
						projectile = app.view.bumboProjectileWild;
						break;
						
					case Block.BlockType.Bone:
						projectile = app.view.bumboProjectileBone;
						break;
						
					case Block.BlockType.Booger:
						projectile = app.view.bumboProjectileBooger;
						break;
						
					case Block.BlockType.Tooth:
						projectile = app.view.bumboProjectileTooth;
						break;
						
					case Block.BlockType.Pee:
						projectile = app.view.bumboProjectilePee;
						break;
						
					case Block.BlockType.Poop:
						projectile = app.view.bumboProjectilePoop;
						break;
						
					case Block.BlockType.Heart:
						projectile = app.view.bumboProjectileHeart;
						break;
					
					case Block.BlockType.Curse:
						projectile = app.view.bumboProjectileCurse;
						break;
					}
					
					break;
				}
				
				ProjectileView instance_projectile = GameObject.Instantiate<ProjectileView>(projectile);
				
				instance_projectile.transform.position = new Vector3(-0.1f + column_shift + 0.35f, 0.81f, -4.4f);
				instance_projectile.transform.rotation = Quaternion.Euler(new Vector3(0f, 110, 0f));
				
				// Flight time is 0.1 + difference*0.075 seconds, so an enemy at y 0 takes 0.25 s
				// and one at y 2 takes 0.1 s.
				int difference = 2 - app.controller.ClosestEnemy(app.model.attackColumn).GetComponent<Enemy>().battlefield_position.y;
				
				Vector3 enemyPos = app.controller.ClosestEnemy(app.model.attackColumn).transform.position + new Vector3(0, 0.5f, 0);
				// Enemies that are not ground types are aimed at 1.25 above their position rather
				// than 0.5.
				if (app.controller.ClosestEnemy(app.model.attackColumn).GetComponent<Enemy>().enemyType != Enemy.EnemyType.Ground){
					enemyPos += new Vector3(0, 0.75f, 0);
				}
				
				s.AppendCallback(delegate() {
						app.view.bumboThrow.gameObject.SetActive(true);
					})
					.Append(app.view.bumboThrow.transform.DOMove(new Vector3(-0.1f + column_shift, 0.66f, -4.6f), 0.5f).SetEase(Ease.OutQuad))
					.Join(app.view.mainCameraView.transform.DOMove(new Vector3(0.5f + column_shift, 0.85f, -5.6f), 0.5f).SetEase(Ease.InOutQuad))
					.Join(app.view.mainCameraView.transform.DORotate(new Vector3(0, -12.5f, 0), 0.5f).SetEase(Ease.InOutQuad))
					.AppendCallback(delegate() {
						app.view.soundsView.PlaySound(SoundsView.SoundName.BumboThrow);
					})
					.AppendCallback(delegate() {
						app.view.soundsView.BumboThrow();
					})
					.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0, -42f, 0), 0.2f).SetEase(Ease.InOutQuad))
					.Join(app.view.bumboThrow.transform.DORotate(new Vector3(0, -245.88f, 0), 0.2f).SetEase(Ease.InOutQuad))
					.Join(app.view.bumboThrow.transform.DOMove(new Vector3(-0.2f + column_shift, 0.66f, -5.1f), 0.2f).SetEase(Ease.InOutQuad))
					.AppendCallback(delegate() {
						app.view.bumboThrow.ChangeArm(app.model.characterSheet.bumboType);
					})
                    .AppendCallback(delegate () {
                        instance_projectile.SetObject();
                    })
					.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0, -235.88f, 0), 0.2f).SetEase(Ease.InOutQuad))
					.Join(instance_projectile.transform.DOMove(new Vector3(column_shift, enemyPos.y, enemyPos.z), 0.1f + (difference*0.075f)).SetEase(Ease.Linear))
					.Join(instance_projectile.transform.DORotate(new Vector3(0, 110, -199), 0.1f + (difference*0.075f)).SetEase(Ease.Linear))
					.AppendCallback(delegate() {
						// The projectile copy is destroyed before damage is applied.
						GameObject.Destroy(instance_projectile.gameObject);
					})
					.AppendCallback(delegate() {
						ThrowAtEnemy(damage_amount);
					});

			} else {
				// With no target only the miss is shown; the shared tail below still removes the
				// combo and queues End, as the other throws do.
				app.Notify("miss.attack", app.controller.eventsController);
			}
		}
		else if (app.model.combos[0].ComboLevel == Combo.Level.Medium)
		{
			app.view.soundsView.PlaySound(SoundsView.SoundName.ProjectileHit);
			// Each of the three columns takes one hit of the same amount; empty columns are
			// skipped.
			for (short i=0; i<3; i++)
			{
				if (app.controller.ClosestEnemy(i)!=null)
				{
					HurtEnemy(app.controller.ClosestEnemy(i), damage_amount);
				}
			}
		}
		else
		{
			// The mega events remove the combo themselves, so returning here leaves it in place
			// for them; a Flick or other type queues nothing.
			if (throwType == Block.BlockType.Bone)
			{
				app.controller.eventsController.SetEvent(new BoneMegaAttackEvent());
			}
			else if (throwType == Block.BlockType.Tooth)
			{
				app.controller.eventsController.SetEvent(new ToothMegaAttackEvent());
			}
			else if (throwType == Block.BlockType.Booger)
			{
				app.controller.eventsController.SetEvent(new BoogerMegaAttackEvent());
			}
			
			return;
		}
		
		Sequence h = DOTween.Sequence();
		
		// Hides the cast sign if it is still showing.
		if (app.view.castWhereSignView.activeSelf)
		{
			app.view.castWhereSignView.GetComponent<CastWhereView>().HideSign();
		}
		
		// The pause runs after any throw animation; for a medium combo s is empty, so End comes
		// 0.33 s after the hits.
		s.AppendInterval(0.33f);
		
		if (app.model.combos[0].ComboLevel == Combo.Level.Small) {
			s.Append(app.view.bumboThrow.transform.DOMove(new Vector3(-0.1f, 0.66f, -5.6f), 0.25f).SetEase(Ease.InQuad))
				.AppendCallback(delegate() {
					app.view.bumboThrow.gameObject.SetActive(false);
				});
		}
		app.model.combos.RemoveAt(0);
		s.AppendCallback(delegate() {
			End();
		});
	}

	public override BumboEvent NextEvent()
	{
		// With a pending enemy or fog counter, the next combo event is wrapped in a counter event.
		if (app.model.isEnemyCountering || app.model.isFogCountering)
		{
			return new MonsterCounterEvent(new NextComboEvent());
		}

		return new NextComboEvent();
	}

	/// <summary>
	/// Null targets are ignored. For Flick each trinket's spell bonus is added, so 2 with trinket
	/// bonuses 1 and 0 gives 3, and the hit uses spell-damage immunity; other throws use
	/// puzzle-damage immunity.
	/// </summary>
	private void HurtEnemy(Transform _enemy, int _amount) {

		if (_enemy != null) {
			if (throwType == Block.BlockType.Flick) {
				for (short i=0; i<app.model.characterSheet.trinkets.Count; i++)
				{
					_amount += app.controller.GetTrinket(i).AddToSpellDamage();
				}
				_enemy.GetComponent<Enemy>().Hurt(_amount, Enemy.AttackImmunity.ReduceSpellDamage, null, app.model.attackColumn);
			} else {
				_enemy.GetComponent<Enemy>().Hurt(_amount, Enemy.AttackImmunity.ReducePuzzleDamage, null, app.model.attackColumn);
			}
		}
	}
}
