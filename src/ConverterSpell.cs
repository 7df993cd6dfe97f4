/*
 * Shared helpers for single-colour converter spells: SetCost rolls a random cost for the spell,
 * and ConvertMana pays out one mana of the given colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConverterSpell : SpecialSpell {
	public ConverterSpell () {
	}
	
	public void ConvertMana (Block.BlockType _type) {
		// The block type's enum value is used as the mana index, so it must be 0 through 5.
		short[] instantMana = new short[6];
		instantMana[(int)_type] += 1;
		
		app.controller.UpdateMana(instantMana);
		app.controller.ShowManaGain ();
	}
	
	public void SetCost (Block.BlockType _type) {
		List<Block.BlockType> newCosts = new List<Block.BlockType>();
		for (int i = 0; i < 6; i++) {
			// The cost never uses hearts or the colour being gained.
			if (i != (int)Block.BlockType.Heart && i != (int)_type) {
				newCosts.Add((Block.BlockType)i);
			}
		}
		short[] cost = new short[6];
		// Each drawn colour is removed from the pool, so the cost is 1 in two different colours
		// and 0 elsewhere. The pool needs at least two entries.
		for (int n = 0; n < 2; n++) {
			int ran = Random.Range(0,newCosts.Count);
			cost[(int)newCosts[ran]] += 1;
			newCosts.RemoveAt(ran);
		}
		
		Cost = cost;
	}
}
