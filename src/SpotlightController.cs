using UnityEngine;

public class SpotlightController : MonoBehaviour {

		public GameObject god;	// get to GodController.cs

		// Use this for initialization
		void Start () {	
		}
		
		// Update is called once per frame
		void Update () {			
		}

		public void nowHighlightingEnemies(){
			// Passes false to nextState on the GodController attached to god.
			god.GetComponent<GodController>().nextState(false);
		}
}
