using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The intro, the title and its character select, the tutorial start and the title menus,
// played from the start through the host; and the saved progression across starts.
public class TitleTests
{
	// The way from the intro to the title's open menu, for a player who finished the tutorial.
	const string ToMenu = "click Intro Paper; wait 2; key Space; wait 2; ";

	static string Prefs(string dir) { return File.ReadAllText(Path.Combine(dir, "playerprefs.txt")); }

	[Fact]
	public void TheIntroEndsIntoTheTutorialOrTheTitleAsTheSaveSays()
	{
		// A new player waits the video out and lands in the tutorial.
		string[] looks = Play.Looks(Play.Run("look Intro Paper; wait 57; look Tutorial("));
		Assert.Contains("video intro frame", looks[0]);
		Assert.Contains("Tutorial(Clone)", looks[1]);
		// A player who finished it clicks the video away and lands on the title.
		looks = Play.Looks(Play.Run("wait 1; click Intro Paper; wait 2; look Title; look Tutorial(", Play.SaveWith(p => p.completedTutorial = true)));
		Assert.Contains("Title Controller", looks[0]);
		Assert.Equal("", looks[1]);
		Assert.DoesNotContain("exception", Play.Errors);
	}

	[Fact]
	public void AnyKeyOpensTheMenuAndAnUnlockedCharacterStartsARun()
	{
		string dir = Play.SaveWith(p => { p.completedTutorial = true; p.unlocks[0] = true; p.braveWins = 2; p.nimbleWins = 1; });
		string[] looks = Play.Looks(Play.Run("click Intro Paper; wait 2; look Main Menu; key Space; wait 2; look Main Menu; click Start Game; wait 1; "
			+ "look Win Sign; look Character Description; click Rotate Left; wait 1; look Win Sign; look Character Description; "
			+ "click Choose Bumbo; wait 6.7; look Loading; wait 7; look Spell 1", dir));
		Assert.Equal("", looks[0]);
		Assert.Contains("Start Game", looks[1]);
		Assert.Contains("\"2 wins\"", looks[2]);
		Assert.Contains("TheBrave", looks[3]);
		Assert.Contains("\"1 win\"", looks[4]);
		Assert.DoesNotContain("2 wins", looks[4]);
		Assert.Contains("TheNimble", looks[5]);
		Assert.Contains("Loading(Clone)", looks[6]);
		Assert.Contains("Mana Gaining Attack", looks[7]);
		Assert.Contains("BUMBO_TYPE=2", Prefs(dir));
		Assert.DoesNotContain("exception", Play.Errors);
	}

	[Fact]
	public void ALockedCharacterCannotBeChosen()
	{
		string dir = Play.SaveWith(p => p.completedTutorial = true);
		string[] looks = Play.Looks(Play.Run(ToMenu + "click Start Game; wait 1; click Rotate Left; wait 1; look Character Description; click Choose Bumbo; wait 8; look Characters", dir));
		Assert.Contains("TheNimble", looks[0]);
		Assert.Contains("\"Locked\"", looks[1]);
		Assert.DoesNotContain("BUMBO_TYPE", Prefs(dir));
	}

	// The save's unlock slots free the characters both where the carousel is built and where the
	// description sign asks (BumboIsUnlocked).
	[Theory]
	[InlineData(0, CharacterSheet.BumboType.TheNimble)]
	[InlineData(1, CharacterSheet.BumboType.TheStout)]
	[InlineData(2, CharacterSheet.BumboType.TheWeird)]
	[InlineData(6, CharacterSheet.BumboType.TheDead)]
	[InlineData(8, CharacterSheet.BumboType.Eden)]
	public void EachUnlockSlotFreesItsOwnCharacter(int slot, CharacterSheet.BumboType type)
	{
		GameObject[] before = Engine.AllObjects.ToArray();
		SelectCharacterView v = new GameObject("Characters").AddComponent<SelectCharacterView>();
		string[] fields = { "brave", "stout", "nimble", "weird", "dead", "empty" };
		for (int i = 0; i < 6; i++)
		{
			BumboSelectView b = new GameObject(fields[i]).AddComponent<BumboSelectView>();
			b.bumboType = (CharacterSheet.BumboType)i;
			typeof(SelectCharacterView).GetField(fields[i]).SetValue(v, b.gameObject);
		}
		v.terribleStickerObject = v.basementStickerObject = v.completeStickerObject = new GameObject();
		v.unlockStickerObject = Enumerable.Range(0, 10).Select(i => new GameObject()).ToArray();
		v.winSignView = new GameObject().AddComponent<WinSignView>();
		v.winSignView.signs = new[] { new GameObject(), new GameObject() };
		Progression p = new Progression();
		p.unlocks[slot] = true;
		v.UpdatePlayable(p);
		for (int i = 0; i < 6; i++)
		{
			CharacterSheet.BumboType t = (CharacterSheet.BumboType)i;
			bool free = t == type || t == CharacterSheet.BumboType.TheBrave;
			Assert.Equal(free, v.BumboIsUnlocked(t));
			if (i > 0) Assert.Equal(free, ((GameObject)typeof(SelectCharacterView).GetField(fields[i]).GetValue(v)).GetComponent<BumboSelectView>().isUnlocked);
		}
		// No frames run here; the objects go so no later frame starts them.
		foreach (GameObject g in Engine.AllObjects.Except(before).ToArray()) UnityEngine.Object.DestroyImmediate(g);
	}

