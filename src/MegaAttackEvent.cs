/*
 * Three mega combo attacks, each started with the screen cleared and its combo view animating, and
 * each consuming the front combo as it starts. The bone attack spends a damage pool of 10 plus
 * puzzle damage in one- or two-point hits on random front targets, half a second apart, until the
 * pool or the targets run out. The tooth attack hurts every living or poop enemy once, one second
 * in, and the booger attack applies two booger to every living enemy at 2.2 seconds. All three
 * continue with the next combo.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BoneMegaAttackEvent : BumboEvent {

	public BoneMegaAttackEvent() { }

	public override void Execute() {
		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.25f);
		}

		if (app.view.puzzle.isActiveAndEnabled) app.view.puzzle.Hide();			
		app.controller.HideGUI();

		Sequence s = app.view.comboBoneMegaView.Animate();

		app.model.combos.RemoveAt(0);
		s.AppendCallback(delegate() {
			AttackEnemy(10 + app.model.characterSheet.getPuzzleDamage());
		});
	}

	public void AttackEnemy(int _damage_left) {
		List<Enemy> alive_enemies = new List<Enemy>();

		// For each of the three columns, rows are checked in order and only the first occupant
		// counts: an air occupant always, a ground one only if alive or poop, so each column
		// yields at most one target.
		for (int column=0; column<3; column++) {
			for (int row=0; row<3; row++) {
				GameObject potential_enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[column,row]].owner_air;
				if (potential_enemy != null)
				{
					alive_enemies.Add(potential_enemy.GetComponent<Enemy>());
					break;
				}
				else
				{
					potential_enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[column,row]].owner_ground;
					if (potential_enemy != null  && ((potential_enemy.GetComponent<Enemy>().alive) || (potential_enemy.GetComponent<Enemy>().isPoop)))
					{
						alive_enemies.Add(potential_enemy.GetComponent<Enemy>());
						break;
					}
				}

			}
		}

		if (alive_enemies.Count > 0 && _damage_left > 0)
		{
			int rng = UnityEngine.Random.Range(0, alive_enemies.Count);
			int damage = 1;
			// A second point needs at least 2 left in the pool, more than 1 health on the target
			// and a coin flip; e.g. a pool of 3 spends 1 or 2 now, and recursion continues with 2
			// or 1.
			if (_damage_left >= 2  && alive_enemies[rng].health > 1 && (UnityEngine.Random.Range(0f, 1f) > 0.5f))
			{
				damage++;
			}
			_damage_left -= damage;

			Sequence s = DOTween.Sequence();
			// The target list is rebuilt on each recursive call, and each hit lands before the
			// next pick.
			s.AppendCallback(delegate() {
				alive_enemies[rng].Hurt(damage, Enemy.AttackImmunity.ReducePuzzleDamage, null, alive_enemies[rng].position.x);
			})
				.AppendInterval(0.5f)
				.AppendCallback(delegate() {
					AttackEnemy(_damage_left);
				});
		}
		else
		{
			End();
		}
	}

	public override BumboEvent NextEvent()
	{
		return new NextComboEvent();
	}
}

public class ToothMegaAttackEvent : BumboEvent {
	public ToothMegaAttackEvent() { }

	public override void Execute() {
		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.25f);
		}

		if (app.view.puzzle.isActiveAndEnabled) app.view.puzzle.Hide();			
		app.controller.HideGUI();

		Sequence s = app.view.comboToothMegaView.Animate();

		app.model.combos.RemoveAt(0);
		s.InsertCallback(1, delegate() {
			AttackEnemy();
		})
			.AppendCallback(delegate() {
					End();
			});
	}

	public void AttackEnemy() {
		
		for (int i = app.model.enemies.Count-1; i >= 0; i--) {
			Enemy thisEnemy = app.model.enemies[i];		
			if (thisEnemy.GetComponent<Enemy>().alive || (thisEnemy.GetComponent<Enemy>().isPoop)) {
				thisEnemy.Hurt(app.model.characterSheet.getPuzzleDamage() + 3, Enemy.AttackImmunity.ReducePuzzleDamage, null, thisEnemy.position.x);
			}
		}
		
		
	}
	
	public override BumboEvent NextEvent()
	{
		return new NextComboEvent();
	}
}

public class BoogerMegaAttackEvent : BumboEvent {
	public BoogerMegaAttackEvent() { }
	
	public override void Execute() {
		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.25f);
		}
		
		if (app.view.puzzle.isActiveAndEnabled) app.view.puzzle.Hide();			
		app.controller.HideGUI();
		
		Sequence s = app.view.comboBoogerMegaView.Animate();
		app.model.combos.RemoveAt(0);
		
		s.InsertCallback(2.2f, delegate() {
			AttackEnemy();
		})
			.AppendCallback(delegate() {
			End();
		});
	}

	public void AttackEnemy() {
		
		for (int i = 0; i < app.model.enemies.Count; i++) {
			Enemy thisEnemy = app.model.enemies[i];		
			if (thisEnemy.GetComponent<Enemy>().alive) {
				thisEnemy.Booger(2);
			}
		}
		
		
	}
	
	public override BumboEvent NextEvent()
	{
		return new NextComboEvent();
	}
}
