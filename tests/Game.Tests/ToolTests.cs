using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The tutorial, the debug menu, the room data tool and the sound import.
public class ToolTests
{
	// From the intro through the tutorial's exit card and the title into a floor 1 room.
	const string ToFloor1 = Play.StartFirstRun + "; ";

	static List<EnemyLayout> Layouts(string file)
	{
		using (Stream s = File.OpenRead(file)) return ((LayoutSaveData)new BinaryFormatter().Deserialize(s)).rooms;
	}

	static string Flat(List<EnemyLayout> rooms)
	{
		return string.Join("|", rooms.Select(r => r.difficulty + ":" + string.Join(",", r.groundEnemies.SelectMany(x => x)) + "/" + string.Join(",", r.airEnemies.SelectMany(x => x))));
	}

	// The tile shown at a screen point of the board, from a "look Puzzle".
	static string At(string screen, int x, int y)
	{
		return Regex.Matches(screen, @"\[(\d+)\] Block\(Clone\)  @" + x + "," + y).Cast<Match>().Last().Groups[1].Value;
	}

	static string Drag(string screen, int x1, int y1, int x2, int y2) { return "drag " + At(screen, x1, y1) + " " + At(screen, x2, y2) + "; "; }

	[Fact]
	public void TheTutorialRunsItsFourLessonsAndEndsSavedAtTheTitle()
	{
		string save = Play.NewSaveFolder();
		// Lesson 1: a row slid three places brings a fourth bone to the column of three.
		string cmds = "click Intro Paper; wait 3; ";
		string s = Play.Run(cmds + "look Puzzle");
		cmds += Drag(s, 1060, 413, 910, 413) + "wait 3; click Column 2; wait 5; ";
		// Lesson 2: two column moves line five teeth up.
		s = Play.Run(cmds + "look Tutorial(Clone); look Puzzle");
		Assert.Contains("凑齐5颗牙齿", s);
		cmds += Drag(s, 960, 313, 960, 363) + "wait 2; " + Drag(s, 860, 463, 860, 363) + "wait 3; click Column 2; wait 5; ";
		// Lesson 3: one row move makes a tooth and a bone combo; two hits kill the teacher.
		s = Play.Run(cmds + "look Tutorial(Clone); look Puzzle");
		Assert.Contains("试试连击吧", s);
		cmds += Drag(s, 760, 313, 960, 313) + "wait 6; click Column 2; wait 6; click Column 2; wait 6; ";
		// Lesson 4 in the next room: the board is locked (a drag spends nothing), the exit card ends it.
		s = Play.Run(cmds + "look Tutorial(Clone); drag Block(Clone) Spell 1; wait 1; look Action Points; click Spell 6; wait 3; key Space; wait 2; look Main Menu", save);
		Assert.Contains("点击出口", s);
		Assert.Single(Regex.Matches(s, "action_point_objects"));
		Assert.Contains("Start Game", s);
		// Saved: the next start skips the tutorial and goes to the title.
		s = Play.Run("click Intro Paper; wait 3; look Tutorial(Clone); key Space; wait 2; look Main Menu", save);
		Assert.DoesNotContain("] Tutorial(Clone)", s);
		Assert.Contains("Start Game", s);
		Assert.DoesNotContain("exception", Play.Errors);
	}

	[Fact]
	public void PDuringAFightOpensTheDebugMenuWhoseButtonsAct()
	{
		string data = Play.Copy(Play.DataPath);
		int rooms = Layouts(Path.Combine(data, "layouts_floor_1.dat")).Count;
		string s = Play.Run(ToFloor1 + "key P; wait 1; look Debug Menu; click Max Out Coins; wait 1; look Money Count; " +
			"key P; wait 1; click Save New Room; wait 1; key P; wait 1; click Load Room; wait 1; click Exit; key P; wait 1; click Load Room; wait 1; look Debug Room List", null, "", data);
		Assert.Contains("Save New Room", s);
		Assert.Contains("\"999\"", s);
		List<EnemyLayout> saved = Layouts(Path.Combine(data, "layouts_floor_1.dat"));
		Assert.Equal(rooms + 1, saved.Count);
		// The list, opened twice, shows each room once, the new one last.
		Assert.Single(Regex.Matches(s, "Room 0 \\("));
		Assert.Contains("Room " + rooms + " (", s);
		Assert.DoesNotContain("exception", Play.Errors);
	}

	[Fact]
	public void DeleteRoomDeletesEachRowClickedInARow()
	{
		string data = Play.Copy(Play.DataPath);
		List<EnemyLayout> before = Layouts(Path.Combine(data, "layouts_floor_1.dat"));
		Play.Run(ToFloor1 + "key P; wait 1; click Delete Room; wait 1; click Room Row(Clone); wait 1; click Room Row(Clone); wait 1", null, "", data);
		// The first row, then the one first after it: the first two rooms go.
		Assert.Equal(Flat(before.Skip(2).ToList()), Flat(Layouts(Path.Combine(data, "layouts_floor_1.dat"))));
		Assert.DoesNotContain("exception", Play.Errors);
	}

	[Fact]
	public void TheRoomEditorPlacesAnEnemyAndSaveRoomWritesTheLayout()
	{
		string data = Play.Copy(Play.DataPath);
		string s = Play.Run(ToFloor1 + "key P; wait 1; click Edit Room; wait 1; click Pooter; click Air 1,1; click Done; click Apply; wait 2; look Enemies Pool; key P; wait 1; click Save Room; wait 1", null, "", data);
		Assert.Contains("Pooter(Clone)", s);
		List<EnemyLayout> before = Layouts(Path.Combine(Play.DataPath, "layouts_floor_1.dat")), after = Layouts(Path.Combine(data, "layouts_floor_1.dat"));
		int changed = Enumerable.Range(0, before.Count).Single(i => Flat(before.GetRange(i, 1)) != Flat(after.GetRange(i, 1)));
		Assert.Equal(EnemyName.Pooter, after[changed].airEnemies[1][1]);
		Assert.DoesNotContain("exception", Play.Errors);
	}

