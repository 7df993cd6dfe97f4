/*
 * Animates the renderer's texture through six frames by stepping its horizontal offset a sixth at
 * a time, eight frames per real-time second.
 */
using UnityEngine;

public class WildBlockBehavior : MonoBehaviour
{
    private Material material;
    private int lastState;
    private Vector3 initialPosition;
    void Start()
    {
        material = GetComponent<Renderer>().material;
        float offset = Mathf.Floor((Time.realtimeSinceStartup * 8f) % 6f) * .1666666f;
        material.mainTextureOffset = new Vector2(offset, 0);
    }

    void Update()
    {
        // For example, 1.3 s gives 10.4 % 6 = 4.4, which is frame 4 and an offset of about 0.667.
        int state = Mathf.FloorToInt((Time.realtimeSinceStartup * 8f) % 6f);
        material.mainTextureOffset = new Vector2(state * (.1666666f), 0);
    }
}
