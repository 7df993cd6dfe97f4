using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The gambling stop between floors: the player's visits go through the host; the rules
// (prices, refusals, prizes, needles, trinket slots) are tried in-process on a stop reached as the
// debug menu's "Finish Floor" reaches it.
public class GamblingTests
{
	// A player who finished floor 1 once: its unlock is saved, so the next floor end leads to the stop.
	static readonly Lazy<string> unlocked = new Lazy<string>(() =>
	{
		string save = Play.NewSaveFolder();
		Play.Run(Play.StartFirstRun + "; key P; wait 1; click Finish Floor; wait 2", save);
		return save;
	});

	static BumboApplication app;

	// A new run as the Brave, ended on floor 1 by the debug menu's "Finish Floor": the stop, at the wheel.
	static void New()
	{
		app = Play.NewRun(Play.Copy(unlocked.Value));
		app.controller.eventsController.SetEvent(new GrabBossRewardEvent());
		Play.Frames(10f, () => UnityEngine.Object.FindObjectOfType<GamblingController>() != null);
		Play.Frames(1f);
		Play.Log.GetStringBuilder().Clear();
	}

	static CharacterSheet sheet { get { return app.model.characterSheet; } }
	static GamblingModel model { get { return app.model.gamblingModel; } }
	static Shop shop { get { return app.controller.gamblingController.shop; } }

	// At a station (0 cups, 1 wheel, 2 shop) with these coins.
	static void At(int station, int coins)
	{
		model.cameraAt = station;
		sheet.coins = coins;
	}

	// The shop's slot, selling this trinket at this price.
	static TrinketPickupView Pickup(int slot, TrinketName trinket, int price)
	{
		TrinketPickupView p = shop.GetPickup(slot).GetComponent<TrinketPickupView>();
		p.SetTrinket(trinket, price);
		p.removePickup = true;
		p.clickable = true;
		// Recorded as the stock, as Init records it.
		app.controller.gamblingController.SaveShopState();
		return p;
	}

	// The next run of that player: to the stop by the debug menu, with 999 coins.
	static string Visit(string then, string first = "")
	{
		string screen = Play.Run(Play.StartRun + "; " + first + "key P; wait 1; click Max Out Coins; wait 1; key P; wait 1; click Finish Floor; wait 5; " + then, Play.Copy(unlocked.Value));
		Assert.DoesNotContain("exception", Play.Errors);
		return screen;
	}

	// ---- the player's visits (host) ----

	[Fact]
	public void TheArrowsMoveToTheCupsAndLeavingPastTheLeftEndStartsTheNextFloor()
	{
		string[] looks = Play.Looks(Visit("look Cup 2; click Left Arrow; wait 1.5; look Cup 2; click Left Arrow; wait 1; look Chapter; wait 12; look"));
		Assert.Contains("Cup 2  @960,440", looks[0]);
		Assert.Contains("Cup 2  @1040,440", looks[1]);
		Assert.Contains("Chapter 2 Intro", looks[2]);
		Assert.Contains("Enemy Room Floor 2", looks[3]);
		Assert.Contains("Money Count  \"999\"", looks[3]);
	}

	[Fact]
	public void TheWheelTakes15CoinsAndShowsThePrizeItGives()
	{
		string[] looks = Play.Looks(Visit("click Wheel Spin; wait 8.5; look Wheel; look Money"));
		string[] prizes = { "Puzzle\\nDamage\\nUp!", "+1 move", "HP UP!", "Spell\\nDamage\\nUP!", "LUCK UP!", "+20\\nCoins!" };
		Assert.Contains(prizes, p => looks[0].Contains(p));
		Assert.Contains(looks[0].Contains("+20") ? "\"1004\"" : "\"984\"", looks[1]);
	}

	[Fact]
	public void TheCupGameTakes5ShowsItsPrizeShufflesAndTheChosenCupPays()
	{
		string[] looks = Play.Looks(Visit("click Left Arrow; wait 1.5; click Cup Game; wait 1; look Trinket Pickup; look Money; wait 8; click Cup 3; wait 2; look textObject; look Heart 4"));
		// The shop's three and the prize shown under the middle cup.
		Assert.Equal(4, looks[0].Split("trinketName").Length - 1);
		Assert.Contains("\"994\"", looks[1]);
		Assert.Contains("You Won A Soul Heart!", looks[2]);
		Assert.Contains("Full", looks[3]);
	}