	[Fact]
	public void TheRoomDataToolWritesTheEnemyKey()
	{
		string data = Play.Copy(null);
		string s = Play.Run("look Log", null, "roomdata SaveEnemyKey - key.csv", data);
		Assert.Contains(data + "/key.csv\" Updated.", s);
		string[] key = File.ReadAllLines(Path.Combine(data, "key.csv"));
		Assert.Equal("1,Arsemouth,", key[3]);
		Assert.Equal("17,WillOWisp,", key.Last());
	}

	[Fact]
	public void ACsvRoundTripKeepsTheRooms()
	{
		string data = Play.Copy(Play.DataPath);
		Play.Run("", null, "roomdata ExportCSV layouts_floor_2.dat out.csv", data);
		Assert.Equal(File.ReadAllText(Path.Combine(data, "layouts_floor_2.csv")), File.ReadAllText(Path.Combine(data, "out.csv")));
		Play.Run("", null, "roomdata ImportCSV out.csv back.dat", data);
		Assert.Equal(Flat(Layouts(Path.Combine(data, "layouts_floor_2.dat"))), Flat(Layouts(Path.Combine(data, "back.dat"))));
	}

	[Fact]
	public void BuildRoomsByTemplateGivesALayoutPerEnemyChoice()
	{
		string data = Play.Copy(null);
		// Two templates: a fixed one (poop and stone on the top row) and one with a ground and an
		// air slot; each takes every pairing of the 12 ground and 3 air enemies of the tool's key.
		File.WriteAllText(Path.Combine(data, "t.csv"), "p,0,s,,0,0,0\n0,0,0,,0,0,0\n0,0,0,,0,0,0\n\n0,1,0,,0,0,0\n0,0,0,,0,1,0\n1,0,1,,0,0,0\n");
		string s = Play.Run("look Log", null, "roomdata BuildRoomsByTemplate t.csv t.dat", data);
		Assert.Contains("/t.dat\" Updated.", s);
		List<EnemyLayout> rooms = Layouts(Path.Combine(data, "t.dat"));
		Assert.Equal(72, rooms.Count);
		Assert.Equal(new[] { EnemyName.Shit, EnemyName.None, EnemyName.Stone }, rooms[0].groundEnemies[2]);
		EnemyLayout last = rooms[71];
		Assert.Equal(last.groundEnemies[2][1], last.groundEnemies[0][0]);
		Assert.Equal(EnemyName.WillOWisp, last.airEnemies[1][1]);
		Assert.Equal(EnemyName.Tado, last.groundEnemies[0][2]);
	}

	[Fact]
	public void BuildRoomsByTemplateTakesBlocksThatAllUseEnemies()
	{
		string data = Play.Copy(null);
		// One block with a ground and an air slot: no block uses none.
		File.WriteAllText(Path.Combine(data, "t.csv"), "0,1,0,,0,0,0\n0,0,0,,0,1,0\n1,0,1,,0,0,0\n");
		Assert.Contains("/t.dat\" Updated.", Play.Run("look Log", null, "roomdata BuildRoomsByTemplate t.csv t.dat", data));
		Assert.Equal(36, Layouts(Path.Combine(data, "t.dat")).Count);
	}

	[Theory]
	[InlineData("Bogus a b", "Error: No Operation Selected.")]
	[InlineData("ImportCSV layouts_floor_1.csv", "Error: Must Fill Export File Name.")]
	public void TheRoomDataToolSaysWhatIsMissing(string settings, string message)
	{
		Assert.Contains(message, Play.Run("look Log", null, "roomdata " + settings));
	}

	[Fact]
	public void ImportedSoundsReplaceTheBuiltInOnesInNumberOrder()
	{
		string data = Play.Copy(null), old = Environment.GetEnvironmentVariable("BUMBO_DATA_PATH");
		Directory.CreateDirectory(Path.Combine(data, "ImportSounds"));
		// _1 and _2 load; _4 is past the gap and stays out.
		foreach (string f in new[] { "puzzle_slide_1", "puzzle_slide_2", "puzzle_slide_4", "clear_room_1" }) File.WriteAllBytes(Path.Combine(data, "ImportSounds", f + ".ogg"), new byte[0]);
		GameObject go = new GameObject("Sounds");
		try
		{
			Environment.SetEnvironmentVariable("BUMBO_DATA_PATH", data);
			go.AddComponent<AudioSource>();
			SoundsView sounds = go.AddComponent<SoundsView>();
			sounds.movePiece = new List<AudioClip> { new AudioClip { name = "built-in" } };
			sounds.bumboHurt = new List<AudioClip> { new AudioClip { name = "built-in" } };
			sounds.Init();
			for (int i = 0; i < 3; i++) Engine.Frame();
			Assert.Equal(new[] { "MovePiece", "MovePiece" }, sounds.movePiece.Select(c => c.name));
			Assert.Equal("built-in", sounds.bumboHurt.Single().name);
			sounds.PlaySound(SoundsView.SoundName.ClearRoom);
		}
		finally
		{
			Environment.SetEnvironmentVariable("BUMBO_DATA_PATH", old);
			UnityEngine.Object.DestroyImmediate(go);
		}
	}
}
