/*
 * Holds assignable references to a room object and two door objects.
 */
using UnityEngine;

public class MapTestCanvas : MonoBehaviour {
    public GameObject room;
    public GameObject doorHorizontal, doorVertical;
    
}
