/*
 * MonoBehaviour exposing basement and secret-room Materials as public fields that Unity serializes
 * for the inspector.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{

    public Material basementMaterial;
    public Material secretRoomMaterial;
    void Start()
    {
    }
    
    void Update()
    {

    }
    public void makeBasementRoom()
    {

    }
    public void makeSecretRoom()
    {

    }

}
