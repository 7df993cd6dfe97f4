using UnityEngine;

/// <summary>
/// One "ready" banner per spell slot, slid in when that spell can be cast.
/// </summary>
public class SpellReadyView : MonoBehaviour
{
	public GameObject[] spellReady;
}
