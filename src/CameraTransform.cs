using UnityEngine;

/// <summary>
/// One camera stop: a world position and Euler angles, fed to DOMove and DORotate.
/// </summary>
public class CameraTransform
{
	public Vector3 position;
	public Vector3 rotation;

	public CameraTransform(Vector3 _position, Vector3 _rotation)
	{
		position = _position;
		rotation = _rotation;
	}
}
