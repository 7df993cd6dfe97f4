/// <summary>
/// The play style BumboObject.GetPlayerBehavior reads from the tiles broken most.
/// </summary>
public enum PlayerBehavior
{
	Thief,
	Cleric,
	Paladan,
	Barbarian
}
