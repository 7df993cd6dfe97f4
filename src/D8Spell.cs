/*
 * Collects all six mana colours into one pool and deals that pool back out at random. Each of the
 * points is given one at a time to a random colour, and a colour that reaches 9 stops receiving
 * points. The new amounts are passed to UpdateMana, after which play returns to idle with a
 * notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class D8Spell : UseSpell
{
    public D8Spell()
    {
        this.Name = "Rerolls Your Current Mana";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(1f, 0f);
        base.spellName = SpellName.D8;
        this.chargeEveryRound = true;
        this.usedInRound = false;
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        this.app.model.spellModel.currentSpell = this;
        // All mana is summed into pooled and zeroed, then dealt back one point at a time to
        // random colours.
        short[] array = new short[6];
        int pooled = 0;
        for (short num = 0; num < 6; num += 1)
        {
            pooled += (int)this.app.model.mana[(int)num];
            this.app.model.mana[(int)num] = 0;
        }
        List<int> list = new List<int>
        {
            0,
            1,
            2,
            3,
            4,
            5
        };
        // Once all six colours hit 9, the loop ends and any remaining points are lost. For
        // example, a pool of 60 ends as six 9s (54), so 6 points are discarded.
        while (pooled > 0 && list.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            array[list[index]] += 1;
            pooled--;
            // Taking a full colour out of the candidate list caps every colour at 9 and steers the
            // leftover points to the others.
            if ((int)array[list[index]] == 9)
            {
                list.RemoveAt(index);
            }
        }
        this.app.controller.UpdateMana(array, false);
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.controller.eventsController.SetEvent(new IdleEvent());
        this.app.controller.GUINotification("Mana Shuffled!", GUINotificationView.NotifyType.Spell, this, true);
        return true;
    }
}
