/*
 * Fills the debris pool up to a set size, then recolors it by block type through a texture offset.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ManaDebrisView : BumboElement {

    public short debrisCount;

    public List<GameObject> debris;

	void Start () {
        for(short i = (short)debris.Count; i < debrisCount; i++) {
            // Clones a random existing piece, possibly an earlier clone, under this object; the
            // list must start non-empty.
            debris.Add(Instantiate(debris[Random.Range(0, debris.Count)], transform));
        }
	}

    public void SetColor(Block.BlockType _type) {
        // Each block type value shifts the texture about a sixth across, so value 2 gives 0.33332.
        Vector2 offset = new Vector2((int)_type * 0.16666f, 0);
        debris[0].GetComponent<MeshRenderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }
}
