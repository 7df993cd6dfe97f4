/*
 * Floats its object around a circle of radius floatDistance in the local XY plane, centred on its
 * starting position. Angular velocity random-walks, clamped to ±1.
 */
using UnityEngine;

public class GibsBossInnardsView : MonoBehaviour {

	public float floatStrength;
	public float floatVariance;
	public float floatDistance;

	Vector3 origin;
	float direction;
	float velocity;

	void Start() {
		origin = gameObject.transform.localPosition;
		direction = Random.Range(0f, Mathf.PI * 2f);
		velocity = Random.Range(-floatVariance, floatVariance);
	}

	void Update() {
		// Each frame nudges velocity by at most floatVariance × deltaTime.
		float delta = Random.Range(-1f, 1f) * Time.deltaTime * floatVariance;
		velocity = Mathf.Clamp(velocity + delta, -1f, 1f);

		direction = (direction + velocity * floatStrength * Time.deltaTime) % (Mathf.PI * 2f);
		Vector3 normal = new Vector3(Mathf.Cos(direction), Mathf.Sin(direction), 0f);
		transform.localPosition = normal * floatDistance + origin;
	}
}
