using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour {
	[SpawnPool]
		public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;
	
	IEnumerator Start() {
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];
		ParticleSystem prefab = particleSystemPrefab;
		Vector3 prefabXform = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;
		// This loop never ends. Each pass takes spawnInterval, plus the emitter's full lifetime,
		// plus 2 seconds.
		while (true) {
			yield return new WaitForSeconds(spawnInterval);
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			
			// Ensure the particle life time is completed
			while (emitter.IsAlive(true)) {
				// The emitter is checked only every 3 seconds, so the next spawn can come up to 3
				// seconds after the particles die.
				yield return new WaitForSeconds(3);
			}
			
			// Use particle spam once it's used up a lifetime to demonstrate particle reset on spawn
			ParticleSystem inst = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			// The instance goes back to the pool after 2 seconds, just before the spawn below.
			particlesPool.Despawn(inst.transform, 2);
			yield return new WaitForSeconds(2);
			particlesPool.Spawn(prefab, prefabXform, prefabRot);
		}
	}
}
