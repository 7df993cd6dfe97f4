/*
 * Spins this object about its local x axis at the rotateSpeed of the GelatinousCubeBoss found at
 * start.
 */
using UnityEngine;

public class FloatingPiecesView : MonoBehaviour
{
    private float x_rotation;
    private GelatinousCubeBoss parent;

    private void Start()
    {
        parent = FindObjectOfType<GelatinousCubeBoss>();
    }

    private void Update()
    {
        // Wrapped with modulo 360 so the angle stays bounded; y and z stay fixed at 270.
        x_rotation = (x_rotation + parent.rotateSpeed * Time.deltaTime) % 360;
        transform.localRotation = Quaternion.Euler(x_rotation, 270, 270);
    }
}
