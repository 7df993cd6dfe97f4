/*
 * Rocks the object about x between -amount and +amount degrees, on unscaled real time.
 */
using UnityEngine;

public class BrimstoneWiggle : MonoBehaviour 
{
	public float amount;
	public float speed;

	void Update () 
	{
		gameObject.transform.rotation = Quaternion.Euler(new Vector3(Mathf.Sin(Time.realtimeSinceStartup * speed) * amount, 0f, 0f));
	}
}
