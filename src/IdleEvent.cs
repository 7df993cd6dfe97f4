/*
 * Runs when the player may act: it resets per-turn counters and refreshes stats and the GUI. Then,
 * if RoomEnd has not queued an end and the room is a combat room, it shows the puzzle and decides
 * whether to end the turn. NextEvent picks the follow-up from action points and available spells.
 */
using UnityEngine;

public class IdleEvent : BumboEvent
{
    public override void Execute()
    {
        app.model.bumboHappy = 0;
        app.model.combosMade = 0;

        app.controller.UpdateSpellDamage();
        app.controller.UpdateStats();
        app.view.GUICamera.GetComponent<GUISide>().cancelView.Hide();
        app.Notify("idle.event", app.controller.eventsController);

        // RoomEnd runs first and may itself queue a room-end event; the room-type checks then skip
        // the puzzle in non-combat rooms.
        if (!RoomEnd() && app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Treasure
                       && app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Shop
                       && app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.BoneGame)
        {
            app.model.numberOfMatches = 0;
            
            bool spellsAvailable = app.controller.SpellsAvailable();
            
            // The end-turn sign stays shown only when points are spent but a spell can still be
            // cast.
            if (app.model.actionPoints > 0 || !spellsAvailable)
            {
                app.controller.HideEndTurnSign();
            }

            if (app.model.actionPoints > 0 || spellsAvailable)
            {
                app.view.puzzle.Show();

                if (!app.model.iOS)
                {
                    app.controller.ShowGUI();
                }
                else
                {
                    app.controller.SetActiveSpells(true, true);
                }
            }

            //Something is wrong, end turn
            if (app.model.actionPoints <= 0)
            {
                app.Notify("no.action.points", app.controller.eventsController);
                // Ending the event lets NextEvent choose between a spell chance and the monster
                // turn.
                End();
            }
            else
            {
                app.controller.ResetRoomLight();
            }
        }
    }

    public override BumboEvent NextEvent()
    {
        if (app.model.actionPoints > 0)
        {
            return new IdleEvent();
        }
        //No points, but spells which could be cast
        else if (app.controller.SpellsAvailable())
        {
            return new ChanceToCastSpellEvent();
        }
        //No points, so end turn
        else
        {
            return new StartMonsterTurnEvent();
        }
    }
}
