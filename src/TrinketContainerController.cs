/*
 * Keeps a row of trinket objects under this transform. Each added trinket, whether loaded from
 * Resources by name or passed in, is parented here and placed by its index with zero rotation and
 * scale 80; Start adds the "Chicken Bone" trinket.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TrinketContainerController : MonoBehaviour {

    public List<GameObject> trinkets = new List<GameObject>();

	// Use this for initialization
	void Start () {
        addTrinket("Chicken Bone");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void addTrinket(string _trinket_name)
    {
        // Loads the prefab at "Trinkets/Trinket " plus the name, for example "Trinkets/Trinket
        // Chicken Bone".
        trinkets.Add(Instantiate(Resources.Load("Trinkets/Trinket " + _trinket_name)) as GameObject);
        trinkets[trinkets.Count - 1].transform.SetParent(transform);
		// x = -78 + index × 63.25, so the third trinket (index 2) lands at 48.5.
		trinkets [trinkets.Count - 1].transform.localPosition = new Vector3(-78 + (trinkets.Count - 1) * 63.25f, -50, -0.1f);
        trinkets[trinkets.Count - 1].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        trinkets[trinkets.Count - 1].transform.localScale = new Vector3(80f,80f,80f);
    }

    public void addTrinketObject(GameObject _trinket)
    {
        trinkets.Add(_trinket);
        trinkets[trinkets.Count - 1].transform.SetParent(transform);
		trinkets [trinkets.Count - 1].transform.localPosition = new Vector3(-78 + (trinkets.Count - 1) * 63.25f, -50, -0.1f);
        trinkets[trinkets.Count - 1].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        trinkets[trinkets.Count - 1].transform.localScale = new Vector3(80f, 80f, 80f);
    }
}
