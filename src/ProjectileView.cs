/*
 * Shows one randomly chosen projectile object and hides the rest; an empty array leaves nothing
 * changed.
 */
using UnityEngine;

public class ProjectileView : MonoBehaviour {

    public GameObject[] projectileObjects;

	public void SetObject() {
        int objectSelection = Random.Range(0, projectileObjects.Length);
        for (short i = 0; i < projectileObjects.Length; i++) {
            projectileObjects[i].SetActive(i == objectSelection);
        }
    }
}
