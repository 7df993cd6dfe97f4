/*
 * Logs this object's name and the pool's name from OnSpawned and OnDespawned handlers, each
 * receiving the SpawnPool involved.
 */
using UnityEngine;

public class OnSpawnedExample : MonoBehaviour {

    void OnSpawned(PathologicalGames.SpawnPool pool) {
		Debug.Log(
			string.Format(
				"OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.",
				name, pool.poolName
			)
		);
	}

	void OnDespawned(PathologicalGames.SpawnPool pool) {
		Debug.Log(
			string.Format(
				"OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.",
				name, pool.poolName
			)
		);
	}
}
