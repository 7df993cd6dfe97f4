/*
 * Moves one randomly chosen enemy to slot 2 of its column and shifts the enemies that stood behind
 * it forward. Rows z = 0 and z = 1 are scanned in that order. In each row, air enemies are checked
 * first, and living ground enemies are checked only if no air enemy was found; the first row that
 * yields any candidate wins. flyFound records which layer the pick came from, so its neighbours
 * are looked up in that same layer. If both rows are empty, nothing moves, but the notification
 * still shows and the event returns to idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeckoningFingerSpell : DefenseSpell {
	public BeckoningFingerSpell() {
		Name = "拉近1名敌人";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(0,4);
		spellName = SpellName.BeckoningFinger;
		manaSize = SpellElement.ManaSize.S;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		List<Enemy> enemies = new List<Enemy>();
		// flyFound is reset to true for each row and becomes false only when that row's ground
		// layer was searched, so after the break it names the candidates' layer.
		bool flyFound = true;
		for (int z = 0; z < 2; z++) {
			flyFound = true;
			for (int x = 0; x < 3; x++){
				Enemy e = app.controller.GetAirEnemy(x,z);
				if (e != null) {
					enemies.Add(e);
				}
			}
			if (enemies.Count == 0) {
				flyFound = false;
				for (int x = 0; x < 3; x++){
					Enemy e = app.controller.GetGroundEnemy(x,z);
					if (e != null && e.alive) {
						enemies.Add(e);
					}
				}
			}
			if (enemies.Count != 0) {
				break;
			}
		}
		
		if (enemies.Count != 0) {
			Enemy enemy = enemies[Random.Range(0, enemies.Count)];
			Debug.Log (enemy.position.x+", "+enemy.position.y);
			
			Enemy frontEnemy = null;
			Enemy behindEnemy = null;
			
			if (flyFound) {
				// Only an enemy picked at y 0 can have one between it and y 2. Example: picked at
				// (1,0) with enemies at (1,1) and (1,2): (1,1) moves to y 0, (1,2) to y 1, and the
				// picked enemy to y 2.
				if (enemy.position.y == 0) {
					frontEnemy = app.controller.GetAirEnemy(enemy.position.x, 1);
				}
				behindEnemy = app.controller.GetAirEnemy(enemy.position.x, 2);
			} else {
				if (enemy.position.y == 0) {
					frontEnemy = app.controller.GetGroundEnemy(enemy.position.x, 1);
				}
				behindEnemy = app.controller.GetGroundEnemy(enemy.position.x, 2);
			}
			
			// The picked enemy's ownership is cleared before any neighbour is moved onto its slot.
			app.controller.ClearOwner(enemy);
			
			// The shift happens only when a y 2 enemy exists. If there is an enemy at y 1 but none
			// at y 2, that enemy stays at y 1 while the picked one still goes to y 2.
			if (behindEnemy != null) {
				if (frontEnemy != null) {
					app.controller.ClearOwner(frontEnemy);
					frontEnemy.setPosition(enemy.position.x, 0);
					frontEnemy.ChangeOwnership(enemy.position.x, 0);
				}
				app.controller.ClearOwner(behindEnemy);
				behindEnemy.setPosition(enemy.position.x, 1);
				behindEnemy.ChangeOwnership(enemy.position.x, 1);
			}
			enemy.setPosition(enemy.position.x, 2);
			enemy.ChangeOwnership(enemy.position.x, 2);
		}
		
		
		app.controller.GUINotification ("拉近\n敌人！", GUINotificationView.NotifyType.Enemies, this);
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
