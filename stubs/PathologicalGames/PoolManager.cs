// Stand-in for PathologicalGames' PoolManager: the static registry of spawn pools by name, with
// delegates run when a pool of a given name registers.
using System.Collections.Generic;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// <summary>
	/// Pools by poolName. The indexer throws KeyNotFoundException for a name no pool registered.
	/// </summary>
	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
		public delegate void OnCreatedDelegate(SpawnPool pool);

		private readonly Dictionary<string, OnCreatedDelegate> onCreatedDelegates = new Dictionary<string, OnCreatedDelegate>();

		/// <summary>
		/// Runs the delegate when a pool of that name registers (not for one registered already).
		/// </summary>
		public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
		{
			OnCreatedDelegate existing;
			onCreatedDelegates.TryGetValue(poolName, out existing);
			onCreatedDelegates[poolName] = existing + createdDelegate;
		}

		/// <summary>
		/// Called by SpawnPool.Awake; a pool of the same name replaces the old one.
		/// </summary>
		internal void Register(SpawnPool pool)
		{
			this[pool.poolName] = pool;
			OnCreatedDelegate created;
			if (onCreatedDelegates.TryGetValue(pool.poolName, out created)) created(pool);
		}
	}
}
