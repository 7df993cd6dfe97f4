using UnityEngine;

// Unity Inspector passable effects wrapper. Contains varous "bad" effects, enumerated as floats of the total chance.
[System.Serializable]
public class BumboSpellEffects {
	/// <summary>
	/// Each value is a chance; splashRatio scales splash rather than being a chance.
	/// </summary>
	public float knockbackChance;
	public float splashChance;
	public float splashRatio;
	public float poisonChance;
	public float blindChance;
	public float sleepChance;
}

[System.Serializable]
public class SpellWandObject
{
	/// <summary>
	/// Links a spell name to the object shown on the wand.
	/// </summary>
	public SpellName spellName;
	public GameObject spellObject;
}
