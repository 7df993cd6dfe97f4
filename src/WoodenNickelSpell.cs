/*
 * Use spell that needs a charge of 2. Casting skips base.CastSpell, empties the charge and grants
 * 1 or 2 coins, since the integer upper bound is exclusive. It then returns the game to IdleEvent.
 */
using UnityEngine;

public class WoodenNickelSpell : UseSpell {

    public WoodenNickelSpell() : base()
    {
        Name = "获得1-2枚硬币";
        Category = SpellCategory.Use;
        IconPosition = new Vector2(4, 0);
        charge = 2;
        requiredCharge = 2;
        spellName = SpellName.WoodenNickel;
    }

    public override bool CastSpell()
    {
        charge = 0;
        app.controller.SetActiveSpells(true, true);
        app.controller.ModifyCoins(Random.Range(1,3));
        app.model.spellModel.spellQueued = false;
		app.controller.GUINotification("找到硬币了！", GUINotificationView.NotifyType.Stats, this, true);
        app.controller.eventsController.SetEvent(new IdleEvent());
        return true;
    }
}
