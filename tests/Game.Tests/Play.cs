using System;
using System.Diagnostics;
using System.IO;

// Runs the game from its start (the host program) with the player's commands and returns what it
// printed. Each run gets its own save folder unless one is given.
static class Play
{
	public static string DataPath
	{
		get
		{
			if (Environment.GetEnvironmentVariable("BUMBO_DATA_PATH") != null) return Environment.GetEnvironmentVariable("BUMBO_DATA_PATH");
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "data", "enemyinfo.txt"))) dir = Path.GetDirectoryName(dir);
			return Path.Combine(dir, "data");
		}
	}

	public static string NewSaveFolder()
	{
		return Path.Combine(Path.GetTempPath(), "bumbo-tests-" + Guid.NewGuid());
	}

	// What the last run wrote to standard error (the host prints exceptions there).
	public static string Errors;

	public static string Run(string commands, string saveFolder = null, string args = "", string dataFolder = null)
	{
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll") + " " + args);
		psi.RedirectStandardInput = psi.RedirectStandardOutput = true;
		psi.RedirectStandardError = true;
		psi.Environment["BUMBO_DATA_PATH"] = dataFolder ?? DataPath;
		psi.Environment["BUMBO_PERSISTENT_PATH"] = saveFolder ?? NewSaveFolder();
		psi.Environment["BUMBO_SEED"] = "1";
		using (Process p = Process.Start(psi))
		{
			System.Text.StringBuilder errors = new System.Text.StringBuilder();
			p.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
			p.BeginErrorReadLine();
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit(300000);
			p.WaitForExit();
			Errors = errors.ToString();
			return output;
		}
	}
}
