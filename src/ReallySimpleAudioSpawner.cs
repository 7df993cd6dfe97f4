using UnityEngine;
using System.Collections;
using PathologicalGames;

/// @cond FALSE
/// <summary>
/// This component spawns a new instance of prefab every spawnInterval
/// seconds. It also kicks off music as a test to show spawning in the
/// middle of something and despawning in the middle of something.
/// </summary>
/// @endcond
// ReSharper disable once CheckNamespace
public class ReallySimpleAudioSpawner : MonoBehaviour {
	public AudioSource prefab;
	public AudioSource musicPrefab;
	public float spawnInterval = 2f;
	
	private SpawnPool pool;
	
	
	void Start() {
		// The SpawnPool must be on this same GameObject. Without it, pool is null and every Spawn
		// call fails.
		pool = GetComponent<SpawnPool>();
		
		StartCoroutine(Spawner());
		// Music is optional. Only the repeating spawner runs when no music prefab is set.
		if (musicPrefab != null) StartCoroutine(MusicSpawner());
	}


	IEnumerator MusicSpawner() {
		AudioSource music;

		// Start up music for 2 secs, then remove it completely from the scene
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		pool.Despawn(music.transform);

		// Wait a little longer, then start music, wait 2 secs, and stop the music
		// but don't remove it
		yield return new WaitForSeconds(1); 
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		// Stopping the sound leaves the instance spawned. Only Despawn hands it back to the pool.
		music.Stop();
		
		// Wait a little longer, then spawn the music and stop it again.
		yield return new WaitForSeconds(1);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		music.Stop();
	}
	

	IEnumerator Spawner() {
		while (true) {
			// Each instance takes this object's current position and rotation.
			AudioSource inst = pool.Spawn(prefab, transform.position, transform.rotation);
			// Example of how you can change properties of a spawned
			// instance.
			inst.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}

}
