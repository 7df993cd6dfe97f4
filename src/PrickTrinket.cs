/*
 * Defines spell-modifying needles. Each subclass sets its name, icon cell and category in its
 * constructor. QualifySpell enables or disables the spell view depending on whether the needle
 * applies, and UpdateSpell changes the spell in the character sheet and then refreshes its
 * display.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class PrickTrinket : TrinketElement
{
	/// <summary>
	/// Both hooks are empty here, so a plain PrickTrinket marks no spell and changes nothing.
	/// </summary>
	public virtual void UpdateSpell( int _spell_index )
	{

	}

	public virtual void QualifySpell( int _spell_index )
	{

	}
}

[Serializable]
public class ManaPrickTrinket : PrickTrinket
{
    public ManaPrickTrinket()
    {
        trinketName = TrinketName.ManaPrick;
        Name = "Spell Cost Less!";
        IconPosition = new Vector2(0,0);
        Category = TrinketCategory.Prick;
    }

    /// <summary>
    /// The spell qualifies if any of its six cost entries is above 2, so the reduction can never
    /// take a colour below 2.
    /// </summary>
    public override void QualifySpell(int _spell_index)
    {
        for(int i = 0; i < 6; i++)
        {
            if(app.model.characterSheet.spells[_spell_index].Cost[i] > 2)
            {
                app.view.spells[_spell_index].EnableSpell();
                return;
            }
        }
        app.view.spells[_spell_index].DisableSpell();
    }

    /// <summary>
    /// Expects at least one entry above 2, as QualifySpell checks. With none, the list is empty and
    /// indexing it throws. For example, cost {0,3,1,4,0,0} gives candidates [1,3], and one of them
    /// drops by one.
    /// </summary>
    public override void UpdateSpell(int _spell_index)
    {
        SpellElement spell = app.model.characterSheet.spells[_spell_index];
        List<int> reducableMana = new List<int>();
        for(int i = 0; i < 6; i++)
        {
            if(spell.Cost[i] > 2)
            {
                reducableMana.Add(i);
            }
        }
        int randomMana = reducableMana[UnityEngine.Random.Range(0, reducableMana.Count)];
        app.model.characterSheet.spells[_spell_index].Cost[randomMana]--;
        app.controller.UpdateSpellManaText();
    }
}

[Serializable]
public class DamagePrickTrinket : PrickTrinket
{
    public DamagePrickTrinket()
    {
        trinketName = TrinketName.DamagePrick;
        Name = "Spell Hurt More!";
        IconPosition = new Vector2(1,0);
        Category = TrinketCategory.Prick;
    }

    /// <summary>
    /// Only attack spells qualify.
    /// </summary>
    public override void QualifySpell(int _spell_index)
    {
        if(app.model.characterSheet.spells[_spell_index].Category == SpellElement.SpellCategory.Attack)
        {
            app.view.spells[_spell_index].EnableSpell();
        }
        else
        {
            app.view.spells[_spell_index].DisableSpell();
        }
    }

    public override void UpdateSpell(int _spell_index)
    {
        // Each use adds one to the base damage, then the damage display for that slot is
        // refreshed.
        app.model.characterSheet.spells[_spell_index].baseDamage++;
        app.controller.SetSpellDamage(_spell_index);
    }
}

[Serializable]
public class ChargePrickTrinket : PrickTrinket
{
    public ChargePrickTrinket()
    {
        trinketName = TrinketName.ChargePrick;
        Name = "Spell Charge Less!";
        IconPosition = new Vector2(2,0);
        Category = TrinketCategory.Prick;
    }

    /// <summary>
    /// Only use spells qualify, whatever their current required charge.
    /// </summary>
    public override void QualifySpell(int _spell_index)
    {
        if(app.model.characterSheet.spells[_spell_index].Category == SpellElement.SpellCategory.Use)
        {
            app.view.spells[_spell_index].EnableSpell();
        }
        else
        {
            app.view.spells[_spell_index].DisableSpell();
        }
    }

    public override void UpdateSpell(int _spell_index)
    {
        // When the charge reaches exactly 0, the spell switches to charging every round and is
        // marked unused for this round. For example, a required charge of 1 becomes 0 and triggers
        // that switch.
        app.model.characterSheet.spells[_spell_index].requiredCharge--;
        if(app.model.characterSheet.spells[_spell_index].requiredCharge == 0)
        {
            app.model.characterSheet.spells[_spell_index].chargeEveryRound = true;
            app.model.characterSheet.spells[_spell_index].usedInRound = false;
        }
        app.controller.UpdateSpellManaText();
    }
}

[Serializable]
public class RandomPrickTrinket : PrickTrinket
{
    public RandomPrickTrinket()
    {
        trinketName = TrinketName.RandomPrick;
        Name = "Reroll Spell!";
        IconPosition = new Vector2(3,0);
        Category = TrinketCategory.Prick;
    }

    /// <summary>
    /// Every spell qualifies for a reroll.
    /// </summary>
    public override void QualifySpell(int _spell_index)
    {
        app.view.spells[_spell_index].EnableSpell();
    }

    public override void UpdateSpell(int _spell_index)
    {
        // Random.Range with ints excludes its upper bound, and the lower bound is 1. For example,
        // with 5 valid spells the pick is an index from 1 to 4, so the first valid spell is never
        // chosen.
        int randomValidSpellIndex = UnityEngine.Random.Range(1, app.model.spellModel.validSpells.Count);
        SpellElement spell = app.model.spellModel.spells[app.model.spellModel.validSpells[randomValidSpellIndex]];
        app.model.characterSheet.spells[_spell_index] = spell;
        // The new spell gets its cost generated by SetSpellCost before it is placed in the slot.
        app.controller.SetSpell(_spell_index, app.controller.SetSpellCost(spell));
    }
}

[Serializable]
public class ShufflePrickTrinket : PrickTrinket
{
    public ShufflePrickTrinket()
    {
        trinketName = TrinketName.ShufflePrick;
        Name = "Reroll Spell Cost!";
        IconPosition = new Vector2(4,0);
        Category = TrinketCategory.Prick;
    }

    /// <summary>
    /// Every category except use spells qualifies.
    /// </summary>
    public override void QualifySpell(int _spell_index)
    {
        if(app.model.characterSheet.spells[_spell_index].Category != SpellElement.SpellCategory.Use)
        {
            app.view.spells[_spell_index].EnableSpell();
        }
        else
        {
            app.view.spells[_spell_index].DisableSpell();
        }
    }

    public override void UpdateSpell(int _spell_index)
    {
        // Index 1 always starts allowed, and any colour the spell already costs is added. For
        // example, cost {2,0,0,1,0,0} allows colours 0, 1 and 3.
        bool[] legalColour = new bool[6] { false, true, false, false, false, false };
        for(int i = 0; i < 6; i++)
        {
            if(app.model.characterSheet.spells[_spell_index].Cost[i] > 0) legalColour[i] = true;
        }
        SpellElement spell = app.model.characterSheet.spells[_spell_index];
        // setCost is set on the spell before it is passed in for a new cost among the allowed
        // colours. The returned spell is stored first, then shown.
        spell.setCost = true;
        app.model.characterSheet.spells[_spell_index] = app.controller.SetSpellCost(spell, legalColour);
        app.controller.SetSpell(_spell_index, app.model.characterSheet.spells[_spell_index]);
    }
}
