/*
 * Supplies trinket lookup tables and the icon materials for each trinket category. The
 * trinketNames, trinketKA and trinkets properties each build a new dictionary on every get, and
 * trinkets also builds new trinket objects each time, so callers that need stable instances or
 * repeated lookups should keep the returned value. validTrinkets reads saved progression on each
 * get and adds unlockable trinkets to a fixed base list. FillDictionary copies the materials array
 * into trinketMaterial once, while Icon searches the array itself, so Icon works whether or not
 * FillDictionary has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrinketModel : BumboElement
{
	/// <summary>
	/// Pairs each category with a material list; FillDictionary and Icon both read it, and both
	/// hand out these same list objects rather than copies.
	/// </summary>
	public TrinketMaterial[] materials;
	/// <summary>
	/// Set only by FillDictionary after its loop finishes; it stops a second call from re-adding
	/// keys, which Dictionary.Add would reject with an ArgumentException.
	/// </summary>
	public bool populatedMaterial;
	/// <summary>
	/// Filled only by FillDictionary and empty until that runs, so code that reads it directly must
	/// make sure FillDictionary has been called first.
	/// </summary>
	public Dictionary<TrinketElement.TrinketCategory, List<Material>> trinketMaterial = new Dictionary<TrinketElement.TrinketCategory, List<Material>>();

	/// <summary>
	/// Maps text to TrinketName, with each key spelled exactly as its enum member, so a trinket
	/// held as a name string resolves here. A missing name throws KeyNotFoundException through the
	/// indexer. A new dictionary is built on every get.
	/// </summary>
	public Dictionary<string, TrinketName> trinketNames
	{
		get
		{
			// Dictionary.Add throws ArgumentException on a repeated key, so a duplicated line here
			// fails on the first read of the property rather than silently overwriting an entry.
			Dictionary<string, TrinketName> dictionary = new Dictionary<string, TrinketName>();
			// Keys use the default case-sensitive string comparer, so "superball" would not match
			// "SuperBall".
			dictionary.Add("SuperBall", TrinketName.SuperBall);
			dictionary.Add("PinkEye", TrinketName.PinkEye);
			dictionary.Add("ThumbTack", TrinketName.ThumbTack);
			dictionary.Add("MysteriousBag", TrinketName.MysteriousBag);
			dictionary.Add("MomsPhoto", TrinketName.MomsPhoto);
			dictionary.Add("Tweezers", TrinketName.Tweezers);
			dictionary.Add("DrakulaTeeth", TrinketName.DrakulaTeeth);
			dictionary.Add("CatNip", TrinketName.CatNip);
			dictionary.Add("RatTail", TrinketName.RatTail);
			dictionary.Add("BloodyBattery", TrinketName.BloodyBattery);
			dictionary.Add("AABattery", TrinketName.AABattery);
			dictionary.Add("Horn", TrinketName.Horn);
			dictionary.Add("TurtleShell", TrinketName.TurtleShell);
			dictionary.Add("Breakfast", TrinketName.Breakfast);
			dictionary.Add("Hoof", TrinketName.Hoof);
			dictionary.Add("Clover", TrinketName.Clover);
			dictionary.Add("ToiletSeat", TrinketName.ToiletSeat);
			dictionary.Add("Turdy", TrinketName.Turdy);
			dictionary.Add("ChickenBone", TrinketName.ChickenBone);
			dictionary.Add("FalseTeeth", TrinketName.FalseTeeth);
			dictionary.Add("UsedTissue", TrinketName.UsedTissue);
			dictionary.Add("RatHeart", TrinketName.RatHeart);
			dictionary.Add("MysticMarble", TrinketName.MysticMarble);
			dictionary.Add("CurvedHorn", TrinketName.CurvedHorn);
			dictionary.Add("AAABattery", TrinketName.AAABattery);
			dictionary.Add("SmallBox", TrinketName.SmallBox);
			dictionary.Add("BoneSpur", TrinketName.BoneSpur);
			dictionary.Add("Target", TrinketName.Target);
			dictionary.Add("SilverSkull", TrinketName.SilverSkull);
			dictionary.Add("Artery", TrinketName.Artery);
			dictionary.Add("StemCell", TrinketName.StemCell);
			dictionary.Add("HeartLocket", TrinketName.HeartLocket);
			dictionary.Add("Plunger", TrinketName.Plunger);
			dictionary.Add("Rib", TrinketName.Rib);
			dictionary.Add("NoseGoblin", TrinketName.NoseGoblin);
			dictionary.Add("OldTooth", TrinketName.OldTooth);
			dictionary.Add("Sample", TrinketName.Sample);
			dictionary.Add("CoinPurse", TrinketName.CoinPurse);
			dictionary.Add("Magnet", TrinketName.Magnet);
			dictionary.Add("Death", TrinketName.Death);
			dictionary.Add("TheDevil", TrinketName.TheDevil);
			dictionary.Add("LotusPetal", TrinketName.LotusPetal);
			dictionary.Add("Boom", TrinketName.Boom);
			dictionary.Add("Dinner", TrinketName.Dinner);
			dictionary.Add("Hierophant", TrinketName.Hierophant);
			dictionary.Add("Experimental", TrinketName.Experimental);
			dictionary.Add("ModelingClay", TrinketName.ModelingClay);
			dictionary.Add("Thermos", TrinketName.Thermos);
			dictionary.Add("TheStars", TrinketName.TheStars);
			dictionary.Add("TheFool", TrinketName.TheFool);
			dictionary.Add("PuzzlePiece", TrinketName.PuzzlePiece);
			dictionary.Add("ThreeDollarBill", TrinketName.ThreeDollarBill);
			dictionary.Add("Pinky", TrinketName.Pinky);
			dictionary.Add("EggBeater", TrinketName.EggBeater);
			dictionary.Add("WhiteCandle", TrinketName.WhiteCandle);
			dictionary.Add("NineVolt", TrinketName.NineVolt);
			dictionary.Add("StrayBarb", TrinketName.StrayBarb);
			dictionary.Add("Curio", TrinketName.Curio);
			dictionary.Add("Feather", TrinketName.Feather);
			dictionary.Add("SharpNail", TrinketName.SharpNail);
			dictionary.Add("RainbowTick", TrinketName.RainbowTick);
			dictionary.Add("BrownTick", TrinketName.BrownTick);
			dictionary.Add("ColostomyBag", TrinketName.ColostomyBag);
			dictionary.Add("Goober", TrinketName.Goober);
			dictionary.Add("Fracture", TrinketName.Fracture);
			dictionary.Add("ButterBean", TrinketName.ButterBean);
			dictionary.Add("ManaPrick", TrinketName.ManaPrick);
			dictionary.Add("DamagePrick", TrinketName.DamagePrick);
			dictionary.Add("ChargePrick", TrinketName.ChargePrick);
			dictionary.Add("RandomPrick", TrinketName.RandomPrick);
			dictionary.Add("ShufflePrick", TrinketName.ShufflePrick);
			dictionary.Add("CashGrab", TrinketName.CashGrab);
			dictionary.Add("NegaCrown", TrinketName.NegaCrown);
			dictionary.Add("TwitchyEar", TrinketName.TwitchyEar);
			dictionary.Add("SteamSale", TrinketName.SteamSale);
			dictionary.Add("BloodBag", TrinketName.BloodBag);
			dictionary.Add("Glitch", TrinketName.Glitch);
			dictionary.Add("PainfulBag", TrinketName.PainfulBag);
			dictionary.Add("BagOfLeeches", TrinketName.BagOfLeeches);
			// The hidden trinkets are listed like the rest, so their names resolve even though
			// validTrinkets never returns them.
			dictionary.Add("BraveHiddenTrinket", TrinketName.BraveHiddenTrinket);
			dictionary.Add("StoutHiddenTrinket", TrinketName.StoutHiddenTrinket);
			dictionary.Add("NimbleHiddenTrinket", TrinketName.NimbleHiddenTrinket);
			dictionary.Add("WeirdHiddenTrinket", TrinketName.WeirdHiddenTrinket);
			dictionary.Add("DeadHiddenTrinket", TrinketName.DeadHiddenTrinket);
			dictionary.Add("EmptyHiddenTrinket", TrinketName.EmptyHiddenTrinket);
			dictionary.Add("BagOSucking", TrinketName.BagOSucking);
			dictionary.Add("BagOJuice", TrinketName.BagOJuice);
			dictionary.Add("BagOTrash", TrinketName.BagOTrash);
			dictionary.Add("RainbowBag", TrinketName.RainbowBag);
			dictionary.Add("SoulBag", TrinketName.SoulBag);
			dictionary.Add("SwallowedPenny", TrinketName.SwallowedPenny);
			dictionary.Add("BlackMagic", TrinketName.BlackMagic);
			dictionary.Add("PinkBow", TrinketName.PinkBow);
			dictionary.Add("BlackCandle", TrinketName.BlackCandle);
			dictionary.Add("OneUp", TrinketName.OneUp);
			dictionary.Add("SinusInfection", TrinketName.SinusInfection);
			dictionary.Add("SantaSangre", TrinketName.SantaSangre);
			dictionary.Add("IBS", TrinketName.IBS);
			dictionary.Add("WetDiaper", TrinketName.WetDiaper);
			dictionary.Add("Norovirus", TrinketName.Norovirus);
			return dictionary;
		}
	}

	/// <summary>
	/// Maps each TrinketName to display text. No rule derives a value from its key: SuperBall
	/// becomes "Super Ball", CurvedHorn keeps no space, ChargePrick becomes "Charge Needle", and
	/// some entries are in English while others use a different script. Each value therefore has to
	/// be written by hand when a trinket is added.
	/// </summary>
	public Dictionary<TrinketName, string> trinketKA
	{
		get
		{
			Dictionary<TrinketName, string> dictionary = new Dictionary<TrinketName, string>();
			dictionary.Add(TrinketName.SuperBall, "Super Ball");
			dictionary.Add(TrinketName.PinkEye, "Pink Eye");
			dictionary.Add(TrinketName.ThumbTack, "图钉");
			dictionary.Add(TrinketName.MysteriousBag, "神秘袋子");
			dictionary.Add(TrinketName.MomsPhoto, "Mom's Photo");
			dictionary.Add(TrinketName.Tweezers, "Tweezers");
			dictionary.Add(TrinketName.DrakulaTeeth, "德古拉牙齿");
			dictionary.Add(TrinketName.CatNip, "Catnip");
			dictionary.Add(TrinketName.RatTail, "鼠尾巴");
			dictionary.Add(TrinketName.BloodyBattery, "染血电池");
			dictionary.Add(TrinketName.AABattery, "AA电池");
			dictionary.Add(TrinketName.Horn, "Horn");
			dictionary.Add(TrinketName.TurtleShell, "龟壳");
			dictionary.Add(TrinketName.Breakfast, "Breakfast");
			dictionary.Add(TrinketName.Hoof, "Hoof");
			dictionary.Add(TrinketName.Clover, "Clover");
			dictionary.Add(TrinketName.ToiletSeat, "马桶垫圈");
			dictionary.Add(TrinketName.Turdy, "Turdy");
			dictionary.Add(TrinketName.ChickenBone, "Chicken Bone");
			dictionary.Add(TrinketName.FalseTeeth, "假牙");
			dictionary.Add(TrinketName.UsedTissue, "用过的纸巾");
			dictionary.Add(TrinketName.RatHeart, "鼠心");
			dictionary.Add(TrinketName.MysticMarble, "神秘弹珠");
			dictionary.Add(TrinketName.CurvedHorn, "CurvedHorn");
			dictionary.Add(TrinketName.AAABattery, "AAA电池");
			dictionary.Add(TrinketName.SmallBox, "小盒子");
			dictionary.Add(TrinketName.BoneSpur, "骨刺");
			dictionary.Add(TrinketName.Target, "Target");
			dictionary.Add(TrinketName.SilverSkull, "银色骷髅");
			dictionary.Add(TrinketName.Artery, "Artery");
			dictionary.Add(TrinketName.StemCell, "干细胞");
			dictionary.Add(TrinketName.HeartLocket, "爱心吊坠");
			dictionary.Add(TrinketName.Plunger, "Plunger");
			dictionary.Add(TrinketName.Rib, "Rib");
			dictionary.Add(TrinketName.NoseGoblin, "Nose Goblin");
			dictionary.Add(TrinketName.OldTooth, "旧牙齿");
			dictionary.Add(TrinketName.Sample, "Sample");
			dictionary.Add(TrinketName.CoinPurse, "钱包");
			dictionary.Add(TrinketName.Magnet, "Magnet");
			dictionary.Add(TrinketName.Death, "Death");
			dictionary.Add(TrinketName.TheDevil, "恶魔");
			dictionary.Add(TrinketName.LotusPetal, "莲花瓣");
			dictionary.Add(TrinketName.Boom, "Boom");
			dictionary.Add(TrinketName.Dinner, "Dinner");
			dictionary.Add(TrinketName.Hierophant, "Hierophant");
			dictionary.Add(TrinketName.Experimental, "Experimental");
			dictionary.Add(TrinketName.ModelingClay, "陶土");
			dictionary.Add(TrinketName.Thermos, "Thermos");
			dictionary.Add(TrinketName.TheStars, "星星");
			dictionary.Add(TrinketName.TheFool, "The Fool");
			dictionary.Add(TrinketName.PuzzlePiece, "拼图碎片");
			dictionary.Add(TrinketName.ThreeDollarBill, "3美刀");
			dictionary.Add(TrinketName.Pinky, "Pinky");
			dictionary.Add(TrinketName.EggBeater, "打蛋器");
			dictionary.Add(TrinketName.WhiteCandle, "白蜡烛");
			dictionary.Add(TrinketName.NineVolt, "9伏");
			dictionary.Add(TrinketName.StrayBarb, "Stray Barb");
			dictionary.Add(TrinketName.Curio, "Curio");
			dictionary.Add(TrinketName.Feather, "Feather");
			dictionary.Add(TrinketName.SharpNail, "Sharp Nail");
			dictionary.Add(TrinketName.RainbowTick, "Rainbow Tick");
			dictionary.Add(TrinketName.BrownTick, "Brown Tick");
			dictionary.Add(TrinketName.ColostomyBag, "结肠瘘袋");
			dictionary.Add(TrinketName.Goober, "Goober");
			dictionary.Add(TrinketName.Fracture, "Fracture");
			dictionary.Add(TrinketName.ButterBean, "利马豆");
			dictionary.Add(TrinketName.ManaPrick, "魔力针");
			dictionary.Add(TrinketName.DamagePrick, "伤害针");
			dictionary.Add(TrinketName.ChargePrick, "Charge Needle");
			dictionary.Add(TrinketName.RandomPrick, "随机针");
			dictionary.Add(TrinketName.ShufflePrick, "Shuffle Needle");
			dictionary.Add(TrinketName.CashGrab, "Cash Grab");
			dictionary.Add(TrinketName.NegaCrown, "Nega Crown");
			dictionary.Add(TrinketName.TwitchyEar, "Twitchy Ear");
			dictionary.Add(TrinketName.SteamSale, "Steam Sale");
			dictionary.Add(TrinketName.BloodBag, "Blood Bag");
			dictionary.Add(TrinketName.Glitch, "Glitch");
			dictionary.Add(TrinketName.PainfulBag, "Painful Bag");
			dictionary.Add(TrinketName.BagOfLeeches, "Bag Of Leeches");
			// Hidden trinkets show as an ability of a character type rather than as an item name;
			// for example, BraveHiddenTrinket reads "Brave's Ability".
			dictionary.Add(TrinketName.BraveHiddenTrinket, "Brave's Ability");
			dictionary.Add(TrinketName.StoutHiddenTrinket, "Stout's Ability");
			dictionary.Add(TrinketName.NimbleHiddenTrinket, "Nimble's Ability");
			dictionary.Add(TrinketName.WeirdHiddenTrinket, "Weird's Ability");
			dictionary.Add(TrinketName.DeadHiddenTrinket, "Dead's Ability");
			dictionary.Add(TrinketName.EmptyHiddenTrinket, "Empty's Ability");
			dictionary.Add(TrinketName.BagOSucking, "Bag-O-Sucking");
			dictionary.Add(TrinketName.BagOJuice, "Bag-O-Juice");
			dictionary.Add(TrinketName.BagOTrash, "Bag-O-Trash");
			dictionary.Add(TrinketName.RainbowBag, "彩虹袋");
			dictionary.Add(TrinketName.SoulBag, "Soul Bag");
			dictionary.Add(TrinketName.SwallowedPenny, "误食硬币");
			dictionary.Add(TrinketName.BlackMagic, "黑魔法");
			dictionary.Add(TrinketName.PinkBow, "粉弓");
			dictionary.Add(TrinketName.BlackCandle, "黑蜡烛");
			dictionary.Add(TrinketName.OneUp, "1up");
			dictionary.Add(TrinketName.SinusInfection, "鼻窦感染");
			dictionary.Add(TrinketName.SantaSangre, "圣血");
			dictionary.Add(TrinketName.IBS, "IBS");
			dictionary.Add(TrinketName.WetDiaper, "湿尿布");
			dictionary.Add(TrinketName.Norovirus, "Norovirus");
			return dictionary;
		}
	}

	/// <summary>
	/// Maps TrinketName to a newly built TrinketElement subclass instance. Both the dictionary and
	/// its values are rebuilt on every get, so any state held by a returned trinket is lost if the
	/// property is read again.
	/// </summary>
	public Dictionary<TrinketName, TrinketElement> trinkets
	{
		get
		{
			// ThumbTack and Horn appear in trinketNames and trinketKA but have no entry here, so
			// trinkets[TrinketName.ThumbTack] throws KeyNotFoundException.
			Dictionary<TrinketName, TrinketElement> dictionary = new Dictionary<TrinketName, TrinketElement>();
			dictionary.Add(TrinketName.RatTail, new RatTailTrinket());
			dictionary.Add(TrinketName.ToiletSeat, new ToiletSeatTrinket());
			dictionary.Add(TrinketName.Turdy, new TurdyTrinket());
			dictionary.Add(TrinketName.ChickenBone, new ChickenBoneTrinket());
			dictionary.Add(TrinketName.FalseTeeth, new FalseTeethTrinket());
			dictionary.Add(TrinketName.UsedTissue, new UsedTissueTrinket());
			dictionary.Add(TrinketName.RatHeart, new RatHeartTrinket());
			dictionary.Add(TrinketName.MysticMarble, new MysticMarbleTrinket());
			dictionary.Add(TrinketName.CurvedHorn, new CurvedHornTrinket());
			dictionary.Add(TrinketName.AAABattery, new AAABatteryTrinket());
			dictionary.Add(TrinketName.SmallBox, new SmallBoxTrinket());
			dictionary.Add(TrinketName.BoneSpur, new BoneSpurTrinket());
			dictionary.Add(TrinketName.Hoof, new HoofTrinket());
			dictionary.Add(TrinketName.Breakfast, new BreakfastTrinket());
			dictionary.Add(TrinketName.Tweezers, new TweezersTrinket());
			dictionary.Add(TrinketName.DrakulaTeeth, new DrakulaTeethTrinket());
			dictionary.Add(TrinketName.BloodyBattery, new BloodyBatteryTrinket());
			dictionary.Add(TrinketName.AABattery, new AABatteryTrinket());
			dictionary.Add(TrinketName.TurtleShell, new TurtleShellTrinket());
			dictionary.Add(TrinketName.Target, new TargetTrinket());
			dictionary.Add(TrinketName.SilverSkull, new SilverSkullTrinket());
			dictionary.Add(TrinketName.Artery, new ArteryTrinket());
			dictionary.Add(TrinketName.StemCell, new StemCellTrinket());
			dictionary.Add(TrinketName.HeartLocket, new HeartLocketTrinket());
			dictionary.Add(TrinketName.Plunger, new PlungerTrinket());
			dictionary.Add(TrinketName.Rib, new RibTrinket());
			dictionary.Add(TrinketName.NoseGoblin, new NoseGoblinTrinket());
			dictionary.Add(TrinketName.OldTooth, new OldToothTrinket());
			dictionary.Add(TrinketName.Sample, new SampleTrinket());
			dictionary.Add(TrinketName.CoinPurse, new CoinPurseTrinket());
			dictionary.Add(TrinketName.Magnet, new MagnetTrinket());
			dictionary.Add(TrinketName.Death, new DeathTrinket());
			dictionary.Add(TrinketName.TheDevil, new TheDevilTrinket());
			dictionary.Add(TrinketName.LotusPetal, new LotusPetalTrinket());
			dictionary.Add(TrinketName.Boom, new BoomTrinket());
			dictionary.Add(TrinketName.Dinner, new DinnerTrinket());
			dictionary.Add(TrinketName.Hierophant, new HierophantTrinket());
			dictionary.Add(TrinketName.Experimental, new ExperimentalTrinket());
			dictionary.Add(TrinketName.ModelingClay, new ModelingClayTrinket());
			dictionary.Add(TrinketName.Thermos, new ThermosTrinket());
			dictionary.Add(TrinketName.TheStars, new TheStarsTrinket());
			dictionary.Add(TrinketName.TheFool, new TheFoolTrinket());
			dictionary.Add(TrinketName.PuzzlePiece, new PuzzlePieceTrinket());
			dictionary.Add(TrinketName.ThreeDollarBill, new ThreeDollarBillTrinket());
			dictionary.Add(TrinketName.Pinky, new PinkyTrinket());
			dictionary.Add(TrinketName.EggBeater, new EggBeaterTrinket());
			dictionary.Add(TrinketName.WhiteCandle, new WhiteCandleTrinket());
			dictionary.Add(TrinketName.NineVolt, new NineVoltTrinket());
			dictionary.Add(TrinketName.StrayBarb, new StrayBarbTrinket());
			dictionary.Add(TrinketName.Curio, new CurioTrinket());
			dictionary.Add(TrinketName.Feather, new FeatherTrinket());
			dictionary.Add(TrinketName.SharpNail, new SharpNailTrinket());
			dictionary.Add(TrinketName.RainbowTick, new RainbowTickTrinket());
			dictionary.Add(TrinketName.BrownTick, new BrownTickTrinket());
			dictionary.Add(TrinketName.SuperBall, new SuperBallTrinket());
			dictionary.Add(TrinketName.ColostomyBag, new ColostomyBagTrinket());
			dictionary.Add(TrinketName.Goober, new GooberTrinket());
			dictionary.Add(TrinketName.Fracture, new FractureTrinket());
			dictionary.Add(TrinketName.ButterBean, new ButterBeanTrinket());
			dictionary.Add(TrinketName.ManaPrick, new ManaPrickTrinket());
			dictionary.Add(TrinketName.DamagePrick, new DamagePrickTrinket());
			dictionary.Add(TrinketName.ChargePrick, new ChargePrickTrinket());
			dictionary.Add(TrinketName.RandomPrick, new RandomPrickTrinket());
			dictionary.Add(TrinketName.ShufflePrick, new ShufflePrickTrinket());
			dictionary.Add(TrinketName.CashGrab, new CashGrabTrinket());
			dictionary.Add(TrinketName.NegaCrown, new NegaCrownTrinket());
			dictionary.Add(TrinketName.TwitchyEar, new TwitchyEarTrinket());
			dictionary.Add(TrinketName.SteamSale, new SteamSaleTrinket());
			dictionary.Add(TrinketName.BloodBag, new BloodBagTrinket());
			dictionary.Add(TrinketName.Glitch, new GlitchTrinket());
			dictionary.Add(TrinketName.PainfulBag, new PainfulBagTrinket());
			dictionary.Add(TrinketName.BagOfLeeches, new BagOfLeechesTrinket());
			dictionary.Add(TrinketName.BraveHiddenTrinket, new BraveHiddenTrinket());
			dictionary.Add(TrinketName.StoutHiddenTrinket, new StoutHiddenTrinket());
			dictionary.Add(TrinketName.NimbleHiddenTrinket, new NimbleHiddenTrinket());
			dictionary.Add(TrinketName.WeirdHiddenTrinket, new WeirdHiddenTrinket());
			dictionary.Add(TrinketName.DeadHiddenTrinket, new DeadHiddenTrinket());
			dictionary.Add(TrinketName.EmptyHiddenTrinket, new EmptyHiddenTrinket());
			dictionary.Add(TrinketName.BagOSucking, new BagOSuckingTrinket());
			dictionary.Add(TrinketName.SoulBag, new SoulBagTrinket());
			dictionary.Add(TrinketName.BagOJuice, new BagOJuiceTrinket());
			dictionary.Add(TrinketName.BagOTrash, new BagOTrashTrinket());
			dictionary.Add(TrinketName.RainbowBag, new RainbowBagTrinket());
			dictionary.Add(TrinketName.SwallowedPenny, new SwallowedPennyTrinket());
			dictionary.Add(TrinketName.BlackMagic, new BlackMagicTrinket());
			dictionary.Add(TrinketName.PinkBow, new PinkBowTrinket());
			dictionary.Add(TrinketName.BlackCandle, new BlackCandleTrinket());
			dictionary.Add(TrinketName.OneUp, new OneUpTrinket());
			dictionary.Add(TrinketName.PinkEye, new PinkEyeTrinket());
			dictionary.Add(TrinketName.MomsPhoto, new MomsPhotoTrinket());
			dictionary.Add(TrinketName.Clover, new CloverTrinket());
			dictionary.Add(TrinketName.SinusInfection, new SinusInfectionTrinket());
			dictionary.Add(TrinketName.SantaSangre, new SantaSangreTrinket());
			dictionary.Add(TrinketName.IBS, new IBSTrinket());
			dictionary.Add(TrinketName.WetDiaper, new WetDiaperTrinket());
			dictionary.Add(TrinketName.Norovirus, new NorovirusTrinket());
			dictionary.Add(TrinketName.MysteriousBag, new MysteriousBagTrinket());
			return dictionary;
		}
	}

	/// <summary>
	/// Builds a list of trinket names: a fixed base list, followed by one appended name for each
	/// unlock flag that is set. Every name it can return has an entry in trinkets, so
	/// trinkets[name] works for any result. Names in trinkets that are missing here never come from
	/// this list, such as the prick trinkets, NegaCrown, TwitchyEar, PainfulBag, BagOfLeeches and
	/// the hidden trinkets.
	/// </summary>
	public List<TrinketName> validTrinkets
	{
		get
		{
			// The base list has no repeats and none of the six unlock-gated names below, so each
			// gated name appears at most once in the result.
			List<TrinketName> list = new List<TrinketName>
			{
				TrinketName.RatTail,
				TrinketName.ToiletSeat,
				TrinketName.Turdy,
				TrinketName.ChickenBone,
				TrinketName.FalseTeeth,
				TrinketName.UsedTissue,
				TrinketName.RatHeart,
				TrinketName.MysticMarble,
				TrinketName.CurvedHorn,
				TrinketName.AAABattery,
				TrinketName.SmallBox,
				TrinketName.BoneSpur,
				TrinketName.Hoof,
				TrinketName.Breakfast,
				TrinketName.Tweezers,
				TrinketName.DrakulaTeeth,
				TrinketName.BloodyBattery,
				TrinketName.AABattery,
				TrinketName.TurtleShell,
				TrinketName.Target,
				TrinketName.SilverSkull,
				TrinketName.Artery,
				TrinketName.StemCell,
				TrinketName.HeartLocket,
				TrinketName.Plunger,
				TrinketName.Rib,
				TrinketName.NoseGoblin,
				TrinketName.OldTooth,
				TrinketName.Sample,
				TrinketName.CoinPurse,
				TrinketName.Magnet,
				TrinketName.Death,
				TrinketName.TheDevil,
				TrinketName.LotusPetal,
				TrinketName.Boom,
				TrinketName.Dinner,
				TrinketName.Hierophant,
				TrinketName.Experimental,
				TrinketName.ModelingClay,
				TrinketName.Thermos,
				TrinketName.TheStars,
				TrinketName.TheFool,
				TrinketName.PuzzlePiece,
				TrinketName.ThreeDollarBill,
				TrinketName.Pinky,
				TrinketName.EggBeater,
				TrinketName.WhiteCandle,
				TrinketName.NineVolt,
				TrinketName.StrayBarb,
				TrinketName.Curio,
				TrinketName.Feather,
				TrinketName.SharpNail,
				TrinketName.RainbowTick,
				TrinketName.BrownTick,
				TrinketName.SuperBall,
				TrinketName.ColostomyBag,
				TrinketName.Goober,
				TrinketName.Fracture,
				TrinketName.ButterBean,
				TrinketName.CashGrab,
				TrinketName.SteamSale,
				TrinketName.RainbowBag,
				TrinketName.SwallowedPenny,
				TrinketName.BlackMagic,
				TrinketName.PinkBow,
				TrinketName.BlackCandle,
				TrinketName.OneUp,
				TrinketName.PinkEye,
				TrinketName.MomsPhoto,
				TrinketName.Clover,
				TrinketName.SinusInfection,
				TrinketName.SantaSangre,
				TrinketName.IBS,
				TrinketName.WetDiaper,
				TrinketName.Norovirus,
				TrinketName.MysteriousBag
			};
			// Progression is loaded on every read of this property, so the result follows the
			// current saved unlocks; code that reads it in a loop should read it once and keep the
			// list.
			Progression progression = ProgressionController.LoadProgression();
			// Each check reads one flag by index and appends to the end, so gated names follow the
			// base list in this order. For example, with only flags 22 and 30 set, the list ends
			// BloodBag, BagOTrash.
			if (progression.unlocks[20])
			{
				list.Add(TrinketName.Glitch);
			}
			if (progression.unlocks[22])
			{
				list.Add(TrinketName.BloodBag);
			}
			if (progression.unlocks[24])
			{
				list.Add(TrinketName.BagOSucking);
			}
			if (progression.unlocks[26])
			{
				list.Add(TrinketName.SoulBag);
			}
			if (progression.unlocks[28])
			{
				list.Add(TrinketName.BagOJuice);
			}
			if (progression.unlocks[30])
			{
				list.Add(TrinketName.BagOTrash);
			}
			// A new list is returned each time, so the caller may add, remove or shuffle entries
			// without changing later results.
			return list;
		}
	}

	/// <summary>
	/// Copies materials into trinketMaterial, keyed by category, at most once per object because of
	/// the populatedMaterial flag. Two entries with the same category make Add throw
	/// ArgumentException. If that happens partway through, the flag stays false and the entries
	/// already added remain, so a second call throws again on the first category already present.
	/// </summary>
	public void FillDictionary()
	{
		if (!populatedMaterial)
		{
			for (short num = 0; num < materials.Length; num++)
			{
				// Stores the entry's list object itself, so trinketMaterial and materials share
				// each list.
				trinketMaterial.Add(materials[num].category, materials[num].material);
			}
			populatedMaterial = true;
		}
	}

	/// <summary>
	/// Returns the material list of the first materials entry whose category matches. It scans the
	/// array on each call instead of reading trinketMaterial, so it works before FillDictionary
	/// runs. The returned list is the stored one, so changes made to it alter later results.
	/// </summary>
	public List<Material> Icon(TrinketElement.TrinketCategory _category, bool _active)
	{
		for (short num = 0; num < materials.Length; num++)
		{
			if (materials[num].category == _category)
			{
				// First match wins, so a later entry with a repeated category is never returned
				// here, though the same repeat would make FillDictionary throw.
				return materials[num].material;
			}
		}
		// With no match, a new empty list is returned rather than null, so callers can iterate the
		// result without a null check.
		return new List<Material>();
	}
}
