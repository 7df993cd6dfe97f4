/// <summary>
/// 
/// Displays a Bumbo's passive trinkets. Will be placed on Bumbo's back like in grass roots
/// But can be selected for replacment.
/// </summary>
public class TrinketView : BumboElement
{
    public int trinketIndex = 0;

    void OnMouseDown()
    {
        // Matches the event by its type name string, so renaming TrinketReplaceEvent disables this
        // branch. Otherwise the trinket is used only if its slot exists.
        if (app.model.bumboEvent.GetType().ToString() == "TrinketReplaceEvent")
        {
            app.controller.eventsController.SetEvent(new TrinketChosenToReplaceEvent(trinketIndex));
        }
        else if (app.model.characterSheet.trinkets.Count > trinketIndex)
        {
            app.controller.GetTrinket(trinketIndex).Use(trinketIndex);
        }
    }
}
