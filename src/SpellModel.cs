/*
 * Keeps the spell catalogue and the spell state of a session: fixed lookup tables between text
 * keys, SpellName values, display strings and SpellElement objects, plus the list of spells a run
 * may offer. That list grows according to saved progression unlocks. Every table property builds a
 * new collection on each read, so nothing a caller changes in a returned table is seen by later
 * reads. Icon picks a category material from the serialized spellMaterial array, and the trailing
 * fields hold the current spell selection for other code to share.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BumboElement is the base type here; the members below use no inherited state, apart from the
/// static ProgressionController call in validSpells.
/// </summary>
public class SpellModel : BumboElement
{
    /// <summary>
    /// Maps text keys to SpellName values, with each key spelled exactly as its enum member. For
    /// example, spellNames["D20"] gives SpellName.D20. The default comparer is case-sensitive, so
    /// "d20" finds nothing: the indexer then throws KeyNotFoundException, and TryGetValue returns
    /// false.
    /// </summary>
    public Dictionary<string, SpellName> spellNames
    {
        get
        {
            // A new dictionary is built on every read, so a lookup inside a loop allocates the
            // whole table each time; read it once into a local when doing many lookups.
            return new Dictionary<string, SpellName>()
            {
                { "LilRock", SpellName.LilRock },
                { "NailBoard", SpellName.NailBoard },
                { "MamaFoot", SpellName.MamaFoot },
                { "BumboSmash", SpellName.BumboSmash },
                { "FishHook", SpellName.FishHook },
                { "Rock", SpellName.Rock },
                { "BigRock", SpellName.BigRock },
                { "BeeButt", SpellName.BeeButt },
                { "Lemon", SpellName.Lemon },
                { "RubberBat", SpellName.RubberBat },
                { "DogTooth", SpellName.DogTooth },
                { "Pliers", SpellName.Pliers },
                { "Number1", SpellName.Number1 },
                { "Needle", SpellName.Needle },
                { "Stick", SpellName.Stick },
                { "PuzzleFlick", SpellName.PuzzleFlick },
                { "RainbowFinger", SpellName.RainbowFinger },
                { "Eraser", SpellName.Eraser },
                { "WoodenNickel", SpellName.WoodenNickel },
                { "YumHeart", SpellName.YumHeart },
                { "BlenderBlade", SpellName.BlenderBlade },
                { "MsBang", SpellName.MsBang },
                { "BumboShake", SpellName.BumboShake },
                { "MagicMarker", SpellName.MagicMarker },
                { "Skewer", SpellName.Skewer },
                { "Mallot", SpellName.Mallot },
                { "TinyDice", SpellName.TinyDice },
                { "D4", SpellName.D4 },
                { "D8", SpellName.D8 },
                { "LeakyBattery", SpellName.LeakyBattery },
                { "WatchBattery", SpellName.WatchBattery },
                { "LithiumBattery", SpellName.LithiumBattery },
                { "MegaBattery", SpellName.MegaBattery },
                { "DarkLotus", SpellName.DarkLotus },
                { "MamaShoe", SpellName.MamaShoe },
                { "RockFriends", SpellName.RockFriends },
                { "YellowBelt", SpellName.YellowBelt },
                { "SmokeMachine", SpellName.SmokeMachine },
                { "RottenMeat", SpellName.RottenMeat },
                { "Snack", SpellName.Snack },
                { "TimeWalker", SpellName.TimeWalker },
                { "Box", SpellName.Box },
                { "Juiced", SpellName.Juiced },
                { "ConverterWhite", SpellName.ConverterWhite },
                { "ConverterGrey", SpellName.ConverterGrey },
                { "ConverterYellow", SpellName.ConverterYellow },
                { "ConverterGreen", SpellName.ConverterGreen },
                { "ConverterBrown", SpellName.ConverterBrown },
                { "Libra", SpellName.Libra },
                { "CoinRoll", SpellName.CoinRoll },
                { "BlackCandle", SpellName.BlackCandle },
                { "BigSlurp", SpellName.BigSlurp },
                { "Chaos", SpellName.Chaos },
                { "Flip", SpellName.Flip },
                { "OldPillow", SpellName.OldPillow },
                { "TrashLid", SpellName.TrashLid },
                { "SilverChip", SpellName.SilverChip },
                { "Lard", SpellName.Lard },
                { "Mushroom", SpellName.Mushroom },
                { "Addy", SpellName.Addy },
                { "WoodenSpoon", SpellName.WoodenSpoon },
                { "Pentagram", SpellName.Pentagram },
                { "LuckyFoot", SpellName.LuckyFoot },
                { "RoidRage", SpellName.RoidRage },
                { "Refresh", SpellName.Refresh },
                { "Metronome", SpellName.Metronome },
                { "TracePaper", SpellName.TracePaper },
                { "LooseChange", SpellName.LooseChange },
                { "SleightOfHand", SpellName.SleightOfHand },
                { "GoldenTick", SpellName.GoldenTick },
                { "StopWatch", SpellName.StopWatch },
                { "BarbedWire", SpellName.BarbedWire },
                { "WhiteBelt", SpellName.WhiteBelt },
                { "OrangeBelt", SpellName.OrangeBelt },
                { "BrownBelt", SpellName.BrownBelt },
                { "PintoBean", SpellName.PintoBean },
                { "ButterBean", SpellName.ButterBean },
                { "FlashBulb", SpellName.FlashBulb },
                { "Toothpick", SpellName.Toothpick },
                { "BuzzRight", SpellName.BuzzRight },
                { "BuzzDown", SpellName.BuzzDown },
                { "ThePoop", SpellName.ThePoop },
                { "AttackFly", SpellName.AttackFly },
                { "TheVirus", SpellName.TheVirus },
                { "Peace", SpellName.Peace },
                { "SnotRocket", SpellName.SnotRocket },
                { "PrayerCard", SpellName.PrayerCard },
                { "Pepper", SpellName.Pepper },
                { "Melatonin", SpellName.Melatonin },
                { "MomsPad", SpellName.MomsPad },
                { "Euthanasia", SpellName.Euthanasia },
                { "BeckoningFinger", SpellName.BeckoningFinger },
                { "NavyBean", SpellName.NavyBean },
                { "MirrorMirror", SpellName.MirrorMirror },
                { "PotatoMasher", SpellName.PotatoMasher },
                { "Magic8Ball", SpellName.Magic8Ball },
                { "CursedRainbow", SpellName.CursedRainbow },
                { "MomsLipstick", SpellName.MomsLipstick },
                { "RedD12", SpellName.RedD12 },
                { "BlackD12", SpellName.BlackD12 },
                { "KrampusCross", SpellName.KrampusCross },
                { "PaperStraw", SpellName.PaperStraw },
                { "RainbowFlag", SpellName.RainbowFlag },
                { "Quake", SpellName.Quake },
                { "CatPaw", SpellName.CatPaw },
                { "TrapDoor", SpellName.TrapDoor },
                { "Teleport", SpellName.Teleport },
                { "D10", SpellName.D10 },
                { "PriceTag", SpellName.PriceTag },
                { "D6", SpellName.D6 },
                { "D20", SpellName.D20 },
                { "TheRelic", SpellName.TheRelic },
                { "CraftPaper", SpellName.CraftPaper },
                { "BlindRage", SpellName.BlindRage },
                { "CrazyStraw", SpellName.CrazyStraw },
                { "MissingPiece", SpellName.MissingPiece },
                { "BloodRights", SpellName.BloodRights },
                { "MegaBean", SpellName.MegaBean },
                { "BorfBucket", SpellName.BorfBucket },
                { "MeatHook", SpellName.MeatHook },
                { "ExorcismKit", SpellName.ExorcismKit },
                { "Flush", SpellName.Flush },
                { "Ecoli", SpellName.Ecoli },
                { "HairBall", SpellName.HairBall },
                { "Brimstone", SpellName.Brimstone },
                { "HatPin", SpellName.HatPin },
            };
        }
    }

    /// <summary>
    /// Maps SpellName values to display strings. Some of these are Latin text and some are in
    /// another script. Values do not always match the key with spaces added: Magic8Ball gives "8
    /// Ball" and Box gives "Box!".
    /// </summary>
    public Dictionary<SpellName, string> spellKA
    {
        get
        {
            // Five different keys, ConverterWhite through ConverterBrown, share the value
            // "Converter". This table cannot be inverted by adding its values as keys of another
            // Dictionary, because Add throws ArgumentException on the second "Converter". A
            // reverse lookup by string is ambiguous for those five.
            return new Dictionary<SpellName, string>()
            {
                { SpellName.LilRock, "Lil Rock" },
                { SpellName.NailBoard, "Nail Board" },
                { SpellName.MamaFoot, "Mama Foot" },
                { SpellName.BumboSmash, "损友重拳" },
                { SpellName.FishHook, "鱼钩" },
                { SpellName.Rock, "Rock" },
                { SpellName.BigRock, "大石头" },
                { SpellName.BeeButt, "Bee Butt" },
                { SpellName.Lemon, "Lemon" },
                { SpellName.RubberBat, "橡胶棍" },
                { SpellName.DogTooth, "狗牙" },
                { SpellName.Pliers, "Pliers" },
                { SpellName.Number1, "Number 1" },
                { SpellName.Needle, "Needle" },
                { SpellName.Stick, "Stick" },
                { SpellName.PuzzleFlick, "弹指通" },
                { SpellName.RainbowFinger, "彩虹指" },
                { SpellName.Eraser, "Eraser" },
                { SpellName.WoodenNickel, "Wooden Nickel" },
                { SpellName.YumHeart, "美味爱心" },
                { SpellName.BlenderBlade, "搅拌刀片" },
                { SpellName.MsBang, "Ms. Bang" },
                { SpellName.BumboShake, "损友摇摇乐" },
                { SpellName.MagicMarker, "魔法马克笔" },
                { SpellName.Skewer, "Skewer" },
                { SpellName.Mallot, "MallEt" },
                { SpellName.TinyDice, "TinyDice" },
                { SpellName.D4, "D4" },
                { SpellName.D8, "D8" },
                { SpellName.LeakyBattery, "Leaky Battery" },
                { SpellName.WatchBattery, "Watch Battery" },
                { SpellName.LithiumBattery, "锂电池" },
                { SpellName.MegaBattery, "超级电池" },
                { SpellName.DarkLotus, "黑莲" },
                { SpellName.MamaShoe, "Mama Shoe" },
                { SpellName.RockFriends, "Rock Friends" },
                { SpellName.YellowBelt, "黄腰带" },
                { SpellName.SmokeMachine, "Smoke Machine" },
                { SpellName.RottenMeat, "腐肉" },
                { SpellName.Snack, "Snack" },
                { SpellName.TimeWalker, "Time Walker" },
                { SpellName.Box, "Box!" },
                { SpellName.Juiced, "Juiced!" },
                { SpellName.ConverterWhite, "Converter" },
                { SpellName.ConverterGrey, "Converter" },
                { SpellName.ConverterYellow, "Converter" },
                { SpellName.ConverterGreen, "Converter" },
                { SpellName.ConverterBrown, "Converter" },
                { SpellName.Libra, "Libra" },
                { SpellName.CoinRoll, "Coin Roll" },
                { SpellName.BlackCandle, "黑蜡烛" },
                { SpellName.BigSlurp, "Big Slurp" },
                { SpellName.Chaos, "Chaos" },
                { SpellName.Flip, "Flip" },
                { SpellName.OldPillow, "旧枕头" },
                { SpellName.TrashLid, "Trash Lid" },
                { SpellName.SilverChip, "Silver Chip" },
                { SpellName.Lard, "Lard" },
                { SpellName.Mushroom, "Mushroom" },
                { SpellName.Addy, "Addy" },
                { SpellName.WoodenSpoon, "木勺" },
                { SpellName.Pentagram, "Pentagram" },
                { SpellName.LuckyFoot, "Lucky Foot" },
                { SpellName.RoidRage, "Roid Rage" },
                { SpellName.Refresh, "Refresh" },
                { SpellName.Metronome, "Metronome" },
                { SpellName.TracePaper, "Trace Paper" },
                { SpellName.LooseChange, "零钱" },
                { SpellName.SleightOfHand, "戏法" },
                { SpellName.GoldenTick, "Golden Tick" },
                { SpellName.StopWatch, "秒表" },
                { SpellName.BarbedWire, "铁丝网" },
                { SpellName.WhiteBelt, "白腰带" },
                { SpellName.OrangeBelt, "橙腰带" },
                { SpellName.BrownBelt, "棕腰带" },
                { SpellName.PintoBean, "花腰豆" },
                { SpellName.ButterBean, "利马豆" },
                { SpellName.FlashBulb, "闪光灯" },
                { SpellName.Toothpick, "Toothpick" },
                { SpellName.BuzzRight, "Buzz Right" },
                { SpellName.BuzzDown, "Buzz Down" },
                { SpellName.ThePoop, "The Poop" },
                { SpellName.AttackFly, "攻击苍蝇" },
                { SpellName.TheVirus, "病毒" },
                { SpellName.Peace, "Peace" },
                { SpellName.SnotRocket, "Snot Rocket" },
                { SpellName.PrayerCard, "祈祷卡" },
                { SpellName.Pepper, "Pepper" },
                { SpellName.Melatonin, "Melatonin" },
                { SpellName.MomsPad, "Mom's Pad" },
                { SpellName.Euthanasia, "Euthanasia" },
                { SpellName.BeckoningFinger, "Beckoning Finger" },
                { SpellName.NavyBean, "白腰豆" },
                { SpellName.MirrorMirror, "Mirror Mirror" },
                { SpellName.PotatoMasher, "Potato Masher" },
                { SpellName.Magic8Ball, "8 Ball" },
                { SpellName.CursedRainbow, "诅咒彩虹" },
                { SpellName.MomsLipstick, "老妈的口红" },
                { SpellName.RedD12, "Red D12" },
                { SpellName.BlackD12, "Black D12" },
                { SpellName.KrampusCross, "坎卜斯十字" },
                { SpellName.PaperStraw, "Paper Straw" },
                { SpellName.RainbowFlag, "彩虹旗" },
                { SpellName.Quake, "Quake" },
                { SpellName.CatPaw, "猫爪" },
                { SpellName.TrapDoor, "暗门" },
                { SpellName.Teleport, "Teleport" },
                { SpellName.D10, "D10" },
                { SpellName.PriceTag, "价签" },
                { SpellName.D6, "D6" },
                { SpellName.D20, "D20" },
                { SpellName.TheRelic, "The Relic" },
                { SpellName.CraftPaper, "工艺纸" },
                { SpellName.BlindRage, "Blind Rage" },
                { SpellName.CrazyStraw, "Crazy Straw" },
                { SpellName.MissingPiece, "Missing Piece" },
                { SpellName.BloodRights, "Blood Rights" },
                { SpellName.MegaBean, "Mega Bean" },
                { SpellName.BorfBucket, "Borf Bucket" },
                { SpellName.MeatHook, "肉钩" },
                { SpellName.ExorcismKit, "ExorcismKit" },
                { SpellName.Flush, "Flush" },
                { SpellName.Ecoli, "Ecoli" },
                { SpellName.HairBall, "毛球" },
                { SpellName.Brimstone, "Brimstone" },
                { SpellName.HatPin, "帽针" },
            };
        }
    }

    /// <summary>
    /// Maps each SpellName to a new instance of its SpellElement subclass. The key and the class
    /// name follow one pattern: the enum name plus "Spell".
    /// </summary>
    public Dictionary<SpellName, SpellElement> spells
    {
        get
        {
            // Each read constructs a fresh object for every entry. State set on an element taken
            // from one read is therefore not present on the element from the next read. Code that
            // needs to keep working with the same spell object must hold on to the returned
            // dictionary or element, as currentSpell does, rather than reading spells again. Each
            // read also pays for constructing every spell class, so look up once and reuse the
            // result.
            return new Dictionary<SpellName, SpellElement>()
            {
                { SpellName.LilRock, new LilRockSpell() },
                { SpellName.NailBoard, new NailBoardSpell() },
                { SpellName.MamaFoot, new MamaFootSpell() },
                { SpellName.BumboSmash, new BumboSmashSpell() },
                { SpellName.FishHook, new FishHookSpell() },
                { SpellName.Rock, new RockSpell() },
                { SpellName.BigRock, new BigRockSpell() },
                { SpellName.BeeButt, new BeeButtSpell() },
                { SpellName.Lemon, new LemonSpell() },
                { SpellName.RubberBat, new RubberBatSpell() },
                { SpellName.DogTooth, new DogToothSpell() },
                { SpellName.Pliers, new PliersSpell() },
                { SpellName.Number1, new Number1Spell() },
                { SpellName.Needle, new NeedleSpell() },
                { SpellName.Stick, new StickSpell() },
                { SpellName.PuzzleFlick, new PuzzleFlickSpell() },
                { SpellName.RainbowFinger, new RainbowFingerSpell() },
                { SpellName.Eraser, new EraserSpell() },
                { SpellName.WoodenNickel, new WoodenNickelSpell() },
                { SpellName.YumHeart, new YumHeartSpell() },
                { SpellName.BlenderBlade, new BlenderBladeSpell() },
                { SpellName.MsBang, new MsBangSpell() },
                { SpellName.BumboShake, new BumboShakeSpell() },
                { SpellName.MagicMarker, new MagicMarkerSpell() },
                { SpellName.Skewer, new SkewerSpell() },
                { SpellName.Mallot, new MallotSpell() },
                { SpellName.TinyDice, new TinyDiceSpell() },
                { SpellName.D4, new D4Spell() },
                { SpellName.D8, new D8Spell() },
                { SpellName.LeakyBattery, new LeakyBatterySpell() },
                { SpellName.WatchBattery, new WatchBatterySpell() },
                { SpellName.LithiumBattery, new LithiumBatterySpell() },
                { SpellName.MegaBattery, new MegaBatterySpell() },
                { SpellName.DarkLotus, new DarkLotusSpell() },
                { SpellName.MamaShoe, new MamaShoeSpell() },
                { SpellName.RockFriends, new RockFriendsSpell() },
                { SpellName.YellowBelt, new YellowBeltSpell() },
                { SpellName.SmokeMachine, new SmokeMachineSpell() },
                { SpellName.RottenMeat, new RottenMeatSpell() },
                { SpellName.Snack, new SnackSpell() },
                { SpellName.TimeWalker, new TimeWalkerSpell() },
                { SpellName.Box, new BoxSpell() },
                { SpellName.Juiced, new JuicedSpell() },
                { SpellName.ConverterWhite, new ConverterWhiteSpell() },
                { SpellName.ConverterGrey, new ConverterGreySpell() },
                { SpellName.ConverterYellow, new ConverterYellowSpell() },
                { SpellName.ConverterGreen, new ConverterGreenSpell() },
                { SpellName.ConverterBrown, new ConverterBrownSpell() },
                { SpellName.Libra, new LibraSpell() },
                { SpellName.CoinRoll, new CoinRollSpell() },
                { SpellName.BlackCandle, new BlackCandleSpell() },
                { SpellName.BigSlurp, new BigSlurpSpell() },
                { SpellName.Chaos, new ChaosSpell() },
                { SpellName.Flip, new FlipSpell() },
                { SpellName.OldPillow, new OldPillowSpell() },
                { SpellName.TrashLid, new TrashLidSpell() },
                { SpellName.SilverChip, new SilverChipSpell() },
                { SpellName.Lard, new LardSpell() },
                { SpellName.Mushroom, new MushroomSpell() },
                { SpellName.Addy, new AddySpell() },
                { SpellName.WoodenSpoon, new WoodenSpoonSpell() },
                { SpellName.Pentagram, new PentagramSpell() },
                { SpellName.LuckyFoot, new LuckyFootSpell() },
                { SpellName.RoidRage, new RoidRageSpell() },
                { SpellName.Refresh, new RefreshSpell() },
                { SpellName.Metronome, new MetronomeSpell() },
                { SpellName.TracePaper, new TracePaperSpell() },
                { SpellName.LooseChange, new LooseChangeSpell() },
                { SpellName.SleightOfHand, new SleightOfHandSpell() },
                { SpellName.GoldenTick, new GoldenTickSpell() },
                { SpellName.StopWatch, new StopWatchSpell() },
                { SpellName.BarbedWire, new BarbedWireSpell() },
                { SpellName.WhiteBelt, new WhiteBeltSpell() },
                { SpellName.OrangeBelt, new OrangeBeltSpell() },
                { SpellName.BrownBelt, new BrownBeltSpell() },
                { SpellName.PintoBean, new PintoBeanSpell() },
                { SpellName.ButterBean, new ButterBeanSpell() },
                { SpellName.FlashBulb, new FlashBulbSpell() },
                { SpellName.Toothpick, new ToothpickSpell() },
                { SpellName.BuzzRight, new BuzzRightSpell() },
                { SpellName.BuzzDown, new BuzzDownSpell() },
                { SpellName.ThePoop, new ThePoopSpell() },
                { SpellName.AttackFly, new AttackFlySpell() },
                { SpellName.TheVirus, new TheVirusSpell() },
                { SpellName.Peace, new PeaceSpell() },
                { SpellName.SnotRocket, new SnotRocketSpell() },
                { SpellName.PrayerCard, new PrayerCardSpell() },
                { SpellName.Pepper, new PepperSpell() },
                { SpellName.Melatonin, new MelatoninSpell() },
                { SpellName.MomsPad, new MomsPadSpell() },
                { SpellName.Euthanasia, new EuthanasiaSpell() },
                { SpellName.BeckoningFinger, new BeckoningFingerSpell() },
                { SpellName.NavyBean, new NavyBeanSpell() },
                { SpellName.MirrorMirror, new MirrorMirrorSpell() },
                { SpellName.PotatoMasher, new PotatoMasherSpell() },
                { SpellName.Magic8Ball, new Magic8BallSpell() },
                { SpellName.CursedRainbow, new CursedRainbowSpell() },
                { SpellName.MomsLipstick, new MomsLipstickSpell() },
                { SpellName.RedD12, new RedD12Spell() },
                { SpellName.BlackD12, new BlackD12Spell() },
                { SpellName.KrampusCross, new KrampusCrossSpell() },
                { SpellName.PaperStraw, new PaperStrawSpell() },
                { SpellName.RainbowFlag, new RainbowFlagSpell() },
                { SpellName.Quake, new QuakeSpell() },
                { SpellName.CatPaw, new CatPawSpell() },
                { SpellName.TrapDoor, new TrapDoorSpell() },
                { SpellName.Teleport, new TeleportSpell() },
                { SpellName.D10, new D10Spell() },
                { SpellName.PriceTag, new PriceTagSpell() },
                { SpellName.D6, new D6Spell() },
                { SpellName.D20, new D20Spell() },
                { SpellName.TheRelic, new TheRelicSpell() },
                { SpellName.CraftPaper, new CraftPaperSpell() },
                { SpellName.BlindRage, new BlindRageSpell() },
                { SpellName.CrazyStraw, new CrazyStrawSpell() },
                { SpellName.MissingPiece, new MissingPieceSpell() },
                { SpellName.BloodRights, new BloodRightsSpell() },
                { SpellName.MegaBean, new MegaBeanSpell() },
                { SpellName.BorfBucket, new BorfBucketSpell() },
                { SpellName.MeatHook, new MeatHookSpell() },
                { SpellName.ExorcismKit, new ExorcismKitSpell() },
                { SpellName.Flush, new FlushSpell() },
                { SpellName.Ecoli, new EcoliSpell() },
                { SpellName.HairBall, new HairBallSpell() },
                { SpellName.Brimstone, new BrimstoneSpell() },
                { SpellName.HatPin, new HatPinSpell() },
            };
        }
    }

    /// <summary>
    /// Builds the list of spells a run may offer. It starts from a fixed base list, then appends
    /// one spell for each set progression unlock in the checks below. The base list holds none of
    /// the spells that those checks add, so the result has no duplicates.
    /// </summary>
    public List<SpellName> validSpells
    {
        get
        {
            // The base entries come in a fixed order, and the unlocked spells are always appended
            // after them. Code that picks from this list by index sees the base spells at the same
            // positions whatever has been unlocked.
            List<SpellName> spells = new List<SpellName>() {
                SpellName.LilRock,
                SpellName.NailBoard,
                SpellName.MamaFoot,
                SpellName.FishHook,
                SpellName.Rock,
                SpellName.BigRock,
                SpellName.BeeButt,
                SpellName.Lemon,
                SpellName.RubberBat,
                SpellName.DogTooth,
                SpellName.Pliers,
                SpellName.Number1,
                SpellName.RainbowFinger,
                SpellName.Eraser,
                SpellName.WoodenNickel,
                SpellName.YumHeart,
                SpellName.MsBang,
                SpellName.Skewer,
                SpellName.Mallot,
                SpellName.TinyDice,
                SpellName.D4,
                SpellName.D8,
                SpellName.LeakyBattery,
                SpellName.WatchBattery,
                SpellName.LithiumBattery,
                SpellName.MegaBattery,
                SpellName.DarkLotus,
                SpellName.MamaShoe,
                SpellName.RockFriends,
                SpellName.YellowBelt,
                SpellName.SmokeMachine,
                SpellName.RottenMeat,
                SpellName.Snack,
                SpellName.TimeWalker,
                SpellName.Box,
                SpellName.Juiced,
                SpellName.ConverterWhite,
                SpellName.ConverterGrey,
                SpellName.ConverterYellow,
                SpellName.ConverterGreen,
                SpellName.ConverterBrown,
                SpellName.CoinRoll,
                SpellName.BlackCandle,
                SpellName.BigSlurp,
                SpellName.Chaos,
                SpellName.Flip,
                SpellName.OldPillow,
                SpellName.TrashLid,
                SpellName.SilverChip,
                SpellName.Lard,
                SpellName.Mushroom,
                SpellName.Addy,
                SpellName.WoodenSpoon,
                SpellName.Pentagram,
                SpellName.LuckyFoot,
                SpellName.RoidRage,
                SpellName.Refresh,
                SpellName.Metronome,
                SpellName.TracePaper,
                SpellName.LooseChange,
                SpellName.SleightOfHand,
                SpellName.GoldenTick,
                SpellName.StopWatch,
                SpellName.BarbedWire,
                SpellName.WhiteBelt,
                SpellName.OrangeBelt,
                SpellName.BrownBelt,
                SpellName.PintoBean,
                SpellName.ButterBean,
                SpellName.FlashBulb,
                SpellName.BuzzRight,
                SpellName.BuzzDown,
                SpellName.TheVirus,
                SpellName.Peace,
                SpellName.SnotRocket,
                SpellName.Pepper,
                SpellName.Melatonin,
                SpellName.MomsPad,
                SpellName.Euthanasia,
                SpellName.BeckoningFinger,
                SpellName.NavyBean,
                SpellName.MirrorMirror,
                SpellName.PotatoMasher,
                SpellName.Magic8Ball,
                SpellName.CursedRainbow,
                SpellName.MomsLipstick,
                SpellName.RedD12,
                SpellName.BlackD12,
                SpellName.PaperStraw,
                SpellName.RainbowFlag,
                SpellName.Quake,
                SpellName.CatPaw,
                SpellName.TrapDoor,
                SpellName.Teleport,
                SpellName.D10,
                SpellName.PriceTag,
                SpellName.TheRelic,
                SpellName.CraftPaper,
                SpellName.BlindRage,
                SpellName.CrazyStraw,
                SpellName.MissingPiece,
                SpellName.BloodRights,
                SpellName.MegaBean,
                SpellName.BorfBucket,
                SpellName.MeatHook,
                SpellName.ExorcismKit,
                SpellName.Flush,
                SpellName.Ecoli,
                SpellName.HairBall,
                SpellName.HatPin,
            };

            // Progression is loaded again on every read of this property. An unlock changed during
            // play therefore shows up on the next read, without any caching here.
            var progression = ProgressionController.LoadProgression();
            // Each check reads one fixed index of unlocks and appends its spell when that entry is
            // true. For example, if only entries 9 and 19 are true, the list ends with BumboSmash
            // followed by D6. The appended order follows these checks, not the order in which the
            // unlocks were earned.
            if (progression.unlocks[9]) spells.Add(SpellName.BumboSmash);
            if (progression.unlocks[10]) spells.Add(SpellName.BumboShake);
            if (progression.unlocks[11]) spells.Add(SpellName.Needle);
            if (progression.unlocks[12]) spells.Add(SpellName.Toothpick);
            if (progression.unlocks[13]) spells.Add(SpellName.Stick);
            if (progression.unlocks[14]) spells.Add(SpellName.BlenderBlade);
            if (progression.unlocks[15]) spells.Add(SpellName.PuzzleFlick);
            if (progression.unlocks[16]) spells.Add(SpellName.MagicMarker);
            if (progression.unlocks[17]) spells.Add(SpellName.AttackFly);
            if (progression.unlocks[18]) spells.Add(SpellName.ThePoop);
            // From here the indices skip 20, 22, 24, 26 and 28; this property reads none of those
            // entries.
            if (progression.unlocks[19]) spells.Add(SpellName.D6);
            if (progression.unlocks[21]) spells.Add(SpellName.Brimstone);
            if (progression.unlocks[23]) spells.Add(SpellName.PrayerCard);
            if (progression.unlocks[25]) spells.Add(SpellName.KrampusCross);
            if (progression.unlocks[27]) spells.Add(SpellName.D20);
            // The highest index read is 29, so unlocks must hold at least 30 entries for every
            // check to stay within range.
            if (progression.unlocks[29]) spells.Add(SpellName.Libra);

            // The caller gets its own list, so adding or removing entries there does not change
            // what later reads return.
            return spells;
        }
    }

    /// <summary>
    /// Returns the material for a spell category: the active one when _active is true, otherwise
    /// the inactive one. The result comes from the first spellMaterial entry whose category
    /// matches.
    /// </summary>
    public Material Icon(SpellElement.SpellCategory _category, bool _active)
    {
        // The scan runs in array order and stops at the first match. If two entries share a
        // category, the one placed earlier in the array always wins and the later one is never
        // used.
        for (short i = 0; i < spellMaterial.Length; i++)
            if (spellMaterial[i].category == _category)
                return _active ? spellMaterial[i].active : spellMaterial[i].inactive;
        // Reached when the array is empty or no entry has the requested category. Callers get null
        // instead of a default material and must handle that before assigning it to a renderer.
        return null;
    }

    /// <summary>
    /// Public, so Unity serializes it and it can be filled in the Inspector. Icon depends on it
    /// holding one entry per category to be shown; a category without an entry makes Icon return
    /// null.
    /// </summary>
    public SpellMaterial[] spellMaterial;
    /// <summary>
    /// Holds the selected spell as an object reference. Because spells builds new instances on
    /// every read, this field is what keeps one particular instance reachable between calls. None
    /// of the members shown here read or write it.
    /// </summary>
    public SpellElement currentSpell;
    /// <summary>
    /// A flag kept next to currentSpell for shared use; none of the members shown here read or
    /// write it, and it starts as false.
    /// </summary>
    public bool spellQueued;
    /// <summary>
    /// Starts at 0. None of the members shown here read or write it, so its range and meaning are
    /// set by the code that uses it.
    /// </summary>
    public int currentSpellIndex = 0;
}
