/// <summary>
/// An index into Progression.unlocks (31 slots); every value must stay below 31.
/// </summary>
public enum Unlocks
{
}
