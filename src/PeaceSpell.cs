/*
 * Gathers every primed enemy, picks one uniformly at random, unprimes it and resets its animation.
 * Idle is used when its boogerCounter is 0, and the boogered animation otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeaceSpell : DefenseSpell {
	public PeaceSpell() {
		Name = "Unprime One Random Enemy";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(3,2);
		spellName = SpellName.Peace;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		List<Enemy> primedEnemies = new List<Enemy>();
		for (int i = 0; i < app.model.enemies.Count; i++) {
			if (app.model.enemies[i].primed) {
				primedEnemies.Add(app.model.enemies[i]);
			}
		}
		// With no primed enemy, nothing changes, but the notification still shows and the cast
		// returns true.
		if (primedEnemies.Count > 0) {
			
			// Example: with three primed enemies, ran is 0, 1 or 2, and each is equally likely.
			int ran = Random.Range(0, primedEnemies.Count);
			primedEnemies[ran].Unprime(true);
			if (primedEnemies[ran].boogerCounter == 0) {
				primedEnemies[ran].AnimateIdle();
			} else {
				primedEnemies[ran].AnimateBoogered();
			}
		}
		app.controller.GUINotification ("Unprime\nRandom Enemy!", GUINotificationView.NotifyType.Enemies, this);
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
