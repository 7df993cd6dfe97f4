using UnityEngine;
using System.Collections;
using PathologicalGames;

/// @cond FALSE
/// <summary>
/// This component spawns a new instance of prefab every spawnInterval
/// seconds.
/// </summary>
/// @endcond
// ReSharper disable once CheckNamespace
public class ReallySimpleParticleSpawner : MonoBehaviour {
	[SpawnPool]
	public string poolName;

	public ParticleSystem prefab;
	public float spawnInterval = 1;

	
	void Start() {
		StartCoroutine(ParticleSpawner());
	}
	

	IEnumerator ParticleSpawner() {
		while (true) {
			// The pool is looked up by name on every spawn. The name must match an existing pool.
			PoolManager.Pools[poolName].Spawn(
				prefab, transform.position, transform.rotation
			);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