	[Fact]
	public void TheShopSellsANeedleThatChangesThePickedSpellAHeartAndItsExitLeaves()
	{
		// Hurt once on floor 1 (key D), so that a heart can be bought.
		string[] looks = Play.Looks(Visit("click Right Arrow; wait 1.5; look Shop; click Trinket Pickup; wait 1; look spellNotification; look Spell 2; click Spell 2; wait 4; "
			+ "click Trinket Pickup; wait 1; look Spell 2; click cancelView; wait 3; click Heart Pickup; wait 2; look Heart 3; click Shop Exit; wait 1; look Chapter", "key D; wait 1; "));
		Assert.Contains("Item 4 Price", looks[0]);
		Assert.Equal(3, looks[0].Split("trinketName").Length - 1);
		Assert.Contains("Pick A Spell To Modify", looks[1]);
		Assert.NotEqual(looks[2].Substring(looks[2].IndexOf('\n')), looks[3].Substring(looks[3].IndexOf('\n')));
		Assert.Contains("Full", looks[4]);
		Assert.Contains("Chapter 2 Intro", looks[5]);
	}

	// ---- the rules (in-process) ----

	// The wheel's prizes in the order of Stats: coins, dexterity, puzzle damage, luck, item damage, hit points.
	static readonly WheelView.WheelSlices[] Prizes = { WheelView.WheelSlices.Coin20, WheelView.WheelSlices.Dexterity, WheelView.WheelSlices.PuzzleDamage,
		WheelView.WheelSlices.Luck, WheelView.WheelSlices.ItemDamage, WheelView.WheelSlices.Health };

	static int[] Stats(CharacterSheet c)
	{
		return new[] { c.coins, c.getDex(), c.getPuzzleDamage(), c.getLuck(), c.getItemDamage(), (int)c.hitPoints };
	}

	// What a spin for 15 coins gains: 20 coins, or one of the stat or a heart.
	static int[] Gain(WheelView.WheelSlices prize)
	{
		int[] g = { -15, 0, 0, 0, 0, 0 };
		int i = Array.IndexOf(Prizes, prize);
		if (i == 0) g[0] += 20; else g[i] = 1;
		return g;
	}

	int[] Spin()
	{
		At(1, 15);
		int[] before = Stats(sheet);
		Play.Click(UnityEngine.Object.FindObjectOfType<WheelSpin>());
		Play.Frames(9f);
		return Stats(sheet).Zip(before, (a, b) => a - b).ToArray();
	}

	[Theory]
	[InlineData(WheelView.WheelSlices.Coin20)]
	[InlineData(WheelView.WheelSlices.Dexterity)]
	[InlineData(WheelView.WheelSlices.PuzzleDamage)]
	[InlineData(WheelView.WheelSlices.Luck)]
	[InlineData(WheelView.WheelSlices.ItemDamage)]
	[InlineData(WheelView.WheelSlices.Health)]
	public void TheWheelGivesThePrizeOfItsSlices(WheelView.WheelSlices prize)
	{
		New();
		model.wheelSlices = Enumerable.Repeat(prize, 6).ToArray();
		Assert.Equal(Gain(prize), Spin());
		Assert.Equal("", Play.Log.ToString());
	}

	// Slice n stops at 60n + 30 degrees.
	[Fact]
	public void TheWheelGivesThePrizeOfTheSliceItStopsOn()
	{
		New();
		int[] gained = Spin();
		int slice = (Mathf.RoundToInt((app.view.gamblingView.wheelView.wheelObject.transform.localRotation.eulerAngles.y - 30f) / 60f) % 6 + 6) % 6;
		Assert.Equal(Gain(model.wheelSlices[slice]), gained);
	}

	// Too few coins, or the wrong station, and nothing is bought or played.
	[Theory]
	[InlineData("wheel", 1, 14)]
	[InlineData("wheel", 0, 999)]
	[InlineData("cups", 0, 4)]
	[InlineData("cups", 1, 999)]
	[InlineData("needle", 2, 4)]
	[InlineData("needle", 1, 999)]
	[InlineData("heart", 2, 0)]
	public void NothingIsBoughtWithoutTheCoinsOrAwayFromItsStation(string what, int station, int coins)
	{
		New();
		sheet.hitPoints = 2;
		At(station, coins);
		int[] before = Stats(sheet);
		Component target = what == "wheel" ? (Component)UnityEngine.Object.FindObjectOfType<WheelSpin>() : what == "cups" ? app.controller.gamblingController.cupGamble
			: what == "needle" ? Pickup(0, TrinketName.DamagePrick, 5) : (Component)shop.GetPickup(3).GetComponent<HeartPickupView>();
		Play.Click(target);
		Play.Frames(9f);
		Assert.Equal(before, Stats(sheet));
		Assert.IsType<GamblingEvent>(app.model.bumboEvent);
	}

