using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Board = Play.Board;

// A floor starts for each character; dragging tiles moves rows and columns, clears
// matches into mana and refills; combos are thrown at the enemies of a chosen column and kill them.
public class PuzzleTests
{
	const string Title = "click Intro Paper; wait 3; key Space; wait 2; click Start Game; wait 2";

	// A save folder as the game leaves it after the tutorial, with every character unlocked.
	static string UnlockedSave()
	{
		return Play.SaveWith(p => { p.completedTutorial = true; foreach (int i in new[] { 0, 1, 2, 6, 8 }) p.unlocks[i] = true; });
	}

	static int Number(string screen, string name) { return int.Parse(Play.Text(screen, name)); }

	// Carousel turns to the right, then the character's hearts and stats (Eden's are rolled: its
	// base of 5 plus 4 random points).
	[Theory]
	[InlineData(0, "TheBrave", 3, 1, 1, 3, 1)]
	[InlineData(1, "Eden", 0, 0, 0, 0, 0)]
	[InlineData(2, "TheDead", 3, 1, 2, 3, 1)]
	[InlineData(3, "TheWeird", 3, 1, 1, 3, 2)]
	[InlineData(4, "TheStout", 4, 2, 2, 2, 0)]
	[InlineData(5, "TheNimble", 2, 1, 1, 4, 1)]
	public void AFloorStartsForEachCharacter(int turns, string name, int hearts, int puzzle, int item, int dex, int luck)
	{
		string screen = Play.Run(Title + string.Concat(Enumerable.Repeat("; click Rotate Right; wait 2", turns))
			+ "; look Character Description; click Choose Bumbo; wait 15; look Heart & Map Camera; look Enemies Pool; look Map", UnlockedSave());
		Assert.Contains("\"" + name + "\"", screen);
		string hud = screen.Substring(screen.IndexOf("> look Heart"), screen.IndexOf("> look Enemies") - screen.IndexOf("> look Heart"));
		int[] shown = { Regex.Matches(hud, "\\] Full").Count, Number(hud, "puzzleDamageText"), Number(hud, "itemDamageText"), Number(hud, "dexterityText"), Number(hud, "luckText") };
		if (name == "Eden") Assert.Equal(9, shown.Sum());
		else Assert.Equal(new[] { hearts, puzzle, item, dex, luck }, shown);
		Assert.Equal(shown[3], Regex.Matches(hud, "action_point_objects\\d").Count);
		Assert.Equal(2, Regex.Matches(hud, "\\] spellName").Count);
		// The enemies of the first room, each with its health from enemyinfo.txt.
		Dictionary<string, string> health = File.ReadAllLines(Path.Combine(Play.DataPath, "enemyinfo.txt")).Where(l => l.StartsWith("enemy="))
			.ToDictionary(l => l.Split(',')[0].Substring(6), l => l.Split('=')[2]);
		MatchCollection enemies = Regex.Matches(screen, "\\] (\\w+)\\(Clone\\)  @\\S+\\n(?:.*\\n)*?.*healthText  \"(\\d+)\"");
		Assert.NotEmpty(enemies);
		foreach (Match e in enemies) Assert.Equal(health[e.Groups[1].Value], e.Groups[2].Value);
		Assert.True(Regex.Matches(screen, "Map Room Template\\(Clone\\)").Count > 1);
		Assert.DoesNotContain("exception", Play.Errors);
	}

	static int[] Mana(string screen)
	{
		return new[] { "Bone", "Heart", "Poop", "Booger", "Tooth", "Pee" }.Select(m => Number(screen, m)).ToArray();
	}

