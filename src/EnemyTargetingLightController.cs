/*
 * Starts the Light at zero intensity. turnOn, turnOff and Dim tween the intensity to maxIntensity,
 * 0 or 0.9 over transitionTime through adjustIntensity. They act only while GodController's
 * currentSpell is not null and do nothing otherwise. lookAt aims the light at a target's position.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyTargetingLightController : MonoBehaviour
{
    GodController g;
    public float maxIntensity = 1.25f;
    public float transitionTime = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Light>().intensity = 0.0f;
        g = GameObject.Find("Global").GetComponent<GodController>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void lookAt(GameObject target)
    {
        transform.LookAt(target.transform.position);
    }

    public void turnOn()
    {
        // Each tween starts from the current intensity, so a fade that is cut off carries on from
        // where it stopped.
        if (g.currentSpell != null)
            DOTween.To(adjustIntensity, GetComponent<Light>().intensity, maxIntensity, transitionTime);
    }

    public void turnOff()
    {
        if (g.currentSpell != null)
            DOTween.To(adjustIntensity, GetComponent<Light>().intensity, 0.0f, transitionTime);
    }
    public void Dim()
    {
        if (g.currentSpell != null)
            DOTween.To(adjustIntensity, GetComponent<Light>().intensity, 0.9f, transitionTime);
    }

    public void adjustIntensity(float intensity)
    {
        GetComponent<Light>().intensity = intensity;
    }
}
