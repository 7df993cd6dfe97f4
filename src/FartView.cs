/*
 * Starts every listed particle system at the same time when Play is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FartView : MonoBehaviour {

	public ParticleSystem[] particleSystems;

	public void Play() {
		for (int i = 0; i < particleSystems.Length; i++) {
			particleSystems [i].Play ();
		}
	}
}
