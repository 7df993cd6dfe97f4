/*
 * Prepares for spell casting from the puzzle: it restores the default room light if that light is
 * off and shows an active cancel control over the spells.
 */
using UnityEngine;

public class PuzzleSpellEvent : BumboEvent
{
    public override void Execute()
    {
        if (!app.model.defaultLightOn)
        {
            app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, 0.2f, true);
        }

        app.view.GUICamera.GetComponent<GUISide>().cancelView.Show(CancelView.Where.OverSpells);
        app.view.GUICamera.GetComponent<GUISide>().cancelView.SetColliderActive(true);
    }
}
