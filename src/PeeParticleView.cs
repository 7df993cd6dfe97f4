/*
 * Positions and aims the emitter for a grid cell, then plays every particle system.
 */
using UnityEngine;

public class PeeParticleView : MonoBehaviour
{
    public ParticleSystem[] particleSystems;

    public void Squirt(int _x, int _y, bool _ground)
    {
        // Column numbers start at 1, so column 1 maps to x=0, and column 3 maps to (3-1)*1.25=2.5.
        _x--;
        float x = _x *1.25f;
        if (_ground)
        {
            // _y picks a row from these three-entry tables, so it must be 0 to 2.
            float[] rotation = new float[3] {-45f, -52.433f, -52.433f, };
            float[] speed = new float[3] {6f, 5.5f, 4.75f};
            gameObject.transform.position = new Vector3(x, 0.81f, -5.21f);
            gameObject.transform.rotation = Quaternion.Euler(rotation[_y], 0f, 0f);
            // Only the first system's speed changes, and the other systems keep their own speeds.
            particleSystems[0].startSpeed = speed[_y];
        }
        else
        {
            float[] rotation = new float[3] {-28.5f, -40f, -60f};
            float[] speed = new float[3] {8f, 6.5f, 5.75f};
            gameObject.transform.position = new Vector3(x, 0.81f, -5.21f);
            gameObject.transform.rotation = Quaternion.Euler(rotation[_y], 0f, 0f);
            particleSystems[0].startSpeed = speed[_y];
        }
        Squirt();
    }
    
    public void Squirt()
    {
        int count = particleSystems.Length;
        for (int i = 0; i < count; ++i)
        {
            particleSystems[i].Play();
        }
    }
}
