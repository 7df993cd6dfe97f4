/*
 * Strikes every enemy in one row. AttackAnimation takes the row of the closest enemy in the attack
 * column and builds a drop-and-lift pin tween for each flying and ground enemy in columns 0 to 2.
 * The tweens run in parallel and call HurtEnemies partway through. When the column has no enemy,
 * it reports a miss and falls back to the base animation. Damage is 1 plus the spell modifier.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Executes Hatpin spell
/// </summary>
public class HatPinSpell : AttackSpell {

	public HatPinSpell () {
        Name = "攻击一排敌人";
        Category = SpellElement.SpellCategory.Attack;
		Target = SpellElement.TargetType.FirstInSelectedColumn;
		IconPosition = new Vector2(1, 5);
		manaSize = SpellElement.ManaSize.L;
        spellName = SpellName.HatPin;

        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;

		baseDamage = 0;

        hasAnimation = true;
    }

    public override int Damage() {
        return 1 + SpellDamageModifier();
    }

	/// <summary>
	/// Pokes a row of enemies with the hat pin
	/// </summary>
	public override Sequence AttackAnimation() {

		Transform target = app.controller.ClosestEnemy(app.model.attackColumn);

		if(target == null) {
			app.Notify("miss.attack", app.controller.eventsController);
			return base.AttackAnimation();
			
		} else {
			int row = target.GetComponent<Enemy>().position.y;

			Sequence s = DOTween.Sequence();
			List<Enemy> enemies_to_hurt = new List<Enemy>();

			//go through first 3 columns
			for(int i = 0; i < 3; i++) {

				//air
				Enemy enemy = app.controller.EnemyAtPosition(i, row, Enemy.EnemyType.Flying);
				// Air targets use pins 0 to 2 and ground targets use pins 3 to 5, so hatPin needs
				// at least six entries.
				if(enemy != null) {
					enemies_to_hurt.Add(enemy);

					Sequence p = DOTween.Sequence();
					GameObject pin = app.view.spellAttackView.hatPin[i];
					pin.SetActive(true);
					// Each pin starts 3 units above its landing height and falls in 0.25 s, waits
					// 0.4 s and rises back. Air pins fall from 4 to 1, ground pins from 3.25 to
					// 0.25.
					float h = 1f;
					h += 3f;
					pin.transform.position = new Vector3(enemy.transform.position.x, h, enemy.transform.position.z - .25f);
					p.Append(pin.transform.DOMoveY(h - 3f, .25f)
					.SetEase(Ease.InQuad))
					.AppendInterval(.4f)
					.Append(pin.transform.DOMoveY(h, .25f)
					.SetEase(Ease.OutQuad))
					.AppendCallback(() => pin.SetActive(false));

					// Inserting each pin sequence at time 0 makes all pins move together rather
					// than one after another.
					s.Insert(0, p);
				}

				//ground
				enemy = app.controller.EnemyAtPosition(i, row, Enemy.EnemyType.Ground);
				if(enemy != null) {
					enemies_to_hurt.Add(enemy);

					Sequence p = DOTween.Sequence();
					GameObject pin = app.view.spellAttackView.hatPin[i + 3];
					pin.SetActive(true);
					float h = .25f;
					h += 3f;
					pin.transform.position = new Vector3(enemy.transform.position.x, h, enemy.transform.position.z - .25f);
					p.Append(pin.transform.DOMoveY(h - 3f, .25f)
					.SetEase(Ease.InQuad))
					.AppendInterval(.4f)
					.Append(pin.transform.DOMoveY(h, .25f)
					.SetEase(Ease.OutQuad))
					.AppendCallback(() => pin.SetActive(false));

					s.Insert(0, p);
				}
			}

			//damage enemies
			s.InsertCallback(.45f, () => HurtEnemies(enemies_to_hurt));

			return s;
		}
    }

	/// <summary>
	/// Causes damage to the enemies
	/// </summary>
	private void HurtEnemies(List<Enemy> _enemies) {
		for(int i = _enemies.Count - 1; i >= 0; i--) {
			_enemies[i].Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, _enemies[i].position.x);
		}
	}
}
