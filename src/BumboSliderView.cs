/*
 * Drags this object sideways with the mouse after StartDrag has been called. StartDrag records the
 * current mouse x. Each LateUpdate then moves the object by a third of the pixel change since the
 * last frame and stores the new x, so a 30 pixel move shifts the object 9.9 local units.
 */
using UnityEngine;

public class BumboSliderView : MonoBehaviour
{
    public GameObject mouse;

    private bool followMouse;
    private float initial_x;

    // Update is called once per frame
    void LateUpdate()
    {
        if (followMouse)
        {
            float change_x = Input.mousePosition.x - initial_x;
            initial_x = Input.mousePosition.x;

            gameObject.transform.localPosition = 
                new Vector3(
                gameObject.transform.localPosition.x + change_x * 0.33f, 
                gameObject.transform.localPosition.y, 
                gameObject.transform.localPosition.z
                );
        }
    }

    public void StartDrag()
    {
        followMouse = true;
        initial_x = Input.mousePosition.x;
    }
}
