/*
 * Sends the debug room-difficulty notification, passing itself as the only payload.
 */
using UnityEngine;

public class DebugDifficultyView : BumboElement {

    public void UpdateDifficulty()
    {
        app.Notify("debug.change.room.difficulty", this);
    }
}
