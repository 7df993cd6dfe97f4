// The start: plays Unity's part for the game in src/. It builds the first scene (the intro), runs
// the frame loop on the simulated clock, builds each scene the game loads, reads the player's
// commands from standard input and prints the screen.
//   dotnet run --project host                       the game, from the intro
//   dotnet run --project host -- roomdata <whatToDo> <importFile> <exportFile>   the room-data tool
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(args.Length > 0 && args[0] == "roomdata" ? Scenes.RoomData(args.Skip(1).ToArray()) : "intro");
		Frames(1);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			string arg = string.Join(" ", w.Skip(1));
			switch (w[0])
			{
				case "look": Look(arg); break;
				case "click": Click(Target(arg)); break;
				case "drag": Drag(Target(w.Length > 1 ? w[1] : ""), Target(w.Length > 2 ? w[2] : "")); break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(arg, true, out key)) { Engine.PressKey(key); Frames(1); }
					else Console.WriteLine("no key " + arg);
					break;
				case "wait":
					float s;
					if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) Frames((int)Math.Ceiling(s / Engine.Step));
					break;
				case "quit": return 0;
				default: Console.WriteLine("commands: look [name], click <id|name>, drag <id> <id>, key <KeyCode>, wait <seconds>, quit"); break;
			}
		}
		return 0;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++)
		{
			try { Engine.Frame(); }
			catch (Exception e) { Console.Error.WriteLine("exception: " + e); }
		}
	}

	// An active object by instance id, else by name (exact first, then a part of it).
	static GameObject Target(string s)
	{
		int id;
		GameObject[] live = Engine.AllObjects.Where(g => g.activeInHierarchy).ToArray();
		GameObject go = int.TryParse(s, out id) ? live.FirstOrDefault(g => g.GetInstanceID() == id)
			: live.FirstOrDefault(g => g.name == s) ?? live.FirstOrDefault(g => s != "" && g.name.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0);
		if (go == null) Console.WriteLine("nothing active called " + s);
		return go;
	}

	// Presses and releases the mouse on the object; a UI button answers with its onClick.
	static void Click(GameObject go)
	{
		if (go == null) return;
		Engine.MouseDown(go);
		Frames(1);
		Engine.MouseUp();
		Button b = go.GetComponent<Button>();
		// As in Unity, an exception in a click handler is logged, the game goes on.
		try
		{
			if (b != null && b.enabled) b.onClick.Invoke();
			foreach (UnityEngine.EventSystems.IPointerClickHandler h in go.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>()) h.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
		}
		catch (Exception e) { Console.Error.WriteLine("exception: " + e); }
		Frames(1);
	}

	// Presses on one object, moves the mouse to the other's screen point over ten frames, releases.
	static void Drag(GameObject from, GameObject to)
	{
		if (from == null || to == null || Camera.main == null) return;
		// Both points are taken before the press: what is dragged may carry the other one along.
		Vector3 a = Camera.main.WorldToScreenPoint(from.transform.position), b = Camera.main.WorldToScreenPoint(to.transform.position);
		Engine.MouseDown(from);
		Frames(1);
		for (int i = 1; i <= 10; i++)
		{
			Engine.MouseMove(Vector3.Lerp(a, b, i / 10f));
			Frames(1);
		}
		Engine.MouseUp();
		Frames(1);
	}

	// The screen: active objects as a tree (id, name, visible text); with a name, only the trees of
	// the objects whose name contains it.
	static void Look(string filter)
	{
		foreach (GameObject go in Engine.AllObjects.Where(g => g.activeInHierarchy && g.transform.parent == null).ToArray())
			Print(go.transform, 0, filter);
	}

	static void Print(Transform t, int depth, string filter)
	{
		bool match = filter == "" || t.name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
		bool shown = false;
		if (match)
		{
			string text = string.Join(" | ", t.GetComponents<Component>().Select(Text).Where(x => !string.IsNullOrEmpty(x)));
			// A clickable object (an enabled collider) shows where it is on the screen.
			bool click = t.GetComponents<Collider>().Any(c => c.enabled);
			string at = click && Camera.main != null ? "  @" + Screen(t.position) : "";
			// Blank art placeholders are listed only when they show or take something.
			shown = t.GetComponent<Blank>() == null || text != "" || click;
			if (shown) Console.WriteLine(new string(' ', 2 * depth) + "[" + t.gameObject.GetInstanceID() + "] " + t.name + at + (text == "" ? "" : "  \"" + text.Replace("\n", "\\n") + "\""));
		}
		foreach (Transform c in t)
			if (c.gameObject.activeSelf) Print(c, shown ? depth + 1 : depth, match ? "" : filter);
	}

	static string Screen(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y);
	}

	// Visible text, the frame a textured object shows (its main texture offset, when not 0,0) and a
	// playing video.
	static string Text(Component c)
	{
		if (c is MeshRenderer && ((MeshRenderer)c).sharedMaterial != null && ((MeshRenderer)c).sharedMaterial.mainTextureOffset != Vector2.zero)
			return "frame " + ((MeshRenderer)c).sharedMaterial.mainTextureOffset.x.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "," + ((MeshRenderer)c).sharedMaterial.mainTextureOffset.y.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
		if (c is TMPro.TMP_Text && ((TMPro.TMP_Text)c).enabled) return ((TMPro.TMP_Text)c).text;
		if (c is Text && ((Text)c).enabled) return ((Text)c).text;
		if (c is TextMesh) return ((TextMesh)c).text;
		if (c is UnityEngine.Video.VideoPlayer && ((UnityEngine.Video.VideoPlayer)c).isPlaying) return "video " + ((UnityEngine.Video.VideoPlayer)c).clip.name + " frame " + ((UnityEngine.Video.VideoPlayer)c).frame;
		return null;
	}
}
