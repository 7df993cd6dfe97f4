/*
 * Shows one random splat object, hides the others, and randomly mirrors the shown one.
 */
using UnityEngine;

public class SplatView : MonoBehaviour
{
	public GameObject[] splatObjects;

	// Use this for initialization
	public void Init ()
	{
		int randomIndex = Random.Range (0, splatObjects.Length);
		for (short i = 0; i < splatObjects.Length; i++) {
			splatObjects [i].SetActive (i == randomIndex);

			if (i == randomIndex) {
				// Integer Random.Range excludes its maximum, so this gives 0 or 1, mapped to scale
				// -1 or 1.
				int scaleX = Random.Range (0, 2);
				
				if (scaleX == 0) {
					scaleX = -1;
				}
				
				splatObjects [i].transform.localScale = new Vector3 (scaleX, 1, 1);
			}
		}
	}
}