	[Fact]
	public void TheShopPricesItsNeedlesAndHeart()
	{
		New();
		ItemPriceView[] tags = { shop.item1Price, shop.item2Price, shop.item3Price };
		for (int i = 0; i < 3; i++)
		{
			TrinketName t = shop.GetPickup(i).GetComponent<TrinketPickupView>().trinket.trinketName;
			Assert.Equal(t == TrinketName.ShufflePrick ? "2" : t == TrinketName.DamagePrick || t == TrinketName.ChargePrick ? "4" : "5", tags[i].priceText.text);
		}
		Assert.Equal(ProgressionController.LoadProgression().unlocks[(int)UnlockName.UpgradedHearts] ? "3" : "1", shop.item4Price.priceText.text);
	}

	// A needle asks for a spell, changes that one, and costs its price.
	[Theory]
	[InlineData(TrinketName.ManaPrick)]
	[InlineData(TrinketName.DamagePrick)]
	[InlineData(TrinketName.RandomPrick)]
	[InlineData(TrinketName.ShufflePrick)]
	public void ANeedleChangesThePickedSpell(TrinketName needle)
	{
		New();
		At(2, 5);
		SpellElement pliers = sheet.spells[1];
		string before = string.Join(",", pliers.Cost) + "/" + pliers.baseDamage;
		Play.Click(Pickup(0, needle, 5));
		Assert.IsType<SpellModifyEvent>(app.model.bumboEvent);
		Play.Click(app.view.spells[1]);
		Play.Frames(4f);
		SpellElement now = sheet.spells[1];
		Assert.NotEqual(before, now == pliers ? string.Join(",", now.Cost) + "/" + now.baseDamage : "another spell");
		if (needle == TrinketName.ManaPrick) Assert.Equal(3, now.Cost[0]);
		if (needle == TrinketName.DamagePrick) Assert.Equal(1, now.baseDamage);
		Assert.Equal(0, sheet.coins);
		Assert.IsType<GamblingEvent>(app.model.bumboEvent);
	}

	[Fact]
	public void CancellingANeedleGivesBackItsCoinsAndPutsItBack()
	{
		New();
		At(2, 5);
		Play.Click(Pickup(1, TrinketName.DamagePrick, 5));
		Assert.Equal(0, sheet.coins);
		Play.Click(app.view.GUICamera.GetComponent<GUISide>().cancelView);
		Play.Frames(3f);
		Assert.Equal(5, sheet.coins);
		Assert.NotNull(shop.GetPickup(1));
		Assert.IsType<GamblingEvent>(app.model.bumboEvent);
	}

	// A bought trinket is held while a slot is free, else it replaces the one picked; the shop
	// sells on after.
	[Fact]
	public void ABoughtTrinketIsHeldOrReplacesOne()
	{
		New();
		At(2, 21);
		TrinketName[] t = app.model.trinketModel.validTrinkets.Where(n => app.model.trinketModel.trinkets[n].Category != TrinketElement.TrinketCategory.Prick).Take(6).ToArray();
		for (int i = 0; i < 3; i++) sheet.trinkets.Add(app.model.trinketModel.trinkets[t[i]]);
		Play.Click(Pickup(0, t[3], 7));
		Assert.Equal(t.Take(4), sheet.trinkets.Select(x => x.trinketName));
		Play.Click(Pickup(1, t[4], 7));
		Assert.IsType<TrinketReplaceEvent>(app.model.bumboEvent);
		Play.Click(app.view.GUICamera.GetComponent<GUISide>().trinkets[1].GetComponent<TrinketView>());
		Play.Frames(1f);
		Assert.Equal(new[] { t[0], t[4], t[2], t[3] }, sheet.trinkets.Select(x => x.trinketName));
		Play.Click(Pickup(2, t[5], 7));
		Assert.Equal(0, sheet.coins);
		Assert.IsType<TrinketReplaceEvent>(app.model.bumboEvent);
	}
}
