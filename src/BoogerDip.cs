/*
 * Returns a new copy of the passed material with detail mapping enabled, baseColor as detail
 * albedo and mask, and normal as detail normal.
 */
using UnityEngine;

public class BoogerDip : MonoBehaviour
{
	public Texture baseColor;
	public Texture normal;
	public Material boogerizeMaterial(Material _material_before)
	{
		Material new_material = new Material(_material_before);
		new_material.EnableKeyword("_DETAIL_MULX2");
		new_material.SetTexture("_DetailAlbedoMap", baseColor);
		new_material.SetTexture("_DetailNormalMap", normal);
		new_material.SetTexture("_DetailMask", baseColor);
		return new_material;
	}
}
