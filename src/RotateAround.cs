using UnityEngine;

// Rotates item around provided target

public class RotateAround : MonoBehaviour
{
	// The object to rotate around
	public Transform Target;
	public float Speed = 1f;

	// references to the target's position
	protected Vector3 m_TargetPosition;

	void Start ()
	{
		// The target's position is captured once, so later moves of Target are not followed. A
		// null Target throws here.
		m_TargetPosition = Target.position;
	}

	void Update()
	{
		// Speed is in degrees per second around the world up axis.
		transform.RotateAround(m_TargetPosition, Vector3.up, Time.deltaTime * Speed);
	}
}
