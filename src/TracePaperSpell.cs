/*
 * Casts one of the player's other equipped spells at random. It collects every spell name in the
 * sheet except its own, picks one, makes that spell instance from spellModel.spells the queued
 * current spell, and calls its CastSpell. If there are no other spells, play returns to idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TracePaperSpell : UseSpell
{
    public TracePaperSpell()
    {
        this.Name = "随机复制法术";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(3f, 0f);
        base.spellName = SpellName.TracePaper;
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
        List<SpellName> list = new List<SpellName>();
        // Names are added once per slot, so a spell held in two slots is twice as likely to be
        // picked.
        for (int i = 0; i < this.app.model.characterSheet.spells.Count; i++)
        {
            if (this.app.model.characterSheet.spells[i].spellName != SpellName.TracePaper)
            {
                list.Add(this.app.model.characterSheet.spells[i].spellName);
            }
        }
        if (list.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            SpellName spellName = list[index];
            UnityEngine.Debug.Log("TracePaper is casting " + spellName);
            this.app.model.spellModel.currentSpell = this.app.model.spellModel.spells[spellName];
            this.app.model.spellModel.spellQueued = true;
            // A cast that fails leaves nothing queued, so the turn goes on.
            if (!this.app.model.spellModel.currentSpell.CastSpell())
            {
                this.app.model.spellModel.spellQueued = false;
            }
        }
        else
        {
            this.app.model.spellModel.currentSpell = null;
            this.app.model.spellModel.spellQueued = false;
            this.app.controller.eventsController.SetEvent(new IdleEvent());
        }
        // True is returned whether or not the copied spell actually cast.
        return true;
    }
}
