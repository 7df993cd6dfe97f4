using UnityEngine;

public class CameraWiggleController : MonoBehaviour
{

    public float wiggleXAmount, wiggleXTime, wiggleXOffset;
    public float wiggleYAmount, wiggleYTime, wiggleYOffset;
    Camera cameraComponent;

    // Start is called before the first frame update
    void Start()
    {
        cameraComponent = GetComponent<Camera>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(cameraComponent.isActiveAndEnabled)
        {
            // Rotate adds to the current rotation, so each sine is an angle per fixed step, not an
            // absolute angle. The sines swing both ways, so the sway reverses.
            transform.Rotate(new Vector3(Mathf.Sin(Time.time * wiggleXTime + wiggleXOffset) * wiggleXAmount, Mathf.Sin(Time.time * wiggleYTime + wiggleYOffset) * wiggleYAmount, 0.0f));
        }
    }
}
