/*
 * Large-mana attack that hits every non-flying enemy for 2 plus the spell modifier.
 * AttackAnimation fixes the target list first, then moves the camera and hides the GUI and puzzle.
 * It then drops a spinning shoe prop, shakes the camera, squashes and restores the shoe, applies
 * damage, and flattens and hides it. All of this is timed in one returned DOTween sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using BumboExtensions;
using DG.Tweening;

public class MamaShoeSpell : AttackSpell
{

	public MamaShoeSpell() : base() {
		Name = "攻击所有非飞行敌人";
		Category = SpellCategory.Attack;
		Target = TargetType.Ground;
		IconPosition = new Vector2(0, 1);
		manaSize = ManaSize.L;
		spellName = SpellName.MamaShoe;
		statusEffects = new StatusEffect ();
		hasAnimation = true;
		baseDamage = 0;
	}

	public override int Damage(){
		// Fixed at 2 + SpellDamageModifier(); baseDamage plays no part.
		return 2 + SpellDamageModifier();
	}

	public override Sequence AttackAnimation() {
		// Targets are captured when the sequence is built, not when the shoe lands; anything not
		// Flying counts as a ground target.
		List<Enemy> ground_enemies = new List<Enemy>();
		for(int i = 0; i < app.model.enemies.Count; i ++) {
			if(app.model.enemies[i].enemyType != Enemy.EnemyType.Flying) {
				ground_enemies.Add(app.model.enemies[i]);
			}
		}

		app.view.mainCameraView.transform.DOMove (new Vector3 (0f, 2f, -4.6f), 0.35f);
		app.view.mainCameraView.transform.DORotate (new Vector3 (20f, 0f, 0f), 0.35f);
		app.controller.HideGUI ();
		app.view.puzzle.Hide ();
		if(!app.model.iOS)
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, mod: 0.33f);

		// Each cast resets the shared prop's scale, start position and rotation, since the
		// previous cast left it flattened and hidden.
		app.view.spellAttackView.mamaShoe.transform.localScale = Vector3.one;
		app.view.spellAttackView.mamaShoe.transform.localPosition = new Vector3 (0.2099037f, 1.772f, -0.707f);
		app.view.spellAttackView.mamaShoe.transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
		app.view.spellAttackView.mamaShoe.SetActive (true);

		Sequence s = DOTween.Sequence ();
		// Timeline: 0.35 s camera settle, 0.5 s fall joined with a full spin, shake callback, then
		// 0.125 s squash and 0.125 s restore.
		s.AppendInterval (0.35f).
		Append(
			app.view.spellAttackView.mamaShoe.transform.DOLocalMove (new Vector3 (0.2099037f, -1.223f, -0.707f), 0.5f).SetEase(Ease.InQuad)
		).
		Join(
			app.view.spellAttackView.mamaShoe.transform.DORotate(new Vector3 (0f, 0f, 360f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InQuad)
		).
		AppendCallback(() => {
			app.controller.ShakeCamera(1f, 0.45f);
		}).
		Append(
			app.view.spellAttackView.mamaShoe.transform.DOLocalMove (new Vector3 (0.2099037f, -1.298f, -0.707f), 0.125f).SetEase(Ease.InOutQuad)
		).
		Join(
			app.view.spellAttackView.mamaShoe.transform.DOScale(new Vector3(1.5f, 0.75f, 1.5f), 0.125f).SetEase(Ease.InOutQuad)
		).
		Append(
			app.view.spellAttackView.mamaShoe.transform.DOLocalMove (new Vector3 (0.2099037f, -1.223f, -0.707f), 0.125f).SetEase(Ease.InOutQuad)
		).
		Join(
			app.view.spellAttackView.mamaShoe.transform.DOScale(Vector3.one, 0.125f).SetEase(Ease.InOutQuad)
		).
		AppendCallback(() =>
			{
				// Damage lands at 0.35 + 0.5 + 0.125 + 0.125 = 1.1 s, after the squash bounce.
				HurtEnemies(ground_enemies);
			}
		).AppendInterval (0.375f).Join(
			app.view.spellAttackView.mamaShoe.transform.DOScale (new Vector3 (1.5f, 0f, 1.5f), 0.125f).SetEase (Ease.InOutQuad))
				.AppendCallback (() => {
			// Runs at 1.1 + 0.375 = 1.475 s; the flatten tween joined to the interval has already
			// played during its first 0.125 s.
			app.view.spellAttackView.mamaShoe.SetActive(false);
		} );
		return s;
	}

	public void HurtEnemies(List<Enemy> enemies){
		for(int i = 0; i < enemies.Count; i ++) {
			// Damage() is evaluated per enemy, and each enemy's own x is passed as its column.
			enemies [i].Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, enemies [i].position.x);
		}
	}
}