	[Fact]
	public void StartTutorialPlaysFloorZeroAsTheBrave()
	{
		// The last run was the Nimble's; the tutorial still gives the Brave (dexterity 3, not 4).
		string[] looks = Play.Looks(Play.Run(ToMenu + "click Tutorial; wait 3; look Tutorial(; look dexterityText", Play.SaveWith(p => p.completedTutorial = true, "BUMBO_TYPE=2")));
		Assert.Contains("Tutorial(Clone)", looks[0]);
		Assert.Contains("\"3\"", looks[1]);
	}

	[Fact]
	public void TheProgressMenuAndUnlockAllCharacters()
	{
		// The saved counts show on the carousel: the Brave's two win signs.
		string dir = Play.SaveWith(p => { p.completedTutorial = true; p.braveWins = 2; });
		string[] looks = Play.Looks(Play.Run(ToMenu + "click Progress; look Progress Menu; click Back; click Debug; click Unlock All Characters; click Start Game; wait 1; "
			+ "look Win Sign; click Rotate Left; wait 1; click Rotate Left; wait 1; look Character Description; click Choose Bumbo; wait 14; look Spell 1", dir));
		Assert.Contains("Delete Progress", looks[0]);
		Assert.Contains("2 wins", looks[1]);
		Assert.Contains("TheStout", looks[2]);
		Assert.Contains("攻击最远处的敌人 + 击退", looks[3]);
		Assert.Contains("BUMBO_TYPE=1", Prefs(dir));
		// Unlocking all is for this visit only.
		Assert.False(Play.Load(dir).unlocks[1]);
	}

	[Fact]
	public void TheCutsceneMenuPlaysEachCutsceneAndReturnsAndExitEnds()
	{
		// The first cutscene also shows the unlock not shown yet, once, on its paper.
		string dir = Play.SaveWith(p => { p.completedTutorial = true; p.unlocks[0] = true; });
		string[] names = { "Credits Roll", "Mini Credits", "Ending Basement", "Ending Mom", "Ending Final", "Ending Nimble", "Ending Stout", "Ending Weird" };
		string[] scenes = { "credits_roll", "mini_credits", "ending_basement", "ending_mom", "ending_final", "ending_nimble_unlock", "ending_stout_unlock", "ending_weird_unlock" };
		string commands = "click Intro Paper; wait 2; ";
		for (int i = 0; i < 8; i++)
			commands += "key Space; wait 2; click Debug; click Cutscenes; click " + names[i] + "; wait 1; look Cutscene Paper; wait " + (i == 0 ? "22; look Unlock Paper; click Cursor; wait 1; " : "20; ") + "look Title Controller; ";
		string screen = Play.Run(commands + "key Space; wait 2; click Exit; look", dir);
		string[] looks = Play.Looks(screen);
		Assert.Contains("frame 0,0.67", looks[1]);
		looks = looks.Where(l => !l.Contains("Unlock Paper")).ToArray();
		for (int i = 0; i < 8; i++)
		{
			Assert.Contains("video cutscene_" + scenes[i] + " frame", looks[2 * i]);
			Assert.Contains("Title Controller", looks[2 * i + 1]);
		}
		Assert.True(Play.Load(dir).cutscenes[0]);
		Assert.EndsWith("> click Exit", screen.TrimEnd());
		Assert.DoesNotContain("exception", Play.Errors);
	}

	// What the game saves comes back at the next start, and "delete progress" clears it.
	[Fact]
	public void ProgressSurvivesTwoStartsUntilDeleted()
	{
		string dir = Play.SaveWith(p => { p.unlocks[0] = true; p.braveWins = 2; });
		// First start: the tutorial, left by its exit card, saves it completed with the rest.
		Play.Run("click Intro Paper; wait 3; click Spell 6; wait 3", dir);
		// Second start: the title, the wins on the Brave's sign, the Nimble free; then delete.
		string[] looks = Play.Looks(Play.Run(ToMenu + "look Win Sign; look TheNimble(Clone); click Progress; click Delete Progress; wait 1; look Win Sign; look TheNimble(Clone)", dir));
		Assert.Contains("2 wins", looks[0]);
		Assert.Contains("Mana Gaining Attack", looks[1]);
		Assert.DoesNotContain("1 win", looks[2]);
		Assert.Contains("\"Locked\"", looks[3]);
		// Third start: a new player again.
		Assert.Contains("Tutorial(Clone)", Play.Run("click Intro Paper; wait 3; look Tutorial(", dir));
		Progression saved = Play.Load(dir);
		Assert.False(saved.completedTutorial || saved.unlocks.Any(u => u));
		Assert.Equal(0, saved.braveWins);
	}

	// The demo timer stays in force: at its end the run gives way to "End of Pax", whose menu
	// (MenuController) goes back to the title. The app's loading screen, inactive till then, is kept.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheDemoTimerEndsTheRunAndItsMenuLeadsToTheTitle(bool inactiveLoader)
	{
		BumboApplication app = Play.NewRun();
		if (inactiveLoader)
		{
			app.controller.loadingController = UnityEngine.Object.Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
			app.controller.loadingController.gameObject.SetActive(false);
		}
		app.view.timerView.timeSoFar = app.view.timerView.timeToRestart - 0.5f;
		Play.Frames(5f, () => GameObject.Find("End Menu") != null);
		Assert.Null(GameObject.FindGameObjectWithTag("Application"));
		GameObject.Find("Main Menu").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Play.Frames(3f);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<TitleController>());
		Play.Clear();
	}
}
