using UnityEngine;

public class ManaCostController : MonoBehaviour
{
    public Material[] materials;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setBlockType(int blocktype)
    {
        // Setting sharedMaterial changes no material asset. blocktype must be a valid index into
        // materials.
        GetComponent<Renderer>().sharedMaterial = materials[blocktype];
    }

    public void setManaCost(int cost)
    {
        // The TextMesh on child 0 shows the cost.
        transform.GetChild(0).GetComponent<TextMesh>().text = cost+"";
    }
}
