/*
 * Turns on depth writing for this object's mesh material once, when it starts.
 */
using UnityEngine;

public class FlagView : MonoBehaviour
{
    private void Start()
    {
        GetComponent<MeshRenderer>().material.SetInt("_ZWrite", 1);
    }
}
