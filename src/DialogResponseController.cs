using UnityEngine;

public class DialogResponseController
    : MonoBehaviour
{

    public string response;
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
    
    /// <summary>
    /// OnMouseDown needs a collider. Passes this button's response string on.
    /// </summary>
    void OnMouseDown()
    {
        g.answerDialog(response);
    }
}