	[Fact]
	public void DraggingATileMovesItsRowRoundThenAMatchGivesManaAndRefills()
	{
		using (Play.Session s = new Play.Session(UnlockedSave()))
		{
			s.Do(Play.StartRun);
			string screen = s.Do("look Puzzle; look Mana; look Action Points");
			Board b = new Board(screen);
			Assert.Equal(36, b.Count);
			Assert.Equal(new int[6], Mana(screen));
			Assert.Equal(3, Regex.Matches(screen, "action_point_objects\\d").Count);

			// A row drag, then a column drag, that match nothing but set up a match: each line wraps
			// round and a point goes.
			var plan = (from r in b.Drags() where r.row && Board.Matches(r.after).Count == 0
				from c in Board.Of(r.after).Drags() where !c.row && Board.Matches(c.after).Count == 0 && Board.Of(c.after).Drags().Any(m => Board.Matches(m.after).Count > 0)
				select (r, c)).First();
			foreach (var (d, left) in new[] { (plan.r, 2), (plan.c, 1) })
			{
				screen = s.Do(b.Drag(d) + "; wait 2; look Puzzle; look Mana; look Action Points");
				b = new Board(screen);
				Assert.True(Board.Same(d.after, b.type));
				Assert.Equal(new int[6], Mana(screen));
				Assert.Equal(left, Regex.Matches(screen, "action_point_objects\\d").Count);
			}

			// The match: its tiles go, their mana comes (at most 9), the board fills up again.
			var match = b.Drags().First(d => Board.Matches(d.after).Count > 0);
			int kind = Array.IndexOf(new[] { "Bone", "Heart", "Poop", "Booger", "Tooth", "Pee" }, Board.Matches(match.after)[0]);
			screen = s.Do(b.Drag(match) + "; wait 4; look Puzzle; look Mana");
			Assert.InRange(Mana(screen)[kind], 4, 9);
			Assert.Equal(36, new Board(screen).Count);
			Assert.False(Board.Same(match.after, new Board(screen).type));
			Assert.DoesNotContain("exception", s.Errors.ToString());
		}
	}

	[Fact]
	public void BoneAndToothCombosThrownAtAColumnHurtAndKillItsEnemy()
	{
		using (Play.Session s = new Play.Session(UnlockedSave()))
		{
			s.Do(Play.StartRun);
			string first = s.Do("look Enemies Pool");
			int enemies = Regex.Matches(first, "\\(Clone\\)  @").Count, total = Play.Health(first);
			string[] throwing = { "Bone", "Tooth" };
			string screen = first;
			for (int step = 0; step < 40 && Regex.Matches(screen, "\\(Clone\\)  @").Count == enemies; step++)
			{
				screen = s.Do("look Puzzle; look Clickable Columns; look endTurnView; look Action Points; look Enemies Pool");
				Board b = new Board(screen);
				Match enemy = Regex.Match(screen.Substring(screen.IndexOf("> look Enemies")), "\\(Clone\\)  @(\\d+)");
				MatchCollection columns = Regex.Matches(screen, "\\] (Column \\d)  @(\\d+)");
				if (columns.Count > 0)
				{
					// The column in front of an enemy.
					Match near = columns.OrderBy(c => Math.Abs(int.Parse(c.Groups[2].Value) - int.Parse(enemy.Groups[1].Value))).First();
					s.Do("click " + near.Groups[1].Value + "; wait 5");
				}
				else if (Regex.IsMatch(screen, "action_point_objects\\d") && b.Count == 36)
				{
					var drags = b.Drags().ToList();
					var d = drags.FirstOrDefault(m => Board.Matches(m.after).Intersect(throwing).Any());
					if (d.after == null) d = drags.FirstOrDefault(m => Board.Matches(m.after).Count == 0 && Board.Of(m.after).Drags().Any(e => Board.Matches(e.after).Intersect(throwing).Any()));
					if (d.after == null) d = drags.FirstOrDefault(m => Board.Matches(m.after).Count > 0);
					if (d.after == null) d = drags[0];
					s.Do(b.Drag(d) + "; wait 4");
				}
				else if (screen.Contains("] endTurnView  @")) s.Do("click endTurnView; wait 8");
				else s.Do("wait 2");
				screen = s.Do("look Enemies Pool");
			}
			Assert.True(Regex.Matches(screen, "\\(Clone\\)  @").Count < enemies);
			Assert.True(Play.Health(screen) < total);
			Assert.DoesNotContain("exception", s.Errors.ToString());
		}
	}
}

