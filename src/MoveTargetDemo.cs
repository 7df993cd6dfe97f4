/*
 * Moves this object back and forth along its local forward axis. Each coroutine pass waits,
 * translates for a fixed time, flips direction, then starts the next pass.
 */
using UnityEngine;
using System.Collections;

public class MoveTargetDemo : MonoBehaviour
{
	
	Transform xform;
    bool moveForward = true;

	float speed = 20.0f;
    float duration = 0.6f;
    float delay = 3f; // Small delay only for demonstration purposes.

	void Start()
    {
		xform = transform;
        StartCoroutine(MoveTarget());
	}
	
    IEnumerator MoveTarget()
    {
        yield return new WaitForSeconds(delay);

        // Each leg lasts duration seconds at speed units per second, so about 20 × 0.6 = 12 units,
        // depending on frame timing.
        float savedTime = Time.time;

        while ((Time.time - savedTime) < duration)
        {
            if (moveForward)
            {
                xform.Translate(Vector3.forward * (Time.deltaTime * speed));
            }
            else
            {
                xform.Translate(Vector3.back * (Time.deltaTime * speed));
            }
            yield return null;
        }

        if (moveForward) 
        {
            moveForward = false;
        }
        else
        {
            moveForward = true;
        }
        StartCoroutine(MoveTarget());
    }
}
