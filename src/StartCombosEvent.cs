/*
 * Broadcasts the combo notification, hides the puzzle, ends at once and always leads to the next
 * combo step.
 */
using PowerTools;
using UnityEngine;

public class StartCombosEvent : BumboEvent {

    public StartCombosEvent() : base() { }

    public override void Execute() {
        app.Notify("combo.event",app.controller.eventsController);
        app.view.puzzle.Hide();
        End();
    }

    public override BumboEvent NextEvent() {
        return new NextComboEvent();
    }

}
