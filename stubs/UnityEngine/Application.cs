// Stand-in for UnityEngine.Application: data paths from the environment (BUMBO_DATA_PATH,
// BUMBO_PERSISTENT_PATH) with defaults; Quit tells the host through Engine.QuitRequested.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath
		{
			get { return Environment.GetEnvironmentVariable("BUMBO_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data"); }
		}
		public static string persistentDataPath
		{
			get
			{
				return Environment.GetEnvironmentVariable("BUMBO_PERSISTENT_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "bumbo");
			}
		}
		public static void Quit() { Engine.QuitRequested = true; }
	}
}
