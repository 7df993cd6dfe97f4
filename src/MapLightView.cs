using UnityEngine;
using DG.Tweening;

public class MapLightView : BumboElement
{
    /// <summary>
    /// Fades the light fully on or off over the given number of seconds.
    /// </summary>
    public void AlterState(bool _state, float _transition_time)
    {
        //NOTE: unfortunately very specific, either make a tweening system on its own or extend this to MapElement.

        GetComponent<Light>().DOIntensity((_state ? 1f : 0f), _transition_time);
    }
}
