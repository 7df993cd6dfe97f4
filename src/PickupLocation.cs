/// <summary>
/// Where a pickup was found. Undecided is 0, the value of a field nobody set.
/// </summary>
public enum PickupLocation
{
	Undecided = 0,
	Store
}