// The rules the puzzle and its combos rest on, in-process in a run of the game scene built as the
// host builds it (the Brave on floor 1, waiting in the first room).
public class PuzzleRuleTests
{
	static BumboApplication app;

	static bool Idle() { return app.model.bumboEvent is IdleEvent; }

	static void Ready()
	{
		Play.Log.GetStringBuilder().Clear();
		if (!(app != null && app.model != null && Idle() && app.model.actionPoints > 0 && app.model.enemies.Count > 0)) app = Play.NewRun();
	}

	// Bone takes three tiles off (small hits of the puzzle damage, large from 7); booger gives a
	// small 1 a tile past three, large from 7; the others grow with the shape, large from 7.
	[Theory]
	[InlineData(Block.BlockType.Bone, 3, "")]
	[InlineData(Block.BlockType.Bone, 5, "Small 1, Small 1")]
	[InlineData(Block.BlockType.Bone, 7, "Large 1")]
	[InlineData(Block.BlockType.Tooth, 4, "Small 1")]
	[InlineData(Block.BlockType.Tooth, 6, "Small 5")]
	[InlineData(Block.BlockType.Booger, 6, "Small 1, Small 1, Small 1")]
	[InlineData(Block.BlockType.Booger, 7, "Large 4")]
	[InlineData(Block.BlockType.Poop, 5, "Small 2")]
	[InlineData(Block.BlockType.Poop, 8, "Large 3")]
	[InlineData(Block.BlockType.Heart, 6, "Small 3")]
	[InlineData(Block.BlockType.Pee, 4, "Small 1")]
	[InlineData(Block.BlockType.Pee, 9, "Large 4")]
	public void AShapeOfFourOrMoreQueuesItsCombos(Block.BlockType type, int tiles, string combos)
	{
		Ready();
		app.model.combos.Clear();
		app.view.puzzle.AddCombo(type, tiles);
		Assert.Equal(combos, string.Join(", ", app.model.combos.Select(c => c.ComboLevel + " " + c.Amount)));
		Assert.All(app.model.combos, c => Assert.Equal(type, c.Type));
		app.model.combos.Clear();
	}

