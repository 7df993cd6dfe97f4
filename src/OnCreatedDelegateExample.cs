/*
 * In Awake, registers RunMe to run for the "Audio" SpawnPool, which logs that pool's name.
 */
using UnityEngine;

public class OnCreatedDelegateExample : MonoBehaviour {

	void Awake() {
		PathologicalGames.PoolManager.Pools.AddOnCreatedDelegate(
			"Audio",
			new PathologicalGames.SpawnPoolsDict.OnCreatedDelegate(RunMe)
		);
	}

	public void RunMe(PathologicalGames.SpawnPool pool) {
		Debug.Log("Delegate ran for pool " + pool.poolName);
    }
}
