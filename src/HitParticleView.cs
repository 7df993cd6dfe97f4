/*
 * Moves one particle emitter to a hit point and fires all its systems, optionally tinting them
 * from a palette indexed by ParticleColor.
 */
using UnityEngine;

public class HitParticleView : MonoBehaviour
{
    public enum ParticleColor
    {
        Red, Green, Poop, Dust, None
    }

    public ParticleSystem[] particleSystems;
    public Color[] particleColors;

    public void Play(Vector3 _position)
    {
        transform.position = _position;
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Play();
        }
    }

    public void Play(Vector3 _position, ParticleColor _color)
    {
        // None plays nothing. Other values index particleColors, which needs an entry for each
        // enum position, and each system keeps its own alpha.
        if (_color != ParticleColor.None)
        {
            transform.position = _position;
            Color newColor = particleColors[(int)_color];
            for (int i = 0; i < particleSystems.Length; i++)
            {
                particleSystems[i].startColor = new Color(newColor.r, newColor.g, newColor.b, particleSystems[i].startColor.a);
                particleSystems[i].Play();
            }
        }
    }
}
