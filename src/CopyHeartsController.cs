/*
 * Makes this object's eight children copy the local position and rotation of the matching children
 * of realHearts every frame. For each child it also copies the transform and active state of
 * sub-children 2 and 3. Both hierarchies need at least eight children, each with at least four
 * sub-children, or GetChild throws.
 */
using UnityEngine;

public class CopyHeartsController : MonoBehaviour
{
    /// <summary>
    /// The hierarchy this object follows; it must be assigned before the first Update.
    /// </summary>
    public GameObject realHearts;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The count is fixed at 8; any further children are not copied.
        for(int i = 0; i < 8; i ++)
        {
            transform.GetChild(i).transform.localPosition = realHearts.transform.GetChild(i).transform.localPosition;
            transform.GetChild(i).transform.localRotation = realHearts.transform.GetChild(i).transform.localRotation;
            // Only sub-children 2 and 3 are synced; sub-children 0 and 1 keep their own transforms
            // and active state.
            transform.GetChild(i).transform.GetChild(2).gameObject.transform.localPosition = realHearts.transform.GetChild(i).transform.GetChild(2).gameObject.transform.localPosition;
            transform.GetChild(i).transform.GetChild(2).gameObject.transform.localRotation = realHearts.transform.GetChild(i).transform.GetChild(2).gameObject.transform.localRotation;
            transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(realHearts.transform.GetChild(i).transform.GetChild(2).gameObject.activeSelf);
            transform.GetChild(i).transform.GetChild(3).gameObject.transform.localPosition = realHearts.transform.GetChild(i).transform.GetChild(3).gameObject.transform.localPosition;
            transform.GetChild(i).transform.GetChild(3).gameObject.transform.localRotation = realHearts.transform.GetChild(i).transform.GetChild(3).gameObject.transform.localRotation;
            transform.GetChild(i).transform.GetChild(3).gameObject.SetActive(realHearts.transform.GetChild(i).transform.GetChild(3).gameObject.activeSelf);
        }
    }
}
