/*
 * Spins a gib continuously, using per-axis rates drawn again each time it is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class GibObjectView : BumboElement
{
    private Vector3 rotateSpeed;

    void OnEnable()
    {
        // The 720 degrees per second is shared out across the axes: X 300 leaves 420, Y 100 leaves
        // 320 for Z, so the three rates always sum to 720.
        float maxSpeed = 720;
        float rngX = Random.Range(0, maxSpeed);
        maxSpeed = maxSpeed - rngX;
        float rngY = Random.Range(0, maxSpeed);
        maxSpeed = maxSpeed - rngY;
        float rngZ = maxSpeed;
        rotateSpeed = new Vector3(rngX, rngY, rngZ);
    }

    void Update()
    {
        this.transform.Rotate(rotateSpeed * Time.deltaTime);
    }
}
