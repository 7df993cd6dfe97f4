using UnityEngine;

public class EndTurnController : MonoBehaviour
{
    GodController g;
    // Start is called before the first frame update
    void Start()
    {
        g = GameObject.Find("Global").GetComponent<GodController>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseDown()
    {
        // OnMouseDown needs a collider. The status change goes through SendMessage by method name.
        g.SendMessage("changeStatus", "start enemy turn");
    }


}
