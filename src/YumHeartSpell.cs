/*
 * Use spell that needs a charge of 2. Casting skips base.CastSpell, empties the charge and calls
 * modifyHealth(1, 0). It then returns to IdleEvent.
 */
using UnityEngine;

public class YumHeartSpell : UseSpell {

	public YumHeartSpell() : base() {
		Name = "获得1颗红心";
		Category = SpellCategory.Use;
		IconPosition = new Vector2(4, 2);
		charge = 2;
		requiredCharge = 2;
		spellName = SpellName.YumHeart;
	}

	public override bool CastSpell () {
		charge = 0;
		app.controller.SetActiveSpells(true, true);
		app.view.hearts.GetComponent<HealthController>().modifyHealth(1,0);
		app.model.spellModel.spellQueued = false;
		app.controller.GUINotification("损友治疗！",GUINotificationView.NotifyType.General,this,true);
		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}

}
