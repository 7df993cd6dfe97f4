using UnityEngine;

/// <summary>
/// Scene object of the events; FinishFloor only switches it off with the rest of the floor.
/// </summary>
public class EventsView : MonoBehaviour
{
}
