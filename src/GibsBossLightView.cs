/*
 * Spins the object about its local Y axis at ySpeed degrees per second, keeping X and Z.
 */
using UnityEngine;

public class GibsBossLightView : MonoBehaviour {

	public float ySpeed;

	float yRotation;
	float yOffset;

	void Start() {
		yRotation = transform.localRotation.eulerAngles.y;
		yOffset = 0;
	}

	void Update() {
		// Starting from 0, so the initial Y angle is replaced.
		yOffset = (yOffset + Time.deltaTime * ySpeed) % 360f;
		transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, yOffset, transform.localRotation.eulerAngles.z);
	}
}
