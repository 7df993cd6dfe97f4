/*
 * Offsets a mana icon's atlas texture on a copied material of its first child, and writes the cost
 * into that child's own first child's text.
 */
using UnityEngine;

public class ManaObject : MonoBehaviour {
    private short type;

    public void setManaType(short _type) {
        Material material = new Material(transform.GetChild(0).GetComponent<MeshRenderer>().material);
        // Four rows per column, each column half the atlas wide: type 5 gives offset (0.5, -0.25).
        material.SetTextureOffset("_MainTex", new Vector2(Mathf.Floor(_type / 4f) * 0.5f, (_type % 4f) / -4f));
        transform.GetChild(0).GetComponent<MeshRenderer>().material = material;

        type = _type;
    }

    public void setManaCost(short _cost) {
        transform.GetChild(0).transform.GetChild(0).GetComponent<TMPro.TextMeshPro>().text = string.Empty + _cost;
    }
}
