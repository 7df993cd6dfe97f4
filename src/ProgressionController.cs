using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Saves and loads the player's Progression as a ProgressionData file in Application.persistentDataPath.
/// </summary>
public class ProgressionController
{
	private static string SavePath
	{
		get { return Application.persistentDataPath + "/progression.dat"; }
	}

	// With no save yet, a fresh progression.
	public static Progression LoadProgression()
	{
		if (!File.Exists(SavePath))
		{
			return new Progression();
		}
		BinaryFormatter bf = new BinaryFormatter();
		using (Stream st = File.Open(SavePath, FileMode.Open, FileAccess.Read, FileShare.Read))
		{
			return new Progression((ProgressionData)bf.Deserialize(st));
		}
	}

	// FileMode.Create truncates, so the whole progression is rewritten each time.
	public static void SaveProgression(Progression _progression)
	{
		BinaryFormatter bf = new BinaryFormatter();
		Directory.CreateDirectory(Application.persistentDataPath);
		using (Stream stream = File.Open(SavePath, FileMode.Create))
		{
			bf.Serialize(stream, new ProgressionData(_progression));
		}
	}
}
