using UnityEngine;
using TMPro;

/// <summary>
/// Holds the TextMeshPro label for the counter. Nothing in this class updates it.
/// </summary>
public class PoopCounterView : MonoBehaviour {
	public TextMeshPro text;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}
}
