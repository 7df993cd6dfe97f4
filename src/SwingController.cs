using UnityEngine;

public class SwingController : MonoBehaviour {

	public float speed;//speed of the swing
	public float speedOffset;
	private float rotationOffset;
	private float offset;
	public float swingAmount; //by how much will the object swing in degree
	private Vector3 initialRotation;//This will store the local rotation of the gameObject
	
	private float tim = 0;
	// Use this for initialization
	void Start () {
		speedOffset = 0;
		rotationOffset = 0;
		// A random phase per object, 0 to 5 radians, keeps several swinging objects out of step.
		offset = Random.value * 5;//we get a value between 0 and 5
		initialRotation = transform.localRotation.eulerAngles;
		tim = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		tim += (Time.deltaTime + speedOffset) * speed;
		// Wrapping at 2π keeps tim small so float precision does not drift over long sessions.
		tim = tim % (2 * Mathf.PI);

		// Only the Y angle swings, by up to swingAmount degrees either side of the start rotation.
		transform.localRotation = Quaternion.Euler(initialRotation.x,initialRotation.y + Mathf.Sin(tim + offset) * (swingAmount + rotationOffset),initialRotation.z);
	}
}
