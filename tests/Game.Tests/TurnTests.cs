using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The end of the turn and the enemies' turn, damage to the player and game over with
// retry or exit, the pause menu.
public class TurnTests
{
	// The drag of one place along a row that lines up no four (a wild tile goes with any).
	static string QuietDrag(string screen)
	{
		Play.Board b = new Play.Board(screen);
		Func<string[], bool> four = line => line.Where(t => t != "Wild").Distinct().Count() <= 1;
		return b.Drag(b.Drags().First(d => d.row && Math.Abs(d.k) == 1
			&& !Enumerable.Range(0, 4).Any(r => Enumerable.Range(0, 6).Any(x => four(Enumerable.Range(x, 4).Select(i => d.after[i, r]).ToArray())))
			&& !Enumerable.Range(0, 9).Any(x => four(Enumerable.Range(0, 4).Select(r => d.after[x, r]).ToArray()))));
	}

	[Fact]
	public void EndingTheTurnLetsEveryEnemyActThenThePlayerGoesOn()
	{
		using (Play.Session s = new Play.Session(Play.SaveWith(p => p.completedTutorial = true)))
		{
			s.Do(Play.StartRun + "; key P; wait 1; click Max Out Mana; wait 1");
			for (int i = 0; i < 3; i++) s.Do(QuietDrag(s.Do("look Puzzle")) + "; wait 3");
			// No points left but spells to cast: the end-turn sign waits for the player.
			string before = s.Do("look Enemies Pool; look Action Points; look endTurnView");
			Assert.DoesNotContain("action_point_objects", before);
			Assert.Contains("] endTurnView  @", before);
			string during = s.Do("click endTurnView; wait 1; key Escape; look Pause Menu");
			Assert.DoesNotContain("New Game", during);
			string after = s.Do("wait 12; look Enemies Pool; look Action Points; look endTurnView");
			// The enemies moved up, primed or struck; the player's next round has its three points.
			Assert.NotEqual(Regex.Replace(before.Substring(0, before.IndexOf("> look Action")), "\\[\\d+\\]", ""), Regex.Replace(after.Substring(0, after.IndexOf("> look Action")), "\\[\\d+\\]", ""));
			Assert.Equal(3, Regex.Matches(after, "action_point_objects\\d").Count);
			Assert.DoesNotContain("] endTurnView", after);
			Assert.DoesNotContain("exception", s.Errors.ToString());
		}
	}

	[Fact]
	public void DamageKillsThePlayerThenRetryPlaysAgainAndExitGoesToTheMenu()
	{
		string screen = Play.Run(Play.StartRun + "; key D; wait 2; look Hearts; key D; key D; wait 3; look Bumbo Dead; click Retry; wait 12; look Application; look Hearts; "
			+ "key D; key D; key D; wait 3; click Exit To Menu; wait 6; key Space; wait 2; look Main Menu", Play.SaveWith(p => p.completedTutorial = true));
		string[] part = Regex.Split(screen, "> look ");
		Assert.Equal(2, Regex.Matches(part[1], "\\] Full").Count);
		Assert.Matches("\\] time  \"0:\\d\\d\"", part[2]);
		// One application after the retry (the old one goes), with the character's hearts full again.
		Assert.Equal(1, Regex.Matches(part[3], "\\] Application").Count);
		Assert.Equal(3, Regex.Matches(part[4], "\\] Full").Count);
		Assert.Contains("Start Game", part[5]);
		Assert.DoesNotContain("exception", Play.Errors);
	}

	[Fact]
	public void EscapeOrTheMenuButtonOpensThePauseMenuWithItsThreeChoices()
	{
		string screen = Play.Run(Play.StartRun + "; key Escape; look Pause Menu; click Continue; look Pause Menu; click Menu Button; click New Game; wait 6; key Space; wait 2; look Main Menu; "
			+ "click Start Game; wait 2; click Choose Bumbo; wait 15; key Escape; click Exit; look", Play.SaveWith(p => p.completedTutorial = true));
		string[] part = Regex.Split(screen, "> look ");
		Assert.Contains("New Game", part[1]);
		Assert.Contains("Continue", part[1]);
		Assert.Contains("Exit", part[1]);
		Assert.DoesNotContain("Continue", part[2]);
		Assert.Contains("Start Game", part[3]);
		// Exit quits: nothing after it runs.
		Assert.EndsWith("> click Exit", screen.TrimEnd());
		Assert.DoesNotContain("exception", Play.Errors);
	}

	// In-process: the game scene built as the host builds it, driven through the game's code.
	static BumboApplication app;

	// The game scene of a fresh run, waiting for the player in its first room (a new one well
	// before the demo timer ends the run at 720 s).
	static void Run()
	{
		if (app == null || !(app.model.bumboEvent is IdleEvent) || app.view.timerView.timeSoFar >= 400) app = Play.NewRun();
	}

	// The room holding only these enemies (layouts are [column, row], row 0 the front).
	static void Room(EnemyName[,] ground, EnemyName[,] air = null)
	{
		Run();
		foreach (Enemy e in app.model.enemies.ToArray()) if (e.boss) e.BossDespawn();
		app.controller.RemoveEnemies();
		app.model.mapModel.currentRoom.roomType = MapRoom.RoomType.EnemyEncounter;
		app.controller.CreateEnemies(ground, air ?? new EnemyName[3, 3]);
		Play.Log.GetStringBuilder().Clear();
	}

