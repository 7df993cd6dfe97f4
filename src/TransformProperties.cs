using UnityEngine;

/// <summary>
/// A stored camera or reward placement: world position, rotation and scale.
/// </summary>
[System.Serializable]
public class TransformProperties
{
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;

	/// <summary>
	/// Takes a snapshot of the transform as it is now; later moves of it do not change this.
	/// </summary>
	public TransformProperties(Transform _transform)
	{
		position = _transform.position;
		rotation = _transform.rotation;
		scale = _transform.localScale;
	}

	public TransformProperties(Vector3 _position, Vector3 _euler_rotation, Vector3 _scale)
	{
		position = _position;
		rotation = Quaternion.Euler(_euler_rotation);
		scale = _scale;
	}
}
