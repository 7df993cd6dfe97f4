/// <summary>
/// Named slots of Progression.unlocks. Slot 3 is set together with the Nimble unlock (floor 2's
/// first win) and read nowhere else; it makes the shop's hearts the upgraded ones.
/// </summary>
public enum UnlockName
{
	UpgradedHearts = 3
}
