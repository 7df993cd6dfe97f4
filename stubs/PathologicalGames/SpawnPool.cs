// Stand-in for PathologicalGames' SpawnPool: a component holding prefabs by name; Spawn reuses a
// despawned instance of the prefab or instantiates a new one, Despawn deactivates an instance and
// keeps it for reuse. Also SpawnPoolAttribute (marks a string field holding a pool name).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		/// <summary>
		/// The name in PoolManager.Pools. Left empty, Awake takes the GameObject's name without
		/// "Pool" and "(Clone)".
		/// </summary>
		public string poolName = "";

		/// <summary>
		/// The prefabs this pool spawns; Spawn(string) finds one by its name.
		/// </summary>
		public List<Transform> prefabs = new List<Transform>();

		private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		private readonly List<Transform> spawned = new List<Transform>();
		private readonly List<Transform> despawned = new List<Transform>();

		private void Awake()
		{
			if (poolName == "") poolName = name.Replace("Pool", "").Replace("(Clone)", "");
			PoolManager.Pools.Register(this);
		}

		private void OnDestroy()
		{
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this) PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(string prefabName)
		{
			return Spawn(PrefabNamed(prefabName));
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			return Spawn(PrefabNamed(prefabName), pos, rot);
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity);
		}

		/// <summary>
		/// The instance ends up active, under this pool's transform, at pos and rot (world).
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform inst = despawned.Find(t => t != null && prefabOf[t] == prefab);
			if (inst == null)
			{
				inst = Instantiate(prefab, pos, rot);
				prefabOf[inst] = prefab;
			}
			else
			{
				despawned.Remove(inst);
			}
			inst.SetParent(transform);
			inst.position = pos;
			inst.rotation = rot;
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		/// <summary>
		/// Plays the spawned system; it goes back to the pool once no particle is alive.
		/// </summary>
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			ParticleSystem inst = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
			inst.Play();
			StartCoroutine(DespawnWhenDone(inst.transform, () => !inst.IsAlive(true)));
			return inst;
		}

		public AudioSource Spawn(AudioSource prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity);
		}

		/// <summary>
		/// Plays the spawned source; it goes back to the pool once it stops playing.
		/// </summary>
		public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
		{
			AudioSource inst = Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>();
			inst.Play();
			StartCoroutine(DespawnWhenDone(inst.transform, () => !inst.isPlaying));
			return inst;
		}

		/// <summary>
		/// Deactivates the instance under this pool's transform and keeps it for the next Spawn of
		/// its prefab. An instance this pool did not spawn is left as it is.
		/// </summary>
		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool.");
				return;
			}
			instance.gameObject.SetActive(false);
			instance.SetParent(transform);
			despawned.Add(instance);
		}

		public void Despawn(Transform instance, Transform parent)
		{
			Despawn(instance);
			instance.SetParent(parent);
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		private IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (spawned.Contains(instance)) Despawn(instance);
		}

		private IEnumerator DespawnWhenDone(Transform instance, System.Func<bool> done)
		{
			yield return null;
			while (spawned.Contains(instance) && !done()) yield return null;
			if (spawned.Contains(instance)) Despawn(instance);
		}

		private Transform PrefabNamed(string prefabName)
		{
			Transform prefab = prefabs.Find(p => p.name == prefabName);
			if (prefab == null) throw new KeyNotFoundException("SpawnPool " + poolName + " has no prefab named " + prefabName);
			return prefab;
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SpawnPoolAttribute : System.Attribute
	{
	}
}
