using UnityEngine;

public class ParticleContainerController : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the container once all its child effects are gone. This is checked every frame.
		if(transform.childCount == 0){
			Destroy(gameObject);
		}
	}
}
