/*
 * Heals through the HealthController on the hearts view, then covers up to four random puzzle
 * blocks that are not already goo with goo. It then posts a notification and returns to the idle
 * event.
 */
using UnityEngine;

public class RottenMeatSpell : DefenseSpell {
	public RottenMeatSpell () {
		Name = "恢复半颗红心，但会呕吐…";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(5,1);
		spellName = SpellName.RottenMeat;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		app.view.hearts.GetComponent<HealthController>().modifyHealth(0.5f);

		System.Collections.Generic.List<Block> possibleBlocks = new System.Collections.Generic.List<Block>();
		for (short y = 0; y < app.view.puzzle.height; y++) {
			for (short x = 0; x < app.view.puzzle.width; x++) {
				// Blocks whose status is already Goo are left out, so each Goo call lands on a
				// block that was not goo.
				if (app.view.puzzle.blocks[x,y].GetComponent<Block>().status != Block.BlockStatus.Goo) {
					possibleBlocks.Add(app.view.puzzle.blocks[x,y].GetComponent<Block>());
				}
			}
		}
		// Each pick is removed from the list, so at most four distinct blocks are gooed. If fewer
		// than four qualify, all of them are gooed.
		for (short i = 0; i < 4 && possibleBlocks.Count > 0; i++) {
			int ran = Random.Range(0, possibleBlocks.Count);
			possibleBlocks[ran].Goo (true);
			possibleBlocks.RemoveAt(ran);
		}
		
		app.controller.GUINotification ("Heal,\nBut Get\nMessy!", GUINotificationView.NotifyType.General, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
