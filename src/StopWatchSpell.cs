/*
 * Sets the slow flag on the round modifiers, posts a notification and returns to the idle event.
 */
using UnityEngine;

public class StopWatchSpell : DefenseSpell {
	public StopWatchSpell () {
		Name = "敌人行动减缓";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(1,2);
		spellName = SpellName.StopWatch;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		// The flag is a bool on bumboRoundModifiers, so a second cast in the same round changes
		// nothing more.
		app.model.characterSheet.bumboRoundModifiers.slow = true;
		app.controller.GUINotification ("下一轮\n敌人\n行动更少！", GUINotificationView.NotifyType.Enemies, this);
		
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
