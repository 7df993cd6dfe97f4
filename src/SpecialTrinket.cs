using UnityEngine;

[System.Serializable]
public class SpecialTrinket : TrinketElement {

	/// <summary>
	/// Adds nothing to TrinketElement.
	/// </summary>
	public SpecialTrinket() {}
}