	// A large bone or tooth combo needs no column: its mega attack plays and hurts the enemies.
	[Theory]
	[InlineData(Block.BlockType.Bone)]
	[InlineData(Block.BlockType.Tooth)]
	public void ALargeComboHurtsWithItsMegaAttack(Block.BlockType type)
	{
		Ready();
		float health = app.model.enemies.Sum(e => e.health);
		app.model.combos.Clear();
		app.view.puzzle.AddCombo(type, 8);
		app.controller.eventsController.SetEvent(new StartCombosEvent());
		Play.Frames(15f, () => app.model.combos.Count == 0 && !(app.model.bumboEvent is NextComboEvent) && !(app.model.bumboEvent.GetType().Name.Contains("Mega")));
		Assert.True(app.model.enemies.Sum(e => e.alive ? e.health : 0) < health);
		app = null;
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// A small bone combo thrown at a column with no enemy misses, is used up and the turn goes on.
	[Fact]
	public void ASmallComboThrownAtAnEmptyColumnMissesAndTheTurnGoesOn()
	{
		// The first room leaves its middle column open to a throw.
		app = Play.NewRun();
		app.model.combos.Clear();
		app.view.puzzle.AddCombo(Block.BlockType.Bone, 4);
		app.controller.eventsController.SetEvent(new StartCombosEvent());
		Play.Frames(3f, () => app.model.bumboEvent is SelectColumnEvent);
		ClickableColumnView empty = app.view.clickableColumnViews.First(c => c.gameObject.activeSelf && app.controller.ClosestEnemy(c.column) == null);
		Play.Click(empty.gameObject);
		Play.Frames(10f, Idle);
		Assert.IsType<IdleEvent>(app.model.bumboEvent);
		Assert.Empty(app.model.combos);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// Each pool is clamped to 0-9 and its counter shows it; each Sucker in the room takes one off
	// a gain, down to 1.
	[Fact]
	public void ManaStaysWithinZeroToNineAndSuckersCutGains()
	{
		Ready();
		app.controller.UpdateMana(new short[] { 6, 0, 0, 0, 0, -2 });
		app.controller.UpdateMana(new short[] { 6, 0, 0, 0, 0, 1 });
		Assert.Equal(new short[] { 9, 0, 0, 0, 0, 1 }, app.model.mana);
		Assert.Equal("9", app.view.manaView.mana_objects[0].GetComponent<TMPro.TextMeshPro>().text);
		EnemyName[,] ground = new EnemyName[3, 3], air = new EnemyName[3, 3];
		ground[1, 2] = EnemyName.Sucker;
		app.controller.CreateEnemies(ground, air);
		app.controller.UpdateMana(new short[] { 0, 0, 3, 0, 0, 1 });
		Assert.Equal(new short[] { 9, 0, 2, 0, 0, 2 }, app.model.mana);
		app = null;
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// A line of hearts heals half a heart a tile past three (7 or more: all hearts and a soul
	// heart), a line of pee gives an action point a tile past three (at most 4); the tiles' mana
	// comes and the tiles count in the Bumbo's tile history.
	[Theory]
	[InlineData(Block.BlockType.Heart, 5, 2f, 0f, 0)]
	[InlineData(Block.BlockType.Heart, 7, 3f, 1f, 0)]
	[InlineData(Block.BlockType.Pee, 5, 1f, 0f, 2)]
	[InlineData(Block.BlockType.Pee, 8, 1f, 0f, 4)]
	public void AClearedLineGivesItsManaItsEffectAndItsTiles(Block.BlockType type, int tiles, float hearts, float soulHearts, int points)
	{
		Ready();
		CharacterSheet sheet = app.model.characterSheet;
		sheet.hitPoints = 1;
		sheet.soulHearts = 0;
		Array.Clear(app.model.mana, 0, 6);
		app.model.actionPoints = 3;
		int history = sheet.bumboBaseInfo.GetTileHistory()[(int)type];
		// The board: the line on the bottom row, the rest in four other types with no line.
		Block.BlockType[] others = Enumerable.Range(0, 6).Select(i => (Block.BlockType)i).Where(t => t != type && t != Block.BlockType.Heart).Take(4).ToArray();
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 9; x++)
				app.view.puzzle.blocks[x, y].GetComponent<Block>().setBlockType(y == 0 && x < tiles ? type : others[(x + 2 * y) % 4]);
		app.controller.eventsController.SetEvent(new ClearPuzzleEvent());
		Play.Frames(15f, () => Idle() || app.model.bumboEvent is SelectColumnEvent);
		Assert.Equal(new[] { hearts, soulHearts }, new[] { sheet.hitPoints, sheet.soulHearts });
		Assert.Equal(3 + points, app.model.actionPoints);
		Assert.Equal(tiles, app.model.mana[(int)type]);
		Assert.Equal(history + tiles, sheet.bumboBaseInfo.GetTileHistory()[(int)type]);
		Assert.Equal(36, app.view.puzzle.blocks.Cast<GameObject>().Count(b => b != null));
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// Clearing the pee line lets the hearts above it fall in beside a heart: a second line, cleared
	// in a chain before the turn goes on.
	[Fact]
	public void TilesFallingIntoALineClearInAChain()
	{
		Ready();
		Array.Clear(app.model.mana, 0, 6);
		app.model.actionPoints = 3;
		Block.BlockType[] others = { Block.BlockType.Bone, Block.BlockType.Poop, Block.BlockType.Booger, Block.BlockType.Tooth };
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 9; x++)
				app.view.puzzle.blocks[x, y].GetComponent<Block>().setBlockType(y == 0 && x >= 1 && x <= 4 ? Block.BlockType.Pee
					: (y == 0 && x == 0) || (y == 1 && x >= 1 && x <= 3) ? Block.BlockType.Heart : others[(x + 2 * y) % 4]);
		app.controller.eventsController.SetEvent(new ClearPuzzleEvent());
		Play.Frames(20f, () => Idle() || app.model.bumboEvent is SelectColumnEvent);
		Assert.Equal(4, app.model.actionPoints);
		Assert.Equal(new short[] { 0, 4, 0, 0, 0, 4 }, app.model.mana);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// A curse line cleared after a bone line takes only its own combo: the bone hit still waits
	// for a column.
	[Fact]
	public void ACurseLineLeavesTheBoneComboOfTheSameMove()
	{
		Ready();
		app.model.combos.Clear();
		Block.BlockType[] others = { Block.BlockType.Tooth, Block.BlockType.Poop, Block.BlockType.Booger, Block.BlockType.Pee };
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 9; x++)
				app.view.puzzle.blocks[x, y].GetComponent<Block>().setBlockType(y == 0 && x < 4 ? Block.BlockType.Bone
					: y == 1 && x < 4 ? Block.BlockType.Curse : others[(x + 2 * y) % 4]);
		app.controller.eventsController.SetEvent(new ClearPuzzleEvent());
		Play.Frames(20f, () => Idle() || app.model.bumboEvent is SelectColumnEvent);
		Assert.IsType<SelectColumnEvent>(app.model.bumboEvent);
		Assert.Equal(Block.BlockType.Bone, Assert.Single(app.model.combos).Type);
		app.model.combos.Clear();
		app = null;
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// NewRoundEvent ends the round's bonuses (its action points went to the round it
	// starts; a crit waits for the next attack, dodge counts down), so the combos of the new round
	// hit for the puzzle damage without them; the next room's start ends the room's bonuses too.
	[Fact]
	public void ANewRoundEndsTheRoundBonusesAndARoomStartEndsTheRest()
	{
		Ready();
		CharacterSheet sheet = app.model.characterSheet;
		app.controller.ResetActionPoints();
		int ap = app.model.actionPoints, damage = sheet.getPuzzleDamage();
		sheet.bumboRoundModifiers.damage = 2;
		sheet.bumboRoundModifiers.actionPoints = 1;
		sheet.bumboRoundModifiers.dodgeRounds = 2;
		sheet.bumboRoundModifiers.crit = true;
		sheet.bumboRoomModifiers.damage = 1;
		Assert.Equal(damage + 3, sheet.getPuzzleDamage());
		app.controller.eventsController.SetEvent(new NewRoundEvent());
		Play.Frames(5f, Idle);
		Assert.Equal(ap + 1, app.model.actionPoints);
		Assert.Equal(new object[] { damage + 1, 0, 1, true }, new object[] { sheet.getPuzzleDamage(), sheet.bumboRoundModifiers.actionPoints, sheet.bumboRoundModifiers.dodgeRounds, sheet.bumboRoundModifiers.crit });
		app.model.combos.Clear();
		app.view.puzzle.AddCombo(Block.BlockType.Bone, 4);
		Assert.Equal(damage + 1, app.model.combos[0].Amount);
		app.model.combos.Clear();
		app.controller.eventsController.SetEvent(new RoomStartEvent(true));
		Play.Frames(10f, Idle);
		Assert.Equal(new object[] { damage, 0, false }, new object[] { sheet.getPuzzleDamage(), sheet.bumboRoundModifiers.dodgeRounds, sheet.bumboRoundModifiers.crit });
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}
}
