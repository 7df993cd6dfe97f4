/*
 * Shakes its object with a coroutine. Each frame the coroutine places the object at a random
 * offset and rotation whose size eases from full to zero over duration, and at the end it resets
 * local position and rotation to zero. Shake restarts the shared shakeTime clock, so a call during
 * a running shake extends that shake instead of starting a second coroutine.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

#pragma warning disable 0219  // variable assigned but not used.
#pragma warning disable 0414  // private field assigned but not used.


public class CameraShake : MonoBehaviour
{
    public float amount;
    public float duration;

    public float swayX;
    public float swayY;
    public float swayZ;

    public bool debug = false;

    private bool isRunning;
    private float amountPerSecond;
    private float swayXRemaining;
    private float swayYRemaining;
    private float swayZRemaining;
    private float swayXPS;
    private float swayYPS;
    private float swayZPS;

    private float shakeTime;

    void Update()
    {
        if (debug)
        {
            // The flag is cleared first so that one inspector toggle fires exactly one shake.
            debug = false;
            Shake();
        }
    }

    private void Shake()
    {
        shakeTime = 0;
        if (!isRunning)
        {
            StartCoroutine(ShakeCoroutine());
        }
    }

    public void ShakeCamera(float _amount, float _duration)
    {
        amount = _amount;
        duration = _duration;
        Shake();
    }

    IEnumerator ShakeCoroutine()
    {
        isRunning = true;
        while (duration > shakeTime) {
            shakeTime += Time.deltaTime;

            // shake_amount 1 -> 0
            float t = (shakeTime / duration);
            // t(t-2)+1 equals (1-t)^2. At t = 0.5 the shake is 0.25 of amount.
            float shake_amount = t * (t - 2) + 1;

            // shake transform position
            Vector3 new_position = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            // Normalising puts the offset on a sphere of radius shake_amount*amount, so only the
            // direction is random.
            new_position = Vector3.Normalize(new_position) * (shake_amount * amount);
            transform.localPosition = new_position;
            
            // shake rotation
            transform.localRotation = Quaternion.Euler(
                Random.Range(-shake_amount, shake_amount) * swayX,
                Random.Range(-shake_amount, shake_amount) * swayY,
                Random.Range(-shake_amount, shake_amount) * swayZ);
            
            yield return null;
        }
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);

        isRunning = false;
    }
}
