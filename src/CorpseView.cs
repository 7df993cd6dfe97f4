using UnityEngine;

public class CorpseView : MonoBehaviour
{
    private Vector3 originalPosition;

    private float offset;

    // Use this for initialization
    private void Start()
    {
        this.originalPosition = transform.localPosition;

        //random offset for gentle bobbing
        offset = Random.Range(0, (transform.localPosition.x + transform.localPosition.z) * 100 % ((Mathf.PI*2)));
    }

    // Update is called once per frame
    private void Update()
    {
        // Moves in a circle of radius 0.125 on X and Z; one loop is 8π seconds, about 25 s.
        transform.localPosition = originalPosition + new Vector3(Mathf.Sin( (offset+Time.timeSinceLevelLoad) *.25f) * .125f, 0 , Mathf.Cos( (offset+Time.timeSinceLevelLoad) * .25f) * .125f);
    }
                                                                     
}
