/*
 * Picks the combo sign object to show for a cleared shape from its block type and tile count. Both
 * constructors map the count to a level from 0 to 2 and then index the per-type sign arrays in
 * signView. The parameterless constructor reads entry 0 of puzzleModel.shapesToClear, so that list
 * must not be empty when it runs.
 */
using UnityEngine;

public class ComboSignElement : SignElement {

	private short level;
	private Block.BlockType type;
	public GameObject sign;

	public ComboSignElement()
	{

		type = app.model.puzzleModel.shapesToClear[0].type;

		// Tile count to level: 10 or more gives 2, 7 to 9 gives 1, and fewer gives 0. For example,
		// 8 tiles give level 1 and index ComboBooger[1] for a Booger shape.
		if(app.model.puzzleModel.shapesToClear[0].tiles.Count >= 10)
		{
			level = 2;
		}
		else if(app.model.puzzleModel.shapesToClear[0].tiles.Count >= 7)
		{
			level = 1;
		}
		else
		{
			level = 0;
		}

		switch(type)
		{
			// Types without their own case fall back to the ComboBone array.
			default:
				sign = app.view.signView.ComboBone[level].gameObject;
				break;
			case Block.BlockType.Booger:
				sign = app.view.signView.ComboBooger[level].gameObject;
				break;
			case Block.BlockType.Poop:
				sign = app.view.signView.ComboPoop[level].gameObject;
				break;
			case Block.BlockType.Tooth:
				sign = app.view.signView.ComboTooth[level].gameObject;
				break;
			// Heart and Pee have a single sign each, so the computed level does not affect them.
			case Block.BlockType.Heart:
				sign = app.view.signView.ComboHeart.gameObject;
				break;
			case Block.BlockType.Pee:
				sign = app.view.signView.ComboPee.gameObject;
				break;
		}

	}

	/// <summary>
	/// Same level and sign mapping as above, but taken from the given type and count instead of
	/// shapesToClear.
	/// </summary>
	public ComboSignElement(Block.BlockType _type, int _tile_count)
	{

		type = _type;

		if(_tile_count >= 10)
		{
			level = 2;
		}
		else if(_tile_count >= 7)
		{
			level = 1;
		}
		else
		{
			level = 0;
		}

		switch(type)
		{
			default:
				sign = app.view.signView.ComboBone[level].gameObject;
				break;
			case Block.BlockType.Booger:
				sign = app.view.signView.ComboBooger[level].gameObject;
				break;
			case Block.BlockType.Poop:
				sign = app.view.signView.ComboPoop[level].gameObject;
				break;
			case Block.BlockType.Tooth:
				sign = app.view.signView.ComboTooth[level].gameObject;
				break;
			case Block.BlockType.Heart:
				sign = app.view.signView.ComboHeart.gameObject;
				break;
			case Block.BlockType.Pee:
				sign = app.view.signView.ComboPee.gameObject;
				break;
		}

	}

	public Block.BlockType Type
	{
		get { return type; }
	}
	public short Level
	{
		get { return level; }
	}

}
