/// <summary>
/// Holds a BumboEvent field that starts as a new SelectColumnEvent.
/// </summary>
public class EventsModel : BumboElement
{
    public BumboEvent bumboEvent = new SelectColumnEvent();
}
