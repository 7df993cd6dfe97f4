// Stand-in for UnityEngine.Resources: assets the host registered under a path (no files are read).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host API: a GameObject registered here becomes an asset (a prefab) with its children.
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null && !go.isAsset)
			{
				foreach (GameObject g in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)) g.isAsset = true;
			}
			assets[path] = asset;
		}

		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type systemTypeInstance) { Object o = Load(path); return systemTypeInstance.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}
}
