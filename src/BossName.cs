/// <summary>
/// The ten bosses, 0 to 9, in the order ChooseBoss lists them chapter by chapter. The value indexes
/// BossSignView's bosses (and two tips per boss) and the debug boss list, so those arrays follow it.
/// </summary>
public enum BossName
{
	Loaf, Duke, Peeper,
	Dusk, Gibs, ShyGal,
	Pyre, Gizzarda, Sangre,
	Bygone
}
