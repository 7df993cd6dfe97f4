/// <summary>
/// Every spell. None is 0 and the spells run 1 to 128 with no gaps, so Metronome's draw from 1 to
/// 130 always finds spells; 129 and 130 name nothing and are drawn again. Spells follow the order
/// of SpellModel.spellNames, then the two it lacks.
/// </summary>
public enum SpellName
{
	None = 0, LilRock, NailBoard, MamaFoot, BumboSmash, FishHook, Rock, BigRock,
	BeeButt, Lemon, RubberBat, DogTooth, Pliers, Number1, Needle, Stick,
	PuzzleFlick, RainbowFinger, Eraser, WoodenNickel, YumHeart, BlenderBlade, MsBang, BumboShake,
	MagicMarker, Skewer, Mallot, TinyDice, D4, D8, LeakyBattery, WatchBattery,
	LithiumBattery, MegaBattery, DarkLotus, MamaShoe, RockFriends, YellowBelt, SmokeMachine, RottenMeat,
	Snack, TimeWalker, Box, Juiced, ConverterWhite, ConverterGrey, ConverterYellow, ConverterGreen,
	ConverterBrown, Libra, CoinRoll, BlackCandle, BigSlurp, Chaos, Flip, OldPillow,
	TrashLid, SilverChip, Lard, Mushroom, Addy, WoodenSpoon, Pentagram, LuckyFoot,
	RoidRage, Refresh, Metronome, TracePaper, LooseChange, SleightOfHand, GoldenTick, StopWatch,
	BarbedWire, WhiteBelt, OrangeBelt, BrownBelt, PintoBean, ButterBean, FlashBulb, Toothpick,
	BuzzRight, BuzzDown, ThePoop, AttackFly, TheVirus, Peace, SnotRocket, PrayerCard,
	Pepper, Melatonin, MomsPad, Euthanasia, BeckoningFinger, NavyBean, MirrorMirror, PotatoMasher,
	Magic8Ball, CursedRainbow, MomsLipstick, RedD12, BlackD12, KrampusCross, PaperStraw, RainbowFlag,
	Quake, CatPaw, TrapDoor, Teleport, D10, PriceTag, D6, D20,
	TheRelic, CraftPaper, BlindRage, CrazyStraw, MissingPiece, BloodRights, MegaBean, BorfBucket,
	MeatHook, ExorcismKit, Flush, Ecoli, HairBall, Brimstone, HatPin, ConverterRed,
	ScratchPaper
}
