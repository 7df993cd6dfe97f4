/*
 * Shows one pooled tile for a block type under this object and hands that type out on request.
 * Each handout refills the view from app.view.puzzle.nextBlock(). SetTile swaps the tile, and
 * DestroyMe returns it to the "Blocks" pool.
 */
using UnityEngine;

public class NextBlockView : BumboElement {

    GameObject tile;
	Block.BlockType blockType;
	bool hasBlockType = false;

	void Start () {
				
	}
	
	/// <summary>
	/// Despawns any previous tile before spawning, so the view holds one tile. The prefab name
	/// comes from the enum name, as "Inactive Tile " + name + " 1".
	/// </summary>
	public void SetTile(Block.BlockType _type) {
		blockType = _type;
		hasBlockType = true;

		string blockString = _type.ToString();
		
		if (tile != null) {
			PathologicalGames.PoolManager.Pools["Blocks"].Despawn(tile.transform);
		}
		
		tile = PathologicalGames.PoolManager.Pools["Blocks"].Spawn("Inactive Tile " + blockString + " " + 1).gameObject;
		tile.transform.parent = transform;
		tile.transform.localScale = new Vector3(125, 125, 125);
		tile.transform.localPosition = Vector3.zero;
		tile.transform.localRotation = Quaternion.Euler(-90, 180, 0);
	
	}

	public bool HasBlockType() {
		return hasBlockType;
	}

	/// <summary>
	/// Saves the current type, then refills through SetTile, which sets hasBlockType true again.
	/// </summary>
	public Block.BlockType GetBlockType() {
		hasBlockType = false;
		Block.BlockType _type = blockType;
		
		SetTile(app.view.puzzle.nextBlock() );

		return _type;
	}

	/// <summary>
	/// The tile goes back to the pool rather than being destroyed with this object.
	/// </summary>
	public void DestroyMe() {
		if (tile != null) {
			PathologicalGames.PoolManager.Pools["Blocks"].Despawn(tile.transform);
		}
		Destroy(gameObject);
	}

	public bool IsBlock(Block.BlockType _type) {
		return blockType == _type;
	}

	public void ChangeToBlock(Block.BlockType _type) {
		hasBlockType = false;
		SetTile(_type);
	}
}
