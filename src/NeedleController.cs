/*
 * Applies the effect of a coloured needle: the model maps each colour to a use, and the only use
 * here lowers the single highest mana cost among all spells by one and then re-applies that spell.
 */
using UnityEngine;

public class NeedleController : BumboElement
{
    private int useCount = 1;

    public enum Use
    {
        ReduceManaCost
    }

    public enum Appearance
    {
        Red,
        Green,
        Yellow
    }

    public int countUses
    {
        get
        {
            return useCount;
        }
    }

    public void UseNeedle(Appearance _appearance)
    {
        Use needleUse = app.model.needleUses[_appearance];
        switch(needleUse)
        {
            case Use.ReduceManaCost:
                int maxCost = 0;
                int maxCostIndex = 0;
                int maxCostSpellIndex = 0;
                // The strict comparison keeps the first maximum found, meaning the lowest spell
                // index, then the lowest cost slot. If no cost is above zero, spell 0's slot 0 is
                // decremented.
                for (short i = 0; i < app.model.characterSheet.spells.Count; i++ )
                {
                    for (short j = 0; j < 6; j++ )
                    {
                        if (app.model.characterSheet.spells[i].Cost[j] > maxCost)
                        {
                            maxCost = app.model.characterSheet.spells[i].Cost[j];
                            maxCostIndex = j;
                            maxCostSpellIndex = i;
                        }
                    }
                }
                app.model.characterSheet.spells[maxCostSpellIndex].Cost[maxCostIndex]--;
                app.controller.SetSpell(maxCostSpellIndex, app.model.characterSheet.spells[maxCostSpellIndex]);
                break;
        }
    }
}
