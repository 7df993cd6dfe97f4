using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

// Runs the game from its start (the host program) with the player's commands and returns what it
// printed. Each run gets its own save folder unless one is given. Also the game scene built in the
// test process as the host builds it, and what the tests read off the screen.
static class Play
{
	// From the intro to the first room of a run as the Brave: a player past the tutorial, and a new
	// player (who leaves the tutorial by its exit card).
	public const string StartRun = "click Intro Paper; wait 3; key Space; wait 2; click Start Game; wait 2; click Choose Bumbo; wait 15";
	public const string StartFirstRun = "click Intro Paper; wait 3; click Spell 6; wait 3; key Space; wait 2; click Start Game; wait 2; click Choose Bumbo; wait 15";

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

	// A new folder holding a copy of the files of this one (none if null).
	public static string Copy(string folder)
	{
		string to = NewSaveFolder();
		Directory.CreateDirectory(to);
		if (folder != null) foreach (string f in Directory.GetFiles(folder)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
		return to;
	}

	// A save folder holding a progression (as the game writes it) and the PlayerPrefs lines given.
	public static string SaveWith(Action<Progression> change, params string[] prefs)
	{
		string dir = NewSaveFolder();
		Progression p = new Progression();
		change(p);
		InFolder(dir, () => ProgressionController.SaveProgression(p));
		File.WriteAllLines(Path.Combine(dir, "playerprefs.txt"), prefs);
		return dir;
	}

	public static Progression Load(string dir)
	{
		Progression p = null;
		InFolder(dir, () => p = ProgressionController.LoadProgression());
		return p;
	}

	static void InFolder(string dir, Action act)
	{
		string old = Environment.GetEnvironmentVariable("BUMBO_PERSISTENT_PATH");
		Environment.SetEnvironmentVariable("BUMBO_PERSISTENT_PATH", dir);
		act();
		Environment.SetEnvironmentVariable("BUMBO_PERSISTENT_PATH", old);
	}

	static Process Host(string saveFolder, string args, string dataFolder, StringBuilder errors)
	{
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll") + " " + args);
		psi.RedirectStandardInput = psi.RedirectStandardOutput = psi.RedirectStandardError = true;
		psi.Environment["BUMBO_DATA_PATH"] = dataFolder ?? DataPath;
		psi.Environment["BUMBO_PERSISTENT_PATH"] = saveFolder ?? NewSaveFolder();
		psi.Environment["BUMBO_SEED"] = "1";
		Process p = Process.Start(psi);
		p.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
		p.BeginErrorReadLine();
		return p;
	}

	// What the last run wrote to standard error (the host prints exceptions there).
	public static string Errors;

	public static string Run(string commands, string saveFolder = null, string args = "", string dataFolder = null)
	{
		StringBuilder errors = new StringBuilder();
		using (Process p = Host(saveFolder, args, dataFolder, errors))
		{
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit(300000);
			p.WaitForExit();
			Errors = errors.ToString();
			return output;
		}
	}

	// The host as the player plays it: each batch of commands, then the screen it printed.
	public sealed class Session : IDisposable
	{
		readonly Process p;
		public readonly StringBuilder Errors = new StringBuilder();

		public Session(string save) { p = Host(save, "", null, Errors); }

		// An unknown command answers with the command list: the end of the batch.
		public string Do(string commands)
		{
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\nsync\n");
			p.StandardInput.Flush();
			StringBuilder screen = new StringBuilder();
			for (string l; (l = p.StandardOutput.ReadLine()) != null && !l.StartsWith("commands:");) screen.AppendLine(l);
			return screen.ToString();
		}

		public void Dispose() { p.StandardInput.Close(); p.WaitForExit(); }
	}

	// What each "look" printed, in order.
	public static string[] Looks(string screen)
	{
		return ("\n" + screen).Split("\n> ").Where(c => c.StartsWith("look")).Select(c => c.Contains('\n') ? c.Substring(c.IndexOf('\n') + 1) : "").ToArray();
	}

	// The text shown by the named object, or null.
	public static string Text(string look, string name)
	{
		Match m = Regex.Match(look, "\\] " + Regex.Escape(name) + "  \"([^\"]*)\"");
		return m.Success ? m.Groups[1].Value : null;
	}

	// The health of all the enemies shown.
	public static int Health(string screen)
	{
		return Regex.Matches(screen, "healthText  \"(\\d+)\"").Sum(m => int.Parse(m.Groups[1].Value));
	}

	// The board as the screen shows it: tile types and block ids by column and row.
	public class Board
	{
		public string[,] type = new string[9, 4];
		public string[,] id = new string[9, 4];
		public int Count;

		public Board(string screen)
		{
			MatchCollection m = Regex.Matches(screen, "\\[(\\d+)\\] Block\\(Clone\\)  @(\\d+),(\\d+)\\n\\s*\\[\\d+\\] Tile (\\w+)");
			int[] xs = m.Select(b => int.Parse(b.Groups[2].Value)).Distinct().OrderBy(v => v).ToArray();
			int[] ys = m.Select(b => int.Parse(b.Groups[3].Value)).Distinct().OrderBy(v => v).ToArray();
			foreach (Match b in m)
			{
				int x = Array.IndexOf(xs, int.Parse(b.Groups[2].Value)), y = Array.IndexOf(ys, int.Parse(b.Groups[3].Value));
				if (x > 8 || y > 3) continue;
				type[x, y] = b.Groups[4].Value;
				id[x, y] = b.Groups[1].Value;
				Count++;
			}
		}

		// Row y (or column x) moved k places, wrapping round.
		public string[,] Moved(bool row, int i, int k)
		{
			string[,] t = (string[,])type.Clone();
			for (int j = 0; j < (row ? 9 : 4); j++)
				if (row) t[(j + k + 9) % 9, i] = type[j, i]; else t[i, (j + k + 4) % 4] = type[i, j];
			return t;
		}

		// The types of the lines of four or more (a column is four high).
		public static List<string> Matches(string[,] t)
		{
			List<string> found = new List<string>();
			for (int y = 0; y < 4; y++)
				for (int x = 0, n = 1; x < 9; x++, n = x < 9 && t[x, y] == t[x - 1, y] ? n + 1 : 1)
					if (n == 4 && t[x, y] != "Wild") found.Add(t[x, y]);
			for (int x = 0; x < 9; x++)
				if (t[x, 0] == t[x, 1] && t[x, 1] == t[x, 2] && t[x, 2] == t[x, 3] && t[x, 0] != "Wild") found.Add(t[x, 0]);
			return found;
		}

		// Every drag of one tile along a row or a column, and the board it leaves.
		public IEnumerable<(bool row, int i, int k, string[,] after)> Drags()
		{
			for (int y = 0; y < 4; y++)
				for (int k = -4; k <= 4; k++)
					if (k != 0) yield return (true, y, k, Moved(true, y, k));
			for (int x = 0; x < 9; x++)
				for (int k = -2; k <= 2; k++)
					if (k != 0) yield return (false, x, k, Moved(false, x, k));
		}

		// The command that drags a tile k places along row (column) i.
		public string Drag((bool row, int i, int k, string[,] after) d)
		{
			int a = Math.Max(0, -d.k);
			return d.row ? "drag " + id[a, d.i] + " " + id[a + d.k, d.i] : "drag " + id[d.i, a] + " " + id[d.i, a + d.k];
		}

		public static Board Of(string[,] t) { return new Board("") { type = t }; }

		public static bool Same(string[,] a, string[,] b) { return a.Cast<string>().SequenceEqual(b.Cast<string>()); }
	}

	// ---- in the test process ----

	// What the frames threw and the game wrote to standard error.
	public static readonly StringWriter Log = new StringWriter();

	// The objects of the last run go (no later frame starts them).
	public static void Clear()
	{
		foreach (GameObject go in Engine.AllObjects.ToArray()) if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
		DG.Tweening.DOTween.KillAll();
	}

	// A fresh run as the host starts one (a new program: nothing of the last run is kept), on floor 1
	// as the Brave, waiting for the player in the first room.
	public static BumboApplication NewRun(string saveFolder = null)
	{
		Console.SetError(Log);
		Log.GetStringBuilder().Clear();
		Clear();
		Environment.SetEnvironmentVariable("BUMBO_PERSISTENT_PATH", saveFolder ?? NewSaveFolder());
		Environment.SetEnvironmentVariable("BUMBO_DATA_PATH", DataPath);
		PlayerPrefs.SetInt("BUMBO_TUTORIAL", 0);
		PlayerPrefs.SetInt("BUMBO_TYPE", 0);
		UnityEngine.Random.InitState(1);
		var build = typeof(Blank).Assembly.GetType("Scenes").GetMethod("Build");
		Engine.SceneBuilder = n => build.Invoke(null, new object[] { n });
		Engine.LoadScene("bumbo_proto3");
		BumboApplication app = GameObject.FindGameObjectWithTag("Application").GetComponent<BumboApplication>();
		Frames(30f, () => app.model.bumboEvent is IdleEvent);
		return app;
	}

	// Frames until told to stop (at most the given seconds).
	public static void Frames(float seconds, Func<bool> until = null)
	{
		for (int i = 0; i < seconds / Engine.Step && (until == null || !until()); i++)
		{
			try { Engine.Frame(); }
			catch (Exception e) { Log.WriteLine("exception: " + e); }
		}
	}

	public static void Click(Component c) { Click(c.gameObject); }

	public static void Click(GameObject go)
	{
		Engine.MouseDown(go);
		Frames(Engine.Step);
		Engine.MouseUp();
		Frames(Engine.Step);
	}
}
