using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Casting spells. The player's casts go through the host; every spell class is then cast
// in-process in a run of the game scene built as the host builds it, by a click on its card.
public class SpellTests
{
	// One run of the game scene at a time, rebuilt when a cast left it off the player's turn.
	static BumboApplication app;
	static readonly HashSet<string> events = new HashSet<string>();
	static float started;

	static void NewRun()
	{
		app = Play.NewRun();
		started = Time.time;
	}

	static void Ready()
	{
		Play.Log.GetStringBuilder().Clear();
		if (app == null || app.model == null || !(app.model.bumboEvent is IdleEvent) || !app.model.enemies.Any(e => e.alive) || Time.time - started > 300f) NewRun();
		events.Clear();
	}

	// Frames until done says so (at most the given seconds), noting the events passed.
	static void Frames(float seconds, Func<bool> done = null)
	{
		Play.Frames(seconds, () => { if (app.model != null && app.model.bumboEvent != null) events.Add(app.model.bumboEvent.GetType().Name); return done != null && done(); });
	}

	// The spell in the first slot (SetSpell, as a spell taken in a treasure room fills its slot),
	// with full mana and charge (as the debug menu's "max out mana").
	static SpellElement Give(string spellClass)
	{
		SpellElement spell = (SpellElement)Activator.CreateInstance(typeof(SpellElement).Assembly.GetType(spellClass));
		app.model.characterSheet.spells[0] = spell;
		app.controller.SetSpell(0, app.controller.SetSpellCost(spell));
		app.controller.UpdateMana(new short[] { 9, 9, 9, 9, 9, 9 });
		spell.FullCharge();
		app.controller.SetActiveSpells(true, true);
		return spell;
	}

	// Clicks the card, then answers what the game asks: a column, a tile or another spell,
	// until the player's turn comes back (or the room is over).
	static void Cast()
	{
		Play.Click(app.view.spells[0].gameObject);
		for (int i = 0; i < 40 && !Back(); i++)
		{
			BumboEvent e = app.model.bumboEvent;
			if (e is SelectSpellColumn || e is SelectColumnEvent) Play.Click(app.view.clickableColumnViews.First(c => c.gameObject.activeSelf && app.controller.ClosestEnemy(c.column) != null).gameObject);
			else if (e is PuzzleSpellEvent) Play.Click(app.view.puzzle.blocks[2, 1]);
			else if (e is SpellModifySpellEvent) Play.Click(app.view.spells[1].gameObject);
			Frames(0.5f, Back);
		}
		Frames(1f);
	}

	static bool Back()
	{
		return app.model.bumboEvent is IdleEvent || app.model.bumboEvent is RoomEndEvent || app.model.bumboEvent is TreasureStartEvent || app.model.bumboEvent is GamblingEvent;
	}

	static int Mana() { return app.model.mana.Sum(m => m); }

	// ---- the player's casts, through the host ----

	// A new player's first run (past the tutorial's exit card) as the Brave: Lil Rock and Pliers.
	const string Start = Play.StartFirstRun;
	const string Editor = "; key P; wait 1; click Edit Spells; wait 1";

	// The first room, its board and the debug spell editor's list, from a run with the same start
	// (ids and places are the same in every run that starts so).
	static readonly Lazy<string> list = new Lazy<string>(() => Play.Run(Start + "; look Enemies Pool; look Puzzle" + Editor + "; look Debug Spells"));

	// Runs the start and the debug spell editor, puts the spell into the third slot and fills the
	// mana.
	static string[] WithSpell(string spell, string then)
	{
		string id = Regex.Match(list.Value, "\\[(\\d+)\\] [^\\n]*\\n\\s*\\[\\d+\\] Name  \"" + spell + "\"").Groups[1].Value;
		string screen = Play.Run(Start + Editor + "; click " + id + "; click Spell Slot 3; click Apply; wait 1; key P; wait 1; click Max Out Mana; wait 1; " + then);
		Assert.DoesNotContain("exception", Play.Errors);
		return Play.Looks(screen);
	}

