using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    public float AdjustYRotation;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Points the object along the camera's forward. A negative AdjustYRotation turns it the
		// opposite way.
		transform.rotation = Quaternion.LookRotation (AdjustYRotation * Camera.main.transform.forward);

	}
}
