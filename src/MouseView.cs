/*
 * Hides the system cursor and moves this object to follow the mouse inside a camera's viewport. It
 * maps the viewport range 0–1 onto the local box from mouse_min to mouse_max.
 */
using UnityEngine;

public class MouseView : MonoBehaviour {
    public Vector2 mouse_min = new Vector2(-0.268f,-0.20675f),
                   mouse_max = new Vector2(0.469f,0.207f);
    public Camera cam;
    private Vector2 mouse_scale;
    public bool grabFocus = true;

    // Use this for initialization
    void Start () {
        Cursor.visible = false;
        // LateUpdate relies on mouse_scale being set here first.
        mouse_scale = mouse_max - mouse_min;
	}

    void OnApplicationFocus(bool _has_focus)
    {
        if(grabFocus)Cursor.visible = false;
    }

    void LateUpdate()
    {
        Vector2 scaled_pos = new Vector2( 
            (Input.mousePosition.x / Screen.width - cam.rect.x) / cam.rect.width,
            (Input.mousePosition.y / Screen.height - cam.rect.y) / cam.rect.height
            );
        // For example, a pointer at the centre of a full-screen camera gives 0.5, so x = 0.5 ×
        // 0.737 − 0.268 ≈ 0.1005.
        transform.localPosition = new Vector3(scaled_pos.x * mouse_scale.x + mouse_min.x,scaled_pos.y * mouse_scale.y + mouse_min.y,0.31f);
    }
}
