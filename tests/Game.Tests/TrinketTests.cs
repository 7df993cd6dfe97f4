using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TrinketTests
{
	// From the start to a run's first room, then the debug menu's trinket editor.
	const string Start = Play.StartFirstRun + "; key P; wait 1; click Edit Trinkets; wait 1";

	// Puts the named trinkets into the first slots with the editor (its entries are told apart by
	// their labels: a first run of the same input reads their ids), applies, then plays on.
	static string[] WithTrinkets(string then, params string[] names)
	{
		string list = Play.Run(Start + "; look Debug Trinkets");
		string pick = string.Concat(names.Select((n, i) => "; click " + Regex.Match(list, @"\[(\d+)\] Trinket\(Clone\).*\n.*""" + n + "\"").Groups[1].Value + "; click Trinket Slot " + (i + 1)));
		string screen = Play.Run(Start + pick + "; click Apply; wait 1; " + then);
		Assert.DoesNotContain("exception", Play.Errors);
		// What each "look" of the commands after the editor printed.
		return Play.Looks(screen.Substring(screen.IndexOf("> click Apply")));
	}

	[Fact]
	public void ClickingAHeldTrinketUsesItUntilItsUsesRunOut()
	{
		string[] looks = WithTrinkets("look trinket; look Mana; click trinkets1; wait 1; look Mana; look trinket; click trinkets0; wait 1; look trinket; click trinkets0; wait 1; look trinket",
			"RainbowTick", "LotusPetal");
		Assert.Contains("trinketUsesCount0  \"2\"", looks[0]);
		Assert.Contains("Pee  \"0\"", looks[1]);
		// The lotus petal gives 3 of each mana and goes.
		Assert.Contains("Pee  \"3\"", looks[2]);
		Assert.Matches(@"trinkets1  @[\d,]+\n", looks[3]);
		Assert.Contains("trinketUsesCount0  \"1\"", looks[4]);
		Assert.Matches(@"trinkets0  @[\d,]+  ""frame", looks[4]);
		Assert.DoesNotContain("trinketUsesCount0", looks[5]);
		Assert.Matches(@"trinkets0  @[\d,]+\n", looks[5]);
	}

	[Fact]
	public void AHeldOneUpTakesTheFirstDeathAndGoes()
	{
		string[] looks = WithTrinkets("key D; key D; key D; wait 1; look Hearts; key D; key D; key D; wait 1; look Hearts", "OneUp");
		// Three hits kill the Brave: the 1up gives its three hearts back, the next three end the run.
		Assert.Equal(3, Regex.Matches(looks[0], "Full").Count);
		Assert.Equal(0, Regex.Matches(looks[1], "Full").Count);
	}

	// --- In the process: a run's first room, played through the game's own code.

	static BumboApplication app;

	static void Until<T>()
	{
		Play.Frames(30f, () => app.model.bumboEvent is T);
	}

	static void Event(BumboEvent e)
	{
		app.controller.eventsController.SetEvent(e);
		Until<IdleEvent>();
	}

	static Enemy Living() { return app.model.enemies.FirstOrDefault(e => e.alive); }

	static void Hit(float damage, Enemy.AttackImmunity kind)
	{
		Enemy e = Living();
		if (e != null) e.Hurt(damage < 0 ? e.health : damage, kind, null, e.position.x);
	}

	// Every trinket class there is (the debug editor can hand a run any of them).
	public static IEnumerable<object[]> Classes()
	{
		Type[] bases = { typeof(TrinketElement), typeof(UseTrinket), typeof(StatTrinket), typeof(SpecialTrinket), typeof(SpellModTrinket), typeof(PrickTrinket) };
		return typeof(TrinketElement).Assembly.GetTypes().Where(t => typeof(TrinketElement).IsAssignableFrom(t) && !bases.Contains(t)).OrderBy(t => t.Name).Select(t => new object[] { t.Name });
	}

	// Where play reaches each trinket hook: a moment of play, then the hooks it asks.
	static readonly string[] Moments =
	{
		"room: StartRoom StartRound ChangeTrinket AddToDex AddToPuzzleDamage AddToLuck AddToHealth ChampionChance AmbushChance PoopAtRoomStart TootAtRoomStart BoogerAtRoomStart BoneAtRoomStart",
		"hit: OnEnemyHit OnEnemyPuzzleHit ChanceOfPoison ChanceOfBlind ChanceToKnockback Splash AddToCrit ChanceOfGainingRandomManaFromAttack ChanceOfGainingHealthFromAttack ChanceOfGainingAPFromAttack",
		"spellhit: OnEnemySpellHit", "booger: BoogerDamage",
		"kill: OnKill ChanceOfGainingAPFromKill ChanceOfGainingHealthFromKill SoulOnKill RewardKill WildTileOnKill ShuffleOnKill",
		"flick: AddToSpellDamage", "combos: AddToBoneDamage AddToToothDamage PoopComboValue",
		"puzzle: StartingBlocks AddWildOnStart ManaOnWild ManaMultiplier NurfCurse HurtAllOnCurseMatch PoopDamage EffectMultiplier",
		"move: ExtraMoveChance", "cast: RerollSpellCost RechargeOnSpell",
		"struck: AddToDodge Invulnerable OnHurt CoinOnHurt HealthChange ChanceForCounterAttack",
		"turn: EndRound ChanceToHurtMovingEnemies", "halfheart: RemoveCurseOnRoundStart AtHalfHeart",
		"reward: ExtraCoins DoubleReward EndRoom EndChapter", "shop: ReducePrice QualifySpell UpdateSpell", "use: Use", "death: InsteadOfDeath"
	};

	static void Act(string moment, TrinketElement t)
	{
		TrinketController tc = app.controller.trinketController;
		switch (moment)
		{
			case "room": Event(new RoomStartEvent()); break;
			case "hit": Hit(1, Enemy.AttackImmunity.ReducePuzzleDamage); break;
			case "spellhit": Hit(1, Enemy.AttackImmunity.ReduceSpellDamage); break;
			case "booger": Living().Booger(1); break;
			case "kill": Hit(-1, Enemy.AttackImmunity.ReducePuzzleDamage); break;
			case "flick": app.model.combos.Add(new FlickCombo(1)); Event(new FlickAttackEvent()); break;
			case "combos":
				app.view.puzzle.AddCombo(Block.BlockType.Bone, 4);
				app.view.puzzle.AddCombo(Block.BlockType.Tooth, 4);
				app.view.puzzle.AddCombo(Block.BlockType.Poop, 4);
				app.model.combos.Clear();
				break;
			case "puzzle":
				// What the puzzle asks when it fills, clears shapes (wilds, curses) and drops poop.
				tc.StartingBlocks(); tc.AddWildOnStart(); tc.ManaOnWild(1); tc.ManaMultiplier(); tc.NurfCurse(); tc.HurtAllOnCurseMatch(); tc.PoopDamage();
				break;
			case "move": app.controller.ModifyActionPoint(1); break;
			case "cast": app.Notify("spell.cast", app.view.spells[0]); Event(new IdleEvent()); break;
			case "struck": Living().AnimateAttack(); app.controller.CounterDamage(Living()); break;
			case "turn": Event(new StartMonsterTurnEvent()); break;
			case "halfheart": app.model.characterSheet.hitPoints = 0.5f; Event(new NewRoundEvent()); break;
			case "reward": app.controller.CalculateReward(); tc.EndRoom(); tc.EndChapter(); break;
			case "shop":
				// The shop's prices; a needle bought there checks every spell, then changes one.
				tc.ReducePrice();
				if (t is PrickTrinket)
				{
					for (int i = 0; i < app.model.characterSheet.spells.Count; i++) ((PrickTrinket)t).QualifySpell(i);
					foreach (int i in Enumerable.Range(0, app.model.characterSheet.spells.Count).Where(i => !app.view.spells[i].IsDisabled()).Take(1)) ((PrickTrinket)t).UpdateSpell(i);
				}
				break;
			case "use":
				// A use costs one (the ticks only when they find a cost to lower, the clay copies
				// another trinket held).
				int uses = t.uses;
				Play.Click(app.view.GUICamera.GetComponent<GUISide>().trinkets[0]);
				if (!(t is BrownTickTrinket || t is ModelingClayTrinket)) Assert.Equal(uses - 1, t.uses);
				break;
			case "death": app.controller.TakeDamage(-20f); break;
		}
	}

	[Theory]
	[MemberData(nameof(Classes))]
	public void EveryTrinketActsThroughTheGame(string name)
	{
		TrinketElement t = (TrinketElement)Activator.CreateInstance(typeof(TrinketElement).Assembly.GetType(name));
		string[] hooks = t.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m.GetBaseDefinition() != m).Select(m => m.Name).ToArray();
		string[] moments = Moments.Where(m => hooks.Any(h => m.Split(' ').Contains(h))).Select(m => m.Split(':')[0]).ToArray();
		Assert.All(hooks, h => Assert.Contains(Moments, m => m.Split(' ').Contains(h)));
		app = Play.NewRun();
		app.model.characterSheet.trinkets.Add(t);
		app.controller.UpdateTrinkets();
		foreach (string m in moments) Act(m, t);
		Play.Frames(0.5f);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	// --- The rules of the hooks that join the trinkets to the player's attacks.

	// Two Tados side by side in the middle row ([0] at x 1, [1] at x 0); the cell behind [0] is free.
	static Enemy[] TwoTados()
	{
		app.controller.RemoveEnemies();
		EnemyName[,] ground = new EnemyName[3, 3], air = new EnemyName[3, 3];
		ground[1, 1] = ground[0, 1] = EnemyName.Tado;
		app.controller.CreateEnemies(ground, air);
		return app.model.enemies.OrderByDescending(e => e.position.x).ToArray();
	}

	static void Hold(TrinketName name, int count)
	{
		for (int i = 0; i < count; i++) app.model.characterSheet.trinkets.Add(app.model.trinketModel.trinkets[name]);
	}

	// Enough copies make the chance certain; an enemy's own strike (SuperAttack) carries nothing.
	[Theory]
	[InlineData(TrinketName.PinkEye, 4, 0)]
	[InlineData(TrinketName.MomsPhoto, 4, 1)]
	[InlineData(TrinketName.SuperBall, 2, 2)]
	[InlineData(TrinketName.MysteriousBag, 4, 3)]
	[InlineData(TrinketName.Tweezers, 2, 4)]
	[InlineData(TrinketName.BloodyBattery, 4, 5)]
	public void APlayersHitCarriesTheHeldTrinketsAttackEffect(TrinketName name, int copies, int effect)
	{
		app = Play.NewRun();
		Enemy[] e = TwoTados();
		Hold(name, copies);
		// poison, blind, row, the neighbour's health, all mana, action points
		Func<float[]> state = () => new float[] { e[0].poison, e[0].blind, e[0].position.y, e[1].health, app.model.mana.Sum(m => m), app.model.actionPoints };
		float[] before = state();
		e[0].Hurt(1, Enemy.AttackImmunity.SuperAttack);
		Assert.Equal(before, state());
		e[0].Hurt(1, Enemy.AttackImmunity.ReducePuzzleDamage);
		float[] after = state();
		for (int i = 0; i < before.Length; i++) Assert.Equal(before[i] + (i != effect ? 0 : i == 2 || i == 3 ? -1 : 1), after[i]);
		Play.Frames(1);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}

	[Fact]
	public void BoogersHurtWithSinusInfection()
	{
		app = Play.NewRun();
		Enemy[] e = TwoTados();
		e[0].Booger(1);
		Hold(TrinketName.SinusInfection, 1);
		e[1].Booger(1);
		Assert.Equal(new[] { 4f, 3f }, e.Select(x => x.health));
		Assert.Equal(1, e[1].boogerCounter);
	}

	// Target: 15% crit a copy (double damage); Artery: 10% a copy to heal half a heart on a kill.
	[Fact]
	public void CritsAndKillHealsComeByTheirChance()
	{
		app = Play.NewRun();
		Enemy[] e = TwoTados();
		e[0].health = 100;
		for (int i = 0; i < 20; i++) e[0].Hurt(1, Enemy.AttackImmunity.ReducePuzzleDamage);
		Assert.Equal(80, e[0].health);
		Hold(TrinketName.Target, 4);
		for (int i = 0; i < 20; i++) e[0].Hurt(1, Enemy.AttackImmunity.ReducePuzzleDamage);
		Assert.InRange(e[0].health, 41, 59);

		app.model.characterSheet.trinkets.Clear();
		Hold(TrinketName.Artery, 4);
		app.model.characterSheet.hitPoints = 1;
		for (int i = 0; i < 10; i++) app.controller.trinketController.OnKill();
		Assert.InRange(app.model.characterSheet.hitPoints, 1.5f, 3f);
	}

	// A trinket pickup in a treasure room: taken into a free slot, else it replaces the one clicked.
	[Theory]
	[InlineData(3)]
	[InlineData(4)]
	public void APickedUpTrinketIsHeldOrReplacesOne(int held)
	{
		app = Play.NewRun();
		Hold(TrinketName.Clover, held);
		app.controller.UpdateTrinkets();
		app.controller.debugController.GoToTreasure();
		Until<TreasureStartEvent>();
		TrinketPickupView pickup = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Pickups/Trinket Pickup"))).GetComponent<TrinketPickupView>();
		pickup.SetTrinket(TrinketName.Magnet, 0);
		pickup.SetClickable(true);
		Play.Click(pickup.gameObject);
		if (held == 4)
		{
			Assert.IsType<TrinketReplaceEvent>(app.model.bumboEvent);
			Play.Click(app.view.GUICamera.GetComponent<GUISide>().trinkets[2]);
		}
		Play.Frames(1);
		Assert.Equal(4, app.model.characterSheet.trinkets.Count);
		Assert.Equal(held == 4 ? 2 : 3, app.model.characterSheet.trinkets.FindIndex(t => t.trinketName == TrinketName.Magnet));
		Assert.IsNotType<TreasureStartEvent>(app.model.bumboEvent);
		Assert.DoesNotContain("exception", Play.Log.ToString());
	}
}
