/*
 * Rerolls one of the player's spell slots in two steps. CastSpell spends the single charge, enters
 * SpellModifySpellEvent and asks the player to pick a spell. AlterSpell then receives that slot
 * index, puts a random valid spell into it, recomputes the cost through SetSpellCost and ends the
 * event.
 */
using System;
using UnityEngine;

public class D6Spell : UseSpell
{
    public D6Spell()
    {
        this.Name = "Reroll a Spell";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(5f, 3f);
        base.spellName = SpellName.D6;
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
        this.app.controller.GUINotification("Pick A Spell To Reroll", GUINotificationView.NotifyType.Spell, null, false);
        return true;
    }

    public override void AlterSpell(int _spell_index)
    {
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        // The integer Range excludes its upper bound and starts at 1, so validSpells entry 0 is
        // never chosen. For a Count of 5, indices 1 to 4 are possible.
        int index = UnityEngine.Random.Range(1, this.app.model.spellModel.validSpells.Count);
        SpellElement spell = this.app.model.spellModel.spells[this.app.model.spellModel.validSpells[index]];
        this.app.model.characterSheet.spells[_spell_index] = spell;
        this.app.controller.SetSpell(_spell_index, this.app.controller.SetSpellCost(spell));
        this.app.controller.eventsController.EndEvent();
    }
}
