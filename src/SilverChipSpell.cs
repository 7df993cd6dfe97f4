/*
 * Raises the current room's reward multiplier by one, clears the active spell, shows a
 * notification and returns to idle.
 */
using UnityEngine;

public class SilverChipSpell : UseSpell
{
    public SilverChipSpell()
    {
        this.Name = "Extra Reward at End of Combat";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(2f, 0f);
        base.spellName = SpellName.SilverChip;
        this.charge = 2;
        this.requiredCharge = 2;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        // Each cast adds one more step, so casting twice in a room raises the multiplier by 2.
        this.app.model.characterSheet.bumboRoomModifiers.rewardMultiplier++;
        this.app.controller.GUINotification("More Coins\nOn\nRoom Clear!", GUINotificationView.NotifyType.General, this, true);
        this.app.controller.eventsController.SetEvent(new IdleEvent());
        return true;
    }
}
