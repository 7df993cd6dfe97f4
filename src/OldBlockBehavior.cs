using UnityEngine;

/// <summary>
/// This component has only empty handlers, so attaching it adds no behaviour.
/// </summary>
public class OldBlockBehavior : MonoBehaviour
{
    

    void FixedUpdate()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown() {
        
    }
}