	// The player has spent the turn: the enemies' turn runs until the player's next; the events
	// it went through.
	static string EnemyTurn()
	{
		app.model.actionPoints = 0;
		app.controller.eventsController.SetEvent(new IdleEvent());
		string events = "";
		for (int i = 0; i < 80 && !(app.model.bumboEvent is IdleEvent && app.model.actionPoints > 0); i++)
		{
			if (!events.EndsWith(app.model.bumboEvent.GetType().Name + " ")) events += app.model.bumboEvent.GetType().Name + " ";
			Play.Frames(0.25f);
		}
		return events;
	}

	[Fact]
	public void ADipWalksUpPrimesAndStrikesTurnByTurn()
	{
		EnemyName[,] ground = new EnemyName[3, 3];
		ground[1, 2] = EnemyName.Dip;
		Room(ground);
		Enemy dip = app.model.enemies[0];
		app.model.characterSheet.hitPoints = 3;
		app.model.characterSheet.soulHearts = 0;
		// The chain by hand: the chance to cast waits, ending it starts the monsters' turn.
		app.model.actionPoints = 0;
		app.controller.eventsController.SetEvent(new ChanceToCastSpellEvent());
		Play.Frames(1);
		Assert.IsType<ChanceToCastSpellEvent>(app.model.bumboEvent);
		app.controller.eventsController.EndEvent();
		Assert.IsType<StartMonsterTurnEvent>(app.model.bumboEvent);
		Play.Frames(10f, () => app.model.bumboEvent is IdleEvent);
		Assert.Equal(1, dip.position.y);
		Assert.Equal(3, app.model.actionPoints);
		Assert.Contains("EnemiesMoveEvent", EnemyTurn());
		Assert.Equal(2, dip.position.y);
		Assert.Same(dip.gameObject, app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, 2]].owner_ground);
		Assert.Contains("EnemiesPrimeEvent", EnemyTurn());
		Assert.True(dip.primed);
		Assert.Matches("EnemiesAttackEvent .*NewRoundEvent", EnemyTurn());
		Assert.False(dip.primed);
		Assert.Equal(2.5f, app.model.characterSheet.hitPoints);
		Assert.Equal("", Play.Log.ToString());
	}

	// A boom fly in the front row primes and strikes, then turns back; with flies behind it, it
	// turns forward again and stays (the front row is the edge), then strikes again.
	[Fact]
	public void ABoomFlyBlockedBehindInTheFrontRowStaysThere()
	{
		EnemyName[,] air = new EnemyName[3, 3];
		air[1, 0] = air[1, 1] = air[1, 2] = EnemyName.BoomFly;
		Room(new EnemyName[3, 3], air);
		Enemy fly = app.model.enemies.First(e => e.position.y == 2);
		for (int turn = 0; turn < 4; turn++)
		{
			app.model.characterSheet.hitPoints = 3;
			EnemyTurn();
			Assert.True(app.model.bumboEvent is IdleEvent && app.model.actionPoints > 0, "turn " + turn + ": " + app.model.bumboEvent.GetType().Name);
			Assert.Equal(2, fly.position.y);
		}
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	[Fact]
	public void AnEnemyHurtToDeathLeavesTheBoardAndItsRoomEnds()
	{
		EnemyName[,] ground = new EnemyName[3, 3];
		ground[0, 0] = EnemyName.Dip;
		Room(ground);
		Enemy dip = app.model.enemies[0];
		Assert.Equal(2f, dip.health);
		dip.Hurt(1f, Enemy.AttackImmunity.None, null, 0);
		Play.Frames(1);
		Assert.True(dip.alive);
		Assert.Equal("1", dip.healthIndicator.GetComponentInChildren<TMPro.TMP_Text>().text);
		dip.Hurt(1f, Enemy.AttackImmunity.None, null, 0);
		Play.Frames(1);
		Assert.False(dip.alive);
		Assert.Empty(app.model.enemies);
		Assert.False(dip.gameObject.activeSelf);
		Assert.Null(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[0, 2]].owner_ground);
		app.controller.eventsController.SetEvent(new IdleEvent());
		Assert.IsNotType<IdleEvent>(app.model.bumboEvent);
		Assert.Equal("", Play.Log.ToString());
	}

	[Fact]
	public void AHitPeepEyeStepsAsideOnlyIntoAFreeCell()
	{
		// At the left wall its only way is right, where a fly is.
		EnemyName[,] air = new EnemyName[3, 3];
		air[0, 1] = EnemyName.PeepEye;
		air[1, 1] = EnemyName.Fly;
		Room(new EnemyName[3, 3], air);
		Enemy peep = app.model.enemies.First(e => e is PeepEyeEnemy), fly = app.model.enemies.First(e => e is FlyEnemy);
		peep.Hurt(1f, Enemy.AttackImmunity.None, null, 0);
		Play.Frames(1);
		Assert.Equal(0, peep.position.x);
		Assert.Same(fly.gameObject, app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[1, fly.position.y]].owner_air);
		Assert.Equal("", Play.Log.ToString());
	}

	// Damage: the room's multiplier, then a block, then soul hearts before hearts; the hearts shown
	// (F full, H half (its full piece falls away), - empty; soul hearts after the hearts); death
	// sets GameOverEvent.
	[Theory]
	[InlineData(3f, 0f, -1f, 1f, 0, 2f, 0f, "FF-", false)]
	[InlineData(3f, 0f, -0.5f, 2f, 0, 2f, 0f, "FF-", false)]
	[InlineData(3f, 1.5f, -1f, 1f, 0, 3f, 0.5f, "FFFH", false)]
	[InlineData(3f, 0.5f, -1f, 1f, 0, 2.5f, 0f, "FFH", false)]
	[InlineData(3f, 0f, -1f, 1f, 1, 3f, 0f, "FFF", false)]
	[InlineData(1f, 0f, -1f, 1f, 0, 0f, 0f, "---", true)]
	public void DamageGoesThroughMultiplierBlocksAndSoulHearts(float hp, float soul, float damage, float multiplier, int blocks, float hpAfter, float soulAfter, string hearts, bool dead)
	{
		Run();
		Play.Log.GetStringBuilder().Clear();
		CharacterSheet sheet = app.model.characterSheet;
		sheet.hitPoints = hp;
		sheet.soulHearts = soul;
		sheet.bumboRoomModifiers.damageMultiplier = multiplier;
		sheet.bumboRoomModifiers.blocks = blocks;
		app.controller.TakeDamage(damage, null);
		Play.Frames(3);
		Assert.Equal(hpAfter, sheet.hitPoints);
		Assert.Equal(soulAfter, sheet.soulHearts);
		Assert.Equal(0, sheet.bumboRoomModifiers.blocks);
		Assert.Equal(hearts, string.Concat(app.view.hearts.heart.Where(h => h.activeSelf).Select(h => h.transform.GetChild(2).gameObject.activeSelf ? 'H' : h.transform.GetChild(3).gameObject.activeSelf ? 'F' : '-')));
		Assert.Equal(dead, app.model.bumboEvent is GameOverEvent);
		Assert.Equal(dead, app.view.bumboDeadView.gameObject.activeSelf);
		sheet.bumboRoomModifiers.damageMultiplier = 1f;
		Assert.Equal("", Play.Log.ToString());
	}

	public static System.Collections.Generic.IEnumerable<object[]> Enemies()
	{
		return Enum.GetNames(typeof(EnemyName)).Where(n => n != "None").Concat(Enum.GetNames(typeof(BossName)).Select(n => "Boss " + n)).Select(n => new object[] { n });
	}

	// Each enemy (in the middle of the room) and each boss in its room takes four turns: plain,
	// boogered, plain, then hit by the player (its counter, if any, runs) and again.
	[Theory]
	[MemberData(nameof(Enemies))]
	public void EveryEnemyAndBossTakesItsTurns(string name)
	{
		if (name.StartsWith("Boss "))
		{
			Room(new EnemyName[3, 3]);
			app.controller.RemoveEnemies();
			app.model.mapModel.currentRoom.roomType = MapRoom.RoomType.Boss;
			app.model.bossName = (BossName)Enum.Parse(typeof(BossName), name.Substring(5));
			app.controller.CreateEnemies();
		}
		else
		{
			EnemyName n = (EnemyName)Enum.Parse(typeof(EnemyName), name);
			EnemyName[,] ground = new EnemyName[3, 3], air = new EnemyName[3, 3];
			Run();
			(app.model.enemyModel.enemies[n].enemyType == Enemy.EnemyType.Ground ? ground : air)[1, 1] = n;
			// A poop pile is no living enemy: a stone keeps its room from ending.
			if (n == EnemyName.Shit) ground[0, 1] = EnemyName.Stone;
			Room(ground, air);
		}
		Enemy target = app.model.enemies.FirstOrDefault(e => e.boss) ?? app.model.enemies.First(e => e.position.x == 1);
		for (int turn = 0; turn < 4; turn++)
		{
			app.model.characterSheet.hitPoints = 3;
			if (turn == 1) foreach (Enemy e in app.model.enemies.ToArray()) e.Booger(1);
			if (turn == 3)
			{
				target.Hurt(1f, Enemy.AttackImmunity.None, null, target.position.x);
				if (app.model.enemies.Count == 0) break;
				app.controller.eventsController.SetEvent(app.model.isEnemyCountering || app.model.isFogCountering ? new MonsterCounterEvent(new ResetCameraEvent()) : new ResetCameraEvent());
				Play.Frames(10f, () => app.model.bumboEvent is IdleEvent);
			}
			EnemyTurn();
			Assert.True(app.model.bumboEvent is IdleEvent && app.model.actionPoints > 0, name + " turn " + turn + ": " + app.model.bumboEvent.GetType().Name);
		}
		Assert.DoesNotContain("exception", Play.Log.ToString());
		Assert.DoesNotContain("error", Play.Log.ToString());
	}
}
