/*
 * Sizes this RectTransform to widthRatio of the screen width and the full screen height, and
 * places it at x = Screen.width × (1 − widthRatio). It reapplies this on every OnGUI call, so it
 * follows resolution changes.
 */
using UnityEngine;

public class BGUIController : MonoBehaviour
{
    public float widthRatio;

    private void Start()
    {
        ResizeSidebar();
    }

    private void OnGUI()
    {
        ResizeSidebar();
    }

    public void ResizeSidebar()
    {
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(Screen.width * widthRatio, Screen.height);
        this.gameObject.transform.position = new Vector3(Screen.width * (1-widthRatio), 0, 0);
    }
}
