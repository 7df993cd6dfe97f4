/*
 * Launches the visible attack props: for each active child under its first and second children it
 * makes the Rigidbody non-kinematic and applies an explosion force centred one unit forward of
 * this object. After both groups are launched it sends the "Attack" message to the object named
 * "Global".
 */
using UnityEngine;

public class AttackController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Hit()
    {
        // Looks up "Global" by name on every call, so that object must exist in the scene.
        GameObject global = GameObject.Find("Global");
        global.SendMessage("Attack");
    }

    public void makeKinematic()
    {
        
        for(int n = 0;n < transform.GetChild(0).transform.childCount; ++n)
        {
            if (transform.GetChild(0).transform.GetChild(n).gameObject.activeSelf)
            {
                

                Rigidbody Rb = transform.GetChild(0).transform.GetChild(n).GetComponent<Rigidbody>();
                Rb.isKinematic = false;
            
                // VelocityChange ignores mass, so every body inside the radius of 3 gets the same
                // speed change, scaled by its distance from the centre; a body farther away than 3
                // gets no force.
                Rb.AddExplosionForce(1, transform.position + Vector3.forward, 3, 0, ForceMode.VelocityChange);
            
            }

        }
        

        for(int n = 0;n < transform.GetChild(1).transform.childCount; ++n)
        {
            if (transform.GetChild(1).transform.GetChild(n).gameObject.activeSelf)
            {
                Rigidbody Rb = transform.GetChild(1).transform.GetChild(n).GetComponent<Rigidbody>();
                Rb.isKinematic = false;

                Rb.AddExplosionForce(1, transform.position + Vector3.forward, 3, 0, ForceMode.VelocityChange);
            }
        }
        
        // Runs only after both groups have been launched, so the Attack message follows the
        // launch.
        Hit();
    }

    public void Reset()
    {

    }
}
