/*
 * Turns the picked tile into a wild tile in place, then hands off to ClearPuzzleEvent.
 */
using UnityEngine;

public class RainbowFingerSpell : PuzzleSpell {

	public RainbowFingerSpell() : base() {
		Name = "将任意格变为百搭图";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(0, 0);
		spellName = SpellName.RainbowFinger;
		manaSize = ManaSize.M;
	}
	
	public override bool CastSpell () {
		if (!base.CastSpell ())
			return false;
		
		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("Pick Tile\nTo Make\nWild!",GUINotificationView.NotifyType.Puzzle,this,false);
		return true;
	}

	public override void AlterTile (Block block) {
		app.controller.HideNotifications(true);
		// The position is read before the despawn, so the wild tile is set at the same cell.
		short x = (short)block.position.x;
		short y = (short)block.position.y;
		block.Despawn();
		app.view.puzzle.setBlock(Block.BlockType.Wild, x,y, false);
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		// Clearing currentSpell and spellQueued first ends the pending pick.
		app.controller.eventsController.SetEvent(new ClearPuzzleEvent());
	}
	
}
