/*
 * Counts every board tile by type, rewards the player based on the most common type, then returns
 * to idle. A Curse majority costs half a heart unless a trinket cancels it, and a Heart majority
 * heals half a heart. Index 6 grants the count to all six mana slots, and any other index grants
 * the count to its own slot.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Casts the paper straw spell 
/// </summary>
public class PaperStrawSpell : PuzzleSpell {

	public PaperStrawSpell() {
        Name = "Gain Mana = to Most Common Tile";
        Category = SpellElement.SpellCategory.Puzzle;
        IconPosition = new Vector2(1, 5);
		manaSize = SpellElement.ManaSize.L;
        spellName = SpellName.PaperStraw;
	}

	/// <summary>
	/// Casts the paper straw Spell
	/// </summary>
	/// <returns>Returns true if spell can be cast, else false</returns>
	public override bool CastSpell() {
		if(base.CastSpell() == false) {
			return false;
		}

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		// Nine counters indexed by each block type's integer value, so only type values 0 to 8 can
		// be counted.
		List<int> counts = new List<int>(){0,0,0,0,0,0,0,0,0};

		for(int i = 0; i < app.view.puzzle.width; i++) {
			for(int j = 0; j < app.view.puzzle.height; j++) {
				counts[(int)app.view.puzzle.blocks[i, j].GetComponent<Block>().block_type] ++;
			}
		}

		int mana_type = 0;
		short amount = 0;

		for(int i = 0; i < counts.Count; i++) {
			// The strict comparison keeps the lowest index on a tie. With 12 tiles of index 2 and
			// 12 of index 4, index 2 wins with amount 12.
			if(counts[i] > amount) {
				mana_type = i;
				amount = (short)counts[i];
			}
		}

		if(mana_type == (int)Block.BlockType.Curse) {
            if (app.controller.trinketController.NurfCurse() == false) {
                app.controller.TakeDamage(-.5f);
            }
            app.controller.trinketController.HurtAllOnCurseMatch();
		} else if(mana_type == (int)Block.BlockType.Heart) {
			app.view.hearts.GetComponent<HealthController>().modifyHealth(.5f);
            app.Notify("puzzle.heal", app.controller.eventsController);
		} else if(mana_type == 6) {
            short[] gain = { amount, amount, amount, amount, amount, amount };
			app.controller.UpdateMana(gain);
            app.controller.ShowManaGain();
        } else {
			short[] gain = new short[6];
			gain[mana_type] = amount;
			app.controller.UpdateMana(gain);
            app.controller.ShowManaGain();
		}

		app.controller.eventsController.SetEvent(new IdleEvent());

		return true;
	}

}
