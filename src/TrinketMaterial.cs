using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a trinket category with its materials, set in the inspector on TrinketModel.
/// </summary>
[System.Serializable]
public class TrinketMaterial
{
	public TrinketElement.TrinketCategory category;
	public List<Material> material;
}
