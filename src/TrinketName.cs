/// <summary>
/// Every trinket. None is 0 and the trinkets run 1 to 103, inside the debug list's 0 to 107.
/// They follow the order of TrinketModel.trinketNames, then the three it lacks.
/// </summary>
public enum TrinketName
{
	None = 0, SuperBall, PinkEye, ThumbTack, MysteriousBag, MomsPhoto, Tweezers, DrakulaTeeth,
	CatNip, RatTail, BloodyBattery, AABattery, Horn, TurtleShell, Breakfast, Hoof,
	Clover, ToiletSeat, Turdy, ChickenBone, FalseTeeth, UsedTissue, RatHeart, MysticMarble,
	CurvedHorn, AAABattery, SmallBox, BoneSpur, Target, SilverSkull, Artery, StemCell,
	HeartLocket, Plunger, Rib, NoseGoblin, OldTooth, Sample, CoinPurse, Magnet,
	Death, TheDevil, LotusPetal, Boom, Dinner, Hierophant, Experimental, ModelingClay,
	Thermos, TheStars, TheFool, PuzzlePiece, ThreeDollarBill, Pinky, EggBeater, WhiteCandle,
	NineVolt, StrayBarb, Curio, Feather, SharpNail, RainbowTick, BrownTick, ColostomyBag,
	Goober, Fracture, ButterBean, ManaPrick, DamagePrick, ChargePrick, RandomPrick, ShufflePrick,
	CashGrab, NegaCrown, TwitchyEar, SteamSale, BloodBag, Glitch, PainfulBag, BagOfLeeches,
	BraveHiddenTrinket, StoutHiddenTrinket, NimbleHiddenTrinket, WeirdHiddenTrinket, DeadHiddenTrinket, EmptyHiddenTrinket, BagOSucking, BagOJuice,
	BagOTrash, RainbowBag, SoulBag, SwallowedPenny, BlackMagic, PinkBow, BlackCandle, OneUp,
	SinusInfection, SantaSangre, IBS, WetDiaper, Norovirus, AirplaneGlue, GoodieBag, TheHermit
}
