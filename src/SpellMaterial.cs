using UnityEngine;

// Contains reference variables to be used by external scripts modifying player's spell model state.

[System.Serializable]
public class SpellMaterial {
	/// <summary>
	/// Pairs a spell category with its lit and unlit materials.
	/// </summary>
	public SpellElement.SpellCategory category;
	public Material active;
	public Material inactive;
}
