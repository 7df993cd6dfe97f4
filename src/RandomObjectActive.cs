using UnityEngine;

/// <summary>
/// Each time this is enabled, exactly one entry of choose_from_objects is made active and all the
/// others are hidden.
/// </summary>
public class RandomObjectActive : MonoBehaviour
{
    public GameObject[] choose_from_objects;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnEnable()
    {
        // Random.Range with int arguments excludes the max, so every index can be picked. An empty
        // array returns 0 and the loop below does nothing.
        int _chosen_one = Random.Range(0, choose_from_objects.Length);
        for (int i = 0; i < choose_from_objects.Length; i++)
        {
            if (i == _chosen_one)
                choose_from_objects[i].SetActive(true);
            else
                choose_from_objects[i].SetActive(false);
        }
    }
}
