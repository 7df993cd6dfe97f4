using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it only marks the object.
/// </summary>
public class Stay : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
