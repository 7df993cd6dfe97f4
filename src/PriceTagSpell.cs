/*
 * Sells one of the player's spells for coins in two steps. CastSpell spends the single charge,
 * enters SpellModifySpellEvent and asks for a spell. AlterSpell then removes the spell in that
 * slot, adds a random coin amount and ends the event.
 */
using System;
using UnityEngine;

public class PriceTagSpell : UseSpell
{
    public PriceTagSpell()
    {
        this.Name = "摧毁1道法术获得10+硬币";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(4f, 3f);
        base.spellName = SpellName.PriceTag;
        this.charge = 1;
        this.requiredCharge = 1;
    }

    public override bool CastSpell()
    {
        if (this.charge < this.requiredCharge)
        {
            return false;
        }
        if (!base.CastSpell())
        {
            return false;
        }
        this.charge = 0;
        this.app.controller.eventsController.SetEvent(new SpellModifySpellEvent());
        this.app.controller.GUINotification("选择摧毁的法术", GUINotificationView.NotifyType.Spell, null, false);
        return true;
    }

    public override void AlterSpell(int _spell_index)
    {
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.RemoveSpell(_spell_index);
        // The integer Range excludes 21, so the payout is 10 to 20 coins.
        this.app.controller.ModifyCoins(UnityEngine.Random.Range(10, 21));
        this.app.controller.eventsController.EndEvent();
    }
}