	[Fact]
	public void AnAttackSpellIsRefusedWithoutManaGivesItBackOnCancelAndHurtsTheEnemyInTheColumn()
	{
		// The column (1 to 3, at x 860, 960, 1060 on the screen) of the first enemy.
		int x = int.Parse(Regex.Match(Play.Looks(list.Value)[0], "@(\\d+),").Groups[1].Value);
		int column = (x - 810) / 100 + 1;
		string[] looks = Play.Looks(Play.Run(Start + "; look Mana; click Spell 1; wait 1; look Column; key P; wait 1; click Max Out Mana; wait 1; "
			+ "click Spell 1; wait 1; look Column; look Mana; click cancelView; wait 2; look Mana; look Column; "
			+ "look Enemies Pool; click Spell 1; wait 1; click Column " + column + "; wait 4; look Enemies Pool"));
		Assert.DoesNotContain("exception", Play.Errors);
		// No tooth mana: Lil Rock (2 tooth) does not ask for a column.
		Assert.Equal("0", Play.Text(looks[0], "Tooth"));
		Assert.DoesNotContain("Column 1", looks[1]);
		// Paid, it asks for a column; cancelled, the mana comes back and the columns go.
		Assert.Contains("Column 3", looks[2]);
		Assert.Equal("7", Play.Text(looks[3], "Tooth"));
		Assert.Equal("9", Play.Text(looks[4], "Tooth"));
		Assert.DoesNotContain("Column 1", looks[5]);
		// Cast on the enemy's column: the last enemy in it loses a point of health.
		Assert.Equal(Play.Health(looks[6]) - 1, Play.Health(looks[7]));
	}

	[Fact]
	public void APuzzleSpellAsksForATileAndChangesIt()
	{
		// Mom's Lipstick turns the picked tile (the first of the board) into a heart.
		string[] looks = WithSpell("MomsLipstick", "look Puzzle; click Spell 3; wait 1; look cancelView; click Block(Clone); wait 3; look Puzzle");
		Func<string, string> first = l => Regex.Match(l, "Block\\(Clone\\)  @760,313\\n\\s*\\[\\d+\\] (Tile \\w+)").Groups[1].Value;
		Assert.NotEqual("Tile Heart", first(looks[0]));
		Assert.Contains("cancelView", looks[1]);
		Assert.Equal("Tile Heart", first(looks[2]));
	}

	[Fact]
	public void AUseSpellActsAtOnceAndSpendsItsCharge()
	{
		// The Wooden Nickel finds a coin or two.
		string[] looks = WithSpell("WoodenNickel", "look Spell 3; look Money Count; click Spell 3; wait 2; look Spell 3; look Money Count");
		Assert.Equal("2 / 2", Play.Text(looks[0], "Charge"));
		Assert.Equal("0", Play.Text(looks[1], "Money Count"));
		Assert.Equal("0 / 2", Play.Text(looks[2], "Charge"));
		Assert.Contains(Play.Text(looks[3], "Money Count"), new[] { "1", "2" });
	}

	[Fact]
	public void ASpellModifyingSpellAsksForAnotherSpellAndChangesIt()
	{
		// The D6 rerolls the picked spell (Pliers, in the second slot).
		string[] looks = WithSpell("D6", "look Spell 2; click Spell 3; wait 1; look cancelView; click Spell 2; wait 3; look Spell 2; look Spell 3");
		Assert.Contains("cancelView", looks[1]);
		Assert.NotEqual(Play.Text(looks[0], "spellName"), Play.Text(looks[2], "spellName"));
		Assert.Equal("0 / 1", Play.Text(looks[3], "Charge"));
	}

	[Fact]
	public void ARefreshWithNothingToChargeLeavesTheTurnGoing()
	{
		// Nothing to charge: the mana is spent, and the next tile move and spell still go on.
		Play.Board board = new Play.Board(list.Value);
		string[] looks = WithSpell("Refresh", "click Spell 3; wait 2; look Action Points; drag " + board.id[0, 0] + " " + board.id[1, 0]
			+ "; wait 3; look Action Points; click Spell 1; wait 1; look Column");
		Assert.Equal(Regex.Matches(looks[0], "action_point_objects").Count - 1, Regex.Matches(looks[1], "action_point_objects").Count);
		Assert.Contains("Column 1", looks[2]);
	}

