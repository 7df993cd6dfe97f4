/*
 * Turns the picked tile into a heart in place, then hands off to ClearPuzzleEvent.
 */
using UnityEngine;

/// <summary>
/// 将1格变为爱心.
/// </summary>
public class MomsLipstickSpell : PuzzleSpell {

	public MomsLipstickSpell() : base() {
		Name = "将1格变为爱心";
		Category = SpellCategory.Puzzle;
		IconPosition = new Vector2(5, 3);
		manaSize = ManaSize.M;
		spellName = SpellName.MomsLipstick;
	}

	public override bool CastSpell () {
		if (!base.CastSpell())
			return false;

		app.model.spellModel.currentSpell = this;
		app.controller.eventsController.SetEvent(new PuzzleSpellEvent());
		app.controller.GUINotification("选择\n格子！", GUINotificationView.NotifyType.Puzzle, this, false);
		return true;
	}

	public override void AlterTile (Block block) {
		app.controller.HideNotifications(true);
		// The coordinates are read before the despawn so the heart is set at the same cell.
		short x = (short)block.position.x;
		short y = (short)block.position.y;
		app.view.puzzle.blocks[x,y].GetComponent<Block>().Despawn();
		app.view.puzzle.setBlock(Block.BlockType.Heart, x,y, false);
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		// Clearing currentSpell and spellQueued first ends the pending pick.
		app.controller.eventsController.SetEvent(new ClearPuzzleEvent());
	}

}
