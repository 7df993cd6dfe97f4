/// <summary>
/// Room layouts and the CSV sheets store these numbers, so values must never move. 0 to 17 are
/// the enemies of RoomDataController.enemiesAvailable in its order (the enemy key prints exactly
/// these), 18 and up the others in EnemyModel.enemyNames order. All stay below 49, the size of the
/// debug room listing's counters.
/// </summary>
public enum EnemyName
{
	None = 0, Arsemouth, Blib, BlueBoney, Butthead, DigDig,
	Dip, Fly, Hopper, Imposter, Longit, MaskedImposter,
	Pooter, PurpleBoney, Shit, Stone, Tado, WillOWisp,
	GreenBlib = 18, Horney, Host, BoomFly, Larry, Tader,
	Burfer, GreenBlobby, CornyDip, PeepEye, Screecher, Sucker,
	Stony, Curser, Poofer, MegaPoofer, RedBlobby, BlackBlobby,
	Spookie, MirrorHauntLeft, MirrorHauntRight, Hanger, Isaacs, MeatGolem,
	FloatingCultist, WalkingCultist, Tutorial, Leechling, Greedling, RedCultist,
	Flipper
}