	[Fact]
	public void ACancelledMetronomeGivesBackItsMana()
	{
		// After a Lil Rock cast, the spell the Metronome casts here (BUMBO_SEED=1) waits for a choice.
		string[] looks = WithSpell("Metronome", "click Spell 1; wait 1; click Column 2; wait 4; click Spell 3; wait 2; look cancelView; look Mana; click cancelView; wait 2; look Mana");
		Assert.Contains("cancelView", looks[0]);
		Assert.Equal("5", Play.Text(looks[1], "Poop"));
		Assert.Equal("9", Play.Text(looks[2], "Poop"));
	}

	// ---- the rules the casts rest on, in-process ----

	// Cancelled while it waits for a column, a tile or a spell, a cast gives back what it took and
	// the turn goes back to the player, who can cast it again.
	[Theory]
	// A free cast (a cost override) gives back no mana; Trace Paper's copy of another spell waits,
	// and the Trace Paper gets its charge back.
	[InlineData("LilRockSpell", "SelectSpellColumn", false)]
	[InlineData("LilRockSpell", "SelectSpellColumn", true)]
	[InlineData("MomsLipstickSpell", "PuzzleSpellEvent", false)]
	[InlineData("D6Spell", "SpellModifySpellEvent", false)]
	[InlineData("TracePaperSpell", "SelectSpellColumn", false)]
	public void ACancelledCastGivesBackWhatItTook(string spellClass, string waitsIn, bool free)
	{
		Ready();
		SpellElement spell = Give(spellClass);
		app.controller.UpdateMana(new short[] { -4, -4, -4, -4, -4, -4 });
		spell.CostOverride = free;
		int mana = Mana();
		Play.Click(app.view.spells[0].gameObject);
		Assert.Equal(waitsIn, app.model.bumboEvent.GetType().Name);
		Assert.True(free || Mana() < mana || spell.charge < spell.requiredCharge);
		Play.Click(app.view.GUICamera.GetComponent<GUISide>().cancelView.gameObject);
		Frames(3f, Back);
		Assert.IsType<IdleEvent>(app.model.bumboEvent);
		Assert.Equal(mana, Mana());
		Assert.Equal(spell.requiredCharge, spell.charge);
		Assert.True(spell.IsReady());
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// RoidRage's crit, StopWatch's slow and TheVirus's poison on hit are read where the enemies
	// are hit, take their turn and hit the player.
	[Fact]
	public void TheModifiersSpellsSetAreReadByTheEnemies()
	{
		NewRun();
		Ready();
		BumboModel model = app.model;
		Enemy[] enemies = model.enemies.Where(e => e.alive && e.health >= 2).ToArray();
		Give("RoidRageSpell");
		Cast();
		float health = enemies[0].health;
		enemies[0].Hurt(1f);
		Assert.Equal(health - 2, enemies[0].health);
		health = enemies[1].health;
		enemies[1].Hurt(1f);
		Assert.Equal(health - 1, enemies[1].health);

		Give("StopWatchSpell");
		Cast();
		enemies[1].ResetTurn();
		Assert.Equal(1, enemies[1].turnsMade);
		model.characterSheet.bumboRoundModifiers.NewRound();
		enemies[1].ResetTurn();
		Assert.Equal(0, enemies[1].turnsMade);

		Give("TheVirusSpell");
		Cast();
		enemies[1].Attack();
		Frames(3f);
		Assert.Equal(1, enemies[1].poison);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// Rock Friends drops a rock for each pick; once no enemy is left, no rock stays behind.
	[Fact]
	public void RockFriendsLeaveNoRockWhenTheEnemiesRunOut()
	{
		Ready();
		// One dip, killed by the first rock.
		EnemyName[,] ground = new EnemyName[3, 3];
		ground[1, 0] = EnemyName.Dip;
		app.controller.RemoveEnemies();
		app.controller.CreateEnemies(ground, new EnemyName[3, 3]);
		app.model.enemies[0].health = 1f;
		Give("RockFriendsSpell");
		Cast();
		Assert.DoesNotContain(app.model.enemies, e => e.alive);
		Assert.Null(GameObject.Find("rockFriend(Clone)"));
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// Pliers on a board of teeth finds no tile to change, and the cast still ends.
	[Fact]
	public void PliersOnABoardOfTeethChangeNoTile()
	{
		Ready();
		foreach (GameObject block in app.view.puzzle.blocks) block.GetComponent<Block>().setBlockType(Block.BlockType.Tooth);
		Give("PliersSpell");
		Cast();
		Assert.True(Back());
		Assert.DoesNotContain("Exception", Play.Log.ToString());
	}

	// The Meat Hook pulls the column's last enemy to the front row; one alone there already stays,
	// and the row behind it is left free.
	[Fact]
	public void TheMeatHookLeavesAnEnemyAloneInTheFrontRowWhereItIs()
	{
		NewRun();
		app.controller.RemoveEnemies();
		EnemyName[,] ground = new EnemyName[3, 3];
		ground[1, 0] = EnemyName.Dip;
		app.controller.CreateEnemies(ground, new EnemyName[3, 3]);
		Enemy dip = app.model.enemies.Single();
		Give("MeatHookSpell");
		Cast();
		AIModel ai = app.model.aiModel;
		// The next test starts a run of its own.
		app = null;
		Assert.True(dip.alive);
		Assert.Equal(2, dip.position.y);
		Assert.Same(dip.gameObject, ai.battlefieldPositions[ai.battlefieldPositionIndex[1, 2]].owner_ground);
		Assert.Null(ai.battlefieldPositions[ai.battlefieldPositionIndex[1, 1]].owner_ground);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// The D20 deals all the held mana out again, a colour taking no more than 9: full pools stay full.
	[Fact]
	public void TheD20DealsAllTheHeldManaOutAgain()
	{
		Ready();
		Give("D20Spell");
		Play.Click(app.view.spells[0].gameObject);
		Assert.Equal(54, Mana());
		Frames(5f, Back);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// ---- every spell class, cast in-process ----

	public static IEnumerable<object[]> Spells(SpellElement.SpellCategory category)
	{
		return typeof(SpellElement).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(SpellElement)) && !t.IsAbstract)
			.Where(t => ((SpellElement)Activator.CreateInstance(t)).Category == category).OrderBy(t => t.Name).Select(t => new object[] { t.Name });
	}

	// The cast is paid (CastSpell marks the spell used, or a use spell spends its charge), acts
	// without an exception and gives the turn back.
	void CastsThroughItsOwnCode(string spellClass)
	{
		Ready();
		SpellElement spell = Give(spellClass);
		Cast();
		string log = spellClass + ": " + string.Join(" ", events) + "\n" + Play.Log;
		Assert.True(spell.usedInRound || spell.charge < spell.requiredCharge, log);
		Assert.True(Back(), log);
		Assert.DoesNotContain("exception", log);
		Assert.DoesNotContain("error", log);
	}

	[Theory, MemberData(nameof(Spells), SpellElement.SpellCategory.Attack)]
	public void EveryAttackSpellCasts(string spellClass) { CastsThroughItsOwnCode(spellClass); }

	[Theory, MemberData(nameof(Spells), SpellElement.SpellCategory.Puzzle)]
	public void EveryPuzzleSpellCasts(string spellClass) { CastsThroughItsOwnCode(spellClass); }

	[Theory, MemberData(nameof(Spells), SpellElement.SpellCategory.Use)]
	public void EveryUseSpellCasts(string spellClass) { CastsThroughItsOwnCode(spellClass); }

	[Theory, MemberData(nameof(Spells), SpellElement.SpellCategory.Defense)]
	public void EveryDefenseSpellCasts(string spellClass) { CastsThroughItsOwnCode(spellClass); }

	[Theory, MemberData(nameof(Spells), SpellElement.SpellCategory.Other)]
	public void EverySpecialSpellCasts(string spellClass) { CastsThroughItsOwnCode(spellClass); }
}
