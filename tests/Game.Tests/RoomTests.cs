using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoomTests
{
	// A new player's first run as the Brave (past the tutorial's exit card), then the debug menu.
	const string Start = Play.StartFirstRun;
	const string Debug = "; key P; wait 1; click ";
	// The start room won: the run goes on into the first treasure room.
	const string ToTreasure = Debug + "Clear Room; wait 6";

	// What each "look" printed, in order.
	static string[] Looks(string screen)
	{
		Assert.DoesNotContain("exception", Play.Errors);
		return Play.Looks(screen);
	}

	[Fact]
	public void AWonRoomPaysItsCoinsFromABagAndTheRunMovesIntoTheNextRoom()
	{
		// Past the treasure room, the first fight: its Tado leaves a Hopper, so it is cleared twice.
		string[] looks = Looks(Play.Run(Start + ToTreasure + "; click Spell Pickup; wait 5; look Enemies Pool; look Money Count"
			+ Debug + "Clear Room; wait 3" + Debug + "Clear Room; wait 2; look Reward Bags; wait 1.5; look door; wait 5; look Money Count; look Enemies Pool"));
		Assert.Equal("0", Play.Text(looks[1], "Money Count"));
		Assert.Matches(@"Reward Bag \d  @", looks[2]);
		// The room's doors (north and west) slide open.
		Assert.Equal(2, Regex.Matches(looks[3], @"\] door  ""frame 0\.2\d?,0""").Count);
		Assert.True(int.Parse(Play.Text(looks[4], "Money Count")) >= 2);
		// The next room's enemies wait there.
		Func<string, string> enemies = l => string.Join(",", Regex.Matches(l, @"\] (\w+)\(Clone\)").Select(m => m.Groups[1].Value));
		Assert.NotEqual("", enemies(looks[5]));
		Assert.NotEqual(enemies(looks[0]), enemies(looks[5]));
	}

	[Fact]
	public void ATreasureRoomOffersTwoSpellsAndTheOneTakenFillsTheNextSlot()
	{
		string[] looks = Looks(Play.Run(Start + "; look Spell 3" + ToTreasure + "; look Spell Pickup; click Spell Pickup; wait 6; look Spell 3; look Spell Pickup"));
		Assert.DoesNotMatch(@"\n\s+\[", looks[0]);
		Assert.Equal(2, Regex.Matches(looks[1], @"Spell Pickup\(Clone\)  @").Count);
		// Taken, it shows its cost on the third card; the room is left with the other one gone.
		Assert.Matches(@"\] (Bone|Heart|Poop|Booger|Tooth|Pee)  ""\d""", looks[2]);
		Assert.Equal("", looks[3]);
	}

	[Fact]
	public void TwoQuickClicksInATreasureRoomTakeOnlyOneSpell()
	{
		using (Play.Session s = new Play.Session(null))
		{
			string[] ids = Regex.Matches(s.Do(Start + ToTreasure + "; look Spell Pickup"), @"\[(\d+)\] Spell Pickup\(Clone\)  @").Select(m => m.Groups[1].Value).ToArray();
			string[] looks = Play.Looks(s.Do("click " + ids[0] + "; click " + ids[1] + "; wait 8; look Spell 3; look Spell 4"));
			Assert.Matches(@"\] (Bone|Heart|Poop|Booger|Tooth|Pee)  ""\d""", looks[0]);
			Assert.DoesNotMatch(@"\n\s+\[", looks[1]);
			Assert.DoesNotContain("exception", s.Errors.ToString());
		}
	}

	[Fact]
	public void WithAllSixSpellSlotsFullATreasureSpellReplacesThePickedOne()
	{
		string fill = string.Concat(Enumerable.Repeat(Debug + "Add Random Spell; wait 1", 4));
		string[] looks = Looks(Play.Run(Start + fill + "; look Spell 6" + ToTreasure + "; look Spell Pickup; click Spell Pickup; wait 1; look spellNotification; look Spell 1; "
			+ "click Spell 1; wait 6; look Spell 1; look Spell Pickup"));
		Assert.Matches(@"Spell 6  @.*\n\s+\[", looks[0]);
		Assert.Equal("Pick A Spell To Replace", Play.Text(looks[2], "text"));
		string taken = Play.Text(looks[1], "Spell Description");
		Assert.NotEqual(taken, Play.Text(looks[3], "spellName"));
		Assert.Equal(taken, Play.Text(looks[4], "spellName"));
		Assert.Equal("", looks[5]);
	}

	[Fact]
	public void ANeedleIsBoughtAndLowersTheDearestSpellCostByOne()
	{
		// Pliers (4 bone) is the dearest of the Brave's spells.
		string[] looks = Looks(Play.Run(Start + "; look Spell 2" + Debug + "Max Out Coins" + ToTreasure + "; look Money Count; click Needle; wait 1; look Money Count; look Needle; "
			+ "click Spell Pickup; wait 6; look Spell 2"));
		Assert.Equal("4", Play.Text(looks[0], "Bone"));
		Assert.Equal("999", Play.Text(looks[1], "Money Count"));
		Assert.Equal("994", Play.Text(looks[2], "Money Count"));
		Assert.DoesNotContain("] Needle  @", looks[3]);
		Assert.Equal("3", Play.Text(looks[4], "Bone"));
	}

	[Fact]
	public void ABossRoomShowsItsSignAndTheBossDeathEndsTheFloorWithAnUnlockThenTheGamblingScene()
	{
		string save = Play.NewSaveFolder();
		const string Boss = Debug + "Go To Boss; wait 1; click Boss(Clone); wait 2; look bossSignView; wait 6; look Loaf" + Debug + "Clear Room; wait 10; look";
		string[] looks = Looks(Play.Run(Start + Boss, save));
		Assert.Contains("bosses0  \"Loaf\"", looks[0]);
		Assert.Contains("] Loaf", looks[1]);
		// The first floor won for the first time: the Nimble is unlocked and its cutscene plays.
		Assert.Contains("video cutscene_ending_nimble_unlock", looks[2]);
		Progression p = Play.Load(save);
		Assert.True(p.unlocks[0] && p.unlocks[3]);

		// Again, with nothing left to unlock: the boss leaves its coins and two trinkets, one is
		// taken and the run goes on to the gambling scene.
		looks = Looks(Play.Run(Play.StartRun + Boss
			+ " Trinket Pickup; look Money Count; click Trinket Pickup; wait 4; look Gambling", save));
		Assert.Equal(2, Regex.Matches(looks[2], @"Trinket Pickup\(Clone\)  @").Count);
		Assert.True(int.Parse(Play.Text(looks[3], "Money Count")) >= 12);
		Assert.Contains("Gambling Controller", looks[4]);
	}

	// ---- in the process: the game scene built as the host builds it, run by the game's code ----

	static BumboApplication app;

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheBoneGameWinsItsSpellOnTheWinningBoneOnlyThenTheDoorsLeadOn(bool win)
	{
		app = Play.NewRun();
		// The bone game room east of the start, with a door north to the first fight.
		MapRoom room = app.model.mapModel.rooms[1, 0];
		room.roomType = MapRoom.RoomType.BoneGame;
		room.AddDoor(MapRoom.Direction.N);
		app.controller.mapController.SetCurrentRoom(room);
		app.controller.eventsController.SetEvent(new MoveIntoRoomEvent(NavigationArrowView.Direction.Right));
		Play.Frames(2);
		Assert.IsType<BoneGameEvent>(app.model.bumboEvent);
		BoneGameBoneView[] bones = app.view.boneGames[0].bones;
		Assert.All(bones, b => Assert.True(b.gameObject.activeInHierarchy));
		Assert.True(app.view.boneGameExitButton.gameObject.activeSelf);
		int spells = app.model.characterSheet.spells.Count, winner = app.model.boneGameModel.winningBoneIndex;
		Play.Click(bones[win ? winner : (winner + 1) % bones.Length].gameObject);
		// A second pick counts for nothing.
		Play.Click(bones[winner].gameObject);
		Play.Frames(3, () => app.model.bumboEvent is NavigationEvent);
		Assert.Equal(spells + (win ? 1 : 0), app.model.characterSheet.spells.Count);
		Assert.Equal(win, app.model.boneGameModel.reward.found);
		Assert.True(room.cleared);
		Assert.IsType<NavigationEvent>(app.model.bumboEvent);
		Assert.False(app.view.boneGameExitButton.gameObject.activeSelf);
		Assert.True(app.view.navigation.arrowNorth.activeSelf && !app.view.navigation.arrowEast.activeSelf);
		// The arrow leads through the north door into the fight.
		Play.Click(app.view.navigation.arrowNorth);
		Play.Frames(5, () => app.model.bumboEvent is IdleEvent);
		Assert.Same(app.model.mapModel.rooms[1, 1], app.model.mapModel.currentRoom);
		Assert.NotEmpty(app.model.enemies);
		Assert.Equal("", Play.Log.ToString());
	}

	// A won fight room entered again is passed through: the run goes on through its exit into the
	// next fight.
	[Fact]
	public void AWonFightRoomEnteredAgainLeadsOnThroughItsExit()
	{
		app = Play.NewRun();
		MapRoom room = app.model.mapModel.rooms[1, 1];
		room.cleared = true;
		app.controller.mapController.SetCurrentRoom(room);
		app.controller.eventsController.SetEvent(new MoveIntoRoomEvent(NavigationArrowView.Direction.Right));
		Play.Frames(10, () => app.model.bumboEvent is IdleEvent);
		Assert.Same(app.model.mapModel.rooms[1, 2], app.model.mapModel.currentRoom);
		Assert.IsType<IdleEvent>(app.model.bumboEvent);
		Assert.NotEmpty(app.model.enemies);
		Assert.Equal("", Play.Log.ToString());
	}

	// A fourth floor treasure room may offer trinkets: one is taken into a free slot, or, with all
	// four slots held, replaces the trinket picked; then the run goes on.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ATreasureTrinketIsTakenOrReplacesAHeldOneWhenAllSlotsAreFull(bool full)
	{
		app = Play.NewRun();
		app.model.characterSheet.currentFloor = 4;
		for (int i = 0; full && i < 4; i++) app.model.characterSheet.trinkets.Add(app.model.trinketModel.trinkets[app.model.trinketModel.validTrinkets[i + 1]]);
		app.controller.UpdateTrinkets();
		TrinketPickupView pickup = null;
		for (int i = 0; i < 10 && pickup == null; i++)
		{
			app.controller.debugController.GoToTreasure();
			Play.Frames(1);
			pickup = UnityEngine.Object.FindObjectOfType<TrinketPickupView>();
		}
		Assert.IsType<TreasureStartEvent>(app.model.bumboEvent);
		int held = app.model.characterSheet.trinkets.Count;
		Play.Click(pickup.gameObject);
		if (full)
		{
			Assert.IsType<TrinketReplaceEvent>(app.model.bumboEvent);
			Play.Click(app.view.GUICamera.GetComponent<GUISide>().trinkets[2]);
		}
		Assert.IsType<TreasureChosenEvent>(app.model.bumboEvent);
		Assert.Equal(full ? 4 : held + 1, app.model.characterSheet.trinkets.Count);
		Assert.Equal(pickup.trinket.trinketName, app.model.characterSheet.trinkets[full ? 2 : held].trinketName);
		Play.Frames(3, () => app.model.bumboEvent is IdleEvent);
		Assert.Same(app.model.mapModel.rooms[2, 3], app.model.mapModel.currentRoom);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	[Fact]
	public void AMapCoinGivesOneCoinAndLeavesTheRoomSpent()
	{
		app = Play.NewRun();
		EnemyRoomView box = app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>();
		app.model.mapModel.currentRoom.roomType = MapRoom.RoomType.Coin;
		box.coinDecoration[1].gameObject.SetActive(true);
		int coins = app.model.characterSheet.coins;
		Play.Click(box.coinDecoration[1].gameObject);
		Play.Click(box.coinDecoration[1].gameObject);
		Assert.Equal(coins + 1, app.model.characterSheet.coins);
		Assert.Equal(MapRoom.RoomType.Default, app.model.mapModel.currentRoom.roomType);
		Assert.False(box.coinDecoration[1].gameObject.activeSelf);
	}

	// The end of a floor by where it was won and what was unlocked before: the scene it leads to
	// and what the saved progression then holds.
	[Theory]
	[InlineData(1, CharacterSheet.BumboType.TheBrave, 0, "cutscene_ending_nimble_unlock", "0,3")]
	[InlineData(1, CharacterSheet.BumboType.TheBrave, 1, "gambling", "")]
	[InlineData(2, CharacterSheet.BumboType.TheNimble, 1, "cutscene_ending_stout_unlock", "0,1,4")]
	[InlineData(2, CharacterSheet.BumboType.TheBrave, 1, "cutscene_mini_credits", "")]
	[InlineData(3, CharacterSheet.BumboType.TheStout, 2, "cutscene_ending_weird_unlock", "0,1,2")]
	[InlineData(3, CharacterSheet.BumboType.TheWeird, 3, "cutscene_ending_basement", "0,1,2,5")]
	[InlineData(4, CharacterSheet.BumboType.TheDead, 4, "cutscene_ending_mom", "0,1,2,5")]
	[InlineData(4, CharacterSheet.BumboType.TheDead, 31, "cutscene_ending_final", "")]
	public void TheEndOfAFloorSavesWhatItUnlocksAndChoosesTheNextScene(int floor, CharacterSheet.BumboType bumbo, int unlocked, string scene, string unlocks)
	{
		app = Play.NewRun();
		Progression p = new Progression();
		// The unlocks in the order the floors give them.
		int[] order = { 0, 1, 2, 5 };
		for (int i = 0; i < 31; i++) p.unlocks[i] = unlocked == 31 || Array.IndexOf(order, i) >= 0 && Array.IndexOf(order, i) < unlocked;
		ProgressionController.SaveProgression(p);
		app.model.progression = p;
		app.model.characterSheet.currentFloor = floor;
		app.model.characterSheet.bumboType = bumbo;
		new GrabBossRewardEvent().EndFloor();
		Play.Frames(2);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Progression saved = ProgressionController.LoadProgression();
		if (unlocks != "") Assert.Equal(unlocks, string.Join(",", Enumerable.Range(0, 31).Where(i => saved.unlocks[i])));
		Assert.Equal(floor == 4 ? 1 : 0, saved.wins);
		Assert.Equal(floor == 4 ? 1 : 0, saved.deadWins);
	}

	// Every boss: its room holds it through its own class, and its death ends the floor.
	public static System.Collections.Generic.IEnumerable<object[]> Bosses() { return Enum.GetNames(typeof(BossName)).Select(n => new object[] { n }); }

	[Theory]
	[MemberData(nameof(Bosses))]
	public void EveryBossFightsInItsRoomThroughItsOwnClassAndItsDeathEndsTheFloor(string name)
	{
		app = Play.NewRun();
		app.model.bossName = (BossName)Enum.Parse(typeof(BossName), name);
		app.controller.debugController.GoToBoss();
		Play.Frames(10, () => app.model.bumboEvent is IdleEvent);
		Assert.IsType<IdleEvent>(app.model.bumboEvent);
		Boss boss = app.model.enemies.OfType<Boss>().Single(b => b.bossName == app.model.bossName);
		Assert.NotEqual(typeof(Boss), boss.GetType());
		Assert.True(boss.gameObject.activeInHierarchy);
		Assert.True(app.view.bossSignView.bosses[(int)app.model.bossName].activeSelf);
		// Fallen (each by its own rule: the player's fights), it dies, leaves its coins and the floor ends.
		app.controller.eventsController.SetEvent(new RoomEndEvent());
		Assert.IsType<BossDyingEvent>(app.model.bumboEvent);
		Play.Frames(10, () => app.model.bumboEvent is GrabBossRewardEvent);
		Assert.True(app.model.characterSheet.coins >= 12);
		Play.Frames(5, () => SceneManager.GetActiveScene().name != "bumbo_proto3");
		Assert.Equal("cutscene_ending_nimble_unlock", SceneManager.GetActiveScene().name);
		Assert.Equal("", Play.Log.ToString());
	}
}
