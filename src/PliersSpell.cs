/*
 * Sets up a single-target attack whose Reward turns one random non-Tooth board tile into a Tooth
 * tile. Reward also flags the puzzle to be checked after the attack and grants one mana, shown as
 * a stolen Tooth. Damage is 1 plus the spell modifier because baseDamage is 0.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Executes Pliers spell
/// </summary>
public class PliersSpell : AttackSpell {

	public PliersSpell() {
        Name = "攻击 + 增加牙齿图案&魔力";
        Category = SpellElement.SpellCategory.Attack;
		Target = SpellElement.TargetType.FirstInSelectedColumn;
        IconPosition = new Vector2(0, 2);
		manaSize = SpellElement.ManaSize.M;
        spellName = SpellName.Pliers;

        statusEffects = new StatusEffect(false, 0, false, false, 0);
        AnimationType = SpellElement.AttackAnimationType.Poke;

		baseDamage = 0;
    }

	/// <summary>
	/// Replace a random tile with a Tooth tile and grant 1 mana
	/// </summary>
	public override void Reward() {

		//replace block
        app.model.checkPuzzleAfterAttack = true;

        List<Block> tiles_on_board = new List<Block>();

        for (int i = 0; i < app.view.puzzle.width; i++) {
            for (int j = 0; j < app.view.puzzle.height; j++) {
                if (app.view.puzzle.blocks[i, j].GetComponent<Block>().block_type != Block.BlockType.Tooth) {
                    tiles_on_board.Add(app.view.puzzle.blocks[i, j].GetComponent<Block>());
                }
            }
        }

		short x = 0;
        short y = 0;

        // The index is drawn before the emptiness check but used only when a non-Tooth tile
        // exists. On a board made entirely of Tooth tiles no tile changes, but the mana is still
        // granted.
        int index = Random.Range(0, tiles_on_board.Count);
		if(tiles_on_board.Count > 0) {
			x = (short)tiles_on_board[index].position.x;
			y = (short)tiles_on_board[index].position.y;

			//despawn old and spawn the new
			tiles_on_board[index].Despawn();
			app.view.soundsView.TileDestroyed();
			app.view.puzzle.setBlock(Block.BlockType.Tooth, x, y);
		}

        //grant mana
        short[] value = { 0, 0, 0, 0, 1, 0 };
        app.view.stolenManaView.gameObject.SetActive(true);
        app.view.stolenManaView.SetManaStolen(1, Block.BlockType.Tooth);
		// Grants the single point in slot 4 of the six mana slots, the same point the stolen-mana
		// view shows as Tooth.
		app.controller.UpdateMana(value, false);
        app.controller.ShowManaGain();
    }

    public override int Damage() {
        return baseDamage + 1 + SpellDamageModifier();
    }
}
