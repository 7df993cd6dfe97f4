using UnityEngine;

// Spell model for wand

public class SpellsModel : MonoBehaviour {
}
