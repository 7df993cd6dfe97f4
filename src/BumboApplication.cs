/*
 * Root component that holds the model, view and controller and survives scene loads. Notify
 * broadcasts an event path, target and data to the main controller, its sub-controllers and any
 * TrinketController found in the scene.
 */
using UnityEngine;
using System.Attributes;

[DisallowMultipleComponent, AddComponentMenu("BumboApplication")]
public class BumboApplication : MonoBehaviour
{
	public BumboModel model; //holds all data
	public BumboView view; //handles representation of data on the screen
	public BumboController controller; //handles business rules

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Notify(string _event_path, Object _target, params object[] _data)
    {
        // The array is rebuilt on every call, so a TrinketController created later is included;
        // null entries, such as when none is found, are skipped.
        BumboElement[] _controllers = GetAllControllers();
        for (short index = 0; index < _controllers.Length; index++)
        {
            if (_controllers[index] != null)
            {
                _controllers[index].OnNotification(_event_path, _target, _data);
            }
        }
    }


    public BumboElement[] GetAllControllers()
    {
        return new BumboElement[] {
			controller,
			controller.boxController,
			controller.mainCameraController,
			controller.mapController,
			controller.eventsController,
			controller.debugController,
            controller.tutorialController,
            FindObjectOfType<TrinketController>()
        };
    }
}
