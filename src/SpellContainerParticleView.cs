/*
 * Starts the three scene-assigned particle systems together whenever Play is called.
 */
using UnityEngine;

public class SpellContainerParticleView : BumboElement {

	public ParticleSystem fiberParticles;
	public ParticleSystem paperParticles;
	public ParticleSystem puffParticles;

	public void Play(){
		fiberParticles.Play();
		paperParticles.Play();
		puffParticles.Play();
	}
}
