/*
 * Switches a tile between two halves of its texture: offset 0 when active, 0.5 otherwise.
 */
using UnityEngine;
using DG.Tweening;


public class TileCurseView : MonoBehaviour
{
    public GameObject tile;

    public void SetTileActive(bool _active)
    {
        float x_offset = (_active) ? 0 : 0.5f;

        tile.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(x_offset, 0));
    }
}
