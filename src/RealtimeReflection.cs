/*
 * Each frame, moves the attached ReflectionProbe to the main camera's position mirrored across y =
 * 0 and re-renders it.
 */
using UnityEngine;


public class RealtimeReflection : MonoBehaviour
{
    ReflectionProbe probe;

    void Awake()
    {
        probe = GetComponent<ReflectionProbe>();
    }

    // Update is called once per frame
    void Update()
    {
        // The camera is looked up by name every frame; an object named Main Camera must exist.
        GameObject globalCamera = GameObject.Find("Main Camera");
        probe.transform.position = new Vector3(globalCamera.transform.position.x, globalCamera.transform.position.y * -1, globalCamera.transform.position.z);
        probe.RenderProbe();
    }
}
