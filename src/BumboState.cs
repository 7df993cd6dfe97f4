/// <summary>
/// A subclass of BumboElement that adds no members of its own.
/// </summary>
public class BumboState : BumboElement
{
}
