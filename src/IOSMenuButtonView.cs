using UnityEngine;

/// <summary>
/// Attaching this component adds no behaviour, as both callbacks are empty.
/// </summary>
public class IOSMenuButtonView : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
