/*
 * At room start, replaces each held spell with a random valid spell of the same category and keeps
 * slot count and order. Valid spells are bucketed by category first, then each slot draws from its
 * bucket, gets a cost and is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmptyHiddenTrinket : TrinketElement {

	
	public EmptyHiddenTrinket() {
        trinketName = TrinketName.EmptyHiddenTrinket;
        Name = "Building Blocks";
        IconPosition = new Vector2(4, 5);
        Category = TrinketCategory.Special;
    }

    public override void StartRoom()
    {
        List<List<SpellName>> validSpells = new List<List<SpellName>>();
        // Five buckets are indexed by category value minus one, so category values must run from 1
        // to 5.
        for (int i = 1; i < 6; i++)
        {
            validSpells.Add(new List<SpellName>());
        }
        List<SpellElement.SpellCategory> spellCategories = new List<SpellElement.SpellCategory>();

        // Categories are recorded before the spell list is cleared below.
        for (int i = 0; i < app.model.characterSheet.spells.Count; i ++)
        {
            spellCategories.Add(app.model.characterSheet.spells[i].Category);
        }

        for (int i = 0; i < app.model.spellModel.validSpells.Count; i++)
        {
            SpellElement.SpellCategory category = app.model.spellModel.spells[app.model.spellModel.validSpells[i]].Category;
            validSpells[((int)category) - 1].Add(app.model.spellModel.validSpells[i]);
        }

        app.model.characterSheet.spells.Clear();
        for (int i = 0; i < spellCategories.Count; i ++)
        {
            // Integer Random.Range excludes its upper bound, so any index in the bucket can be
            // drawn. The bucket must be non-empty, and slots that share a category may draw the
            // same spell.
            SpellElement newSpell = app.model.spellModel.spells[validSpells[((int)spellCategories[i]) -1][Random.Range(0, validSpells[((int)spellCategories[i]) - 1].Count)]];
			newSpell = app.controller.SetSpellCost (newSpell, (bool[])null);
            app.model.characterSheet.spells.Add(newSpell);
            app.controller.SetSpell(i, app.model.characterSheet.spells[i]);
        }
        
    }
}
