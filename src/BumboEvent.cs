/*
 * Base class for chained game events: subclasses override Execute for their work and NextEvent for
 * the event that follows, and End returns control to the events controller. The app property finds
 * the tagged application object once and caches it; RoomEnd decides from room type and enemies
 * whether to queue a room-end event.
 */
using UnityEngine;

public class BumboEvent
{
    BumboApplication bumboApp;
    bool bumboAppFound;

    public BumboApplication app
    {
        get
        {
            // The flag is set before the search, so the search runs at most once per instance; the
            // setter also sets it so an assigned value is kept.
            if (bumboAppFound == false)
            {
                bumboAppFound = true;
                bumboApp = GameObject.FindGameObjectWithTag("Application").GetComponent<BumboApplication>();
            }

            return bumboApp;
        }
        set
        {
            bumboAppFound = true;
            bumboApp = value;
        }
    }

    public virtual void Execute()
    {
    }

    public void End()
    {
        app.controller.eventsController.EndEvent();
    }

    public virtual BumboEvent NextEvent()
    {
        return new BumboEvent();
    }

    public bool RoomEnd()
    {
        // Cleared, entry and coin rooms end regardless of enemies.
        if (app.model.mapModel.currentRoom.cleared ||
            app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Entry ||
            app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Coin)
        {
            app.controller.eventsController.SetEvent(new RoomEndEvent());
            return true;
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss)
        {
            //Bossy
            for (short i = 0; i < app.model.enemies.Count; i++)
            {
                // The loop returns on the first boss not named Bygone, so later bosses are not
                // checked.
                if (app.model.enemies[i].boss && app.model.enemies[i].name != "Bygone")
                {
                    //Still battle
                    if (app.model.enemies[i].getHealth() > 0.0f)
                    {
                        return false;
                    }
                    else
                    {
                        app.controller.eventsController.SetEvent(new RoomEndEvent());
                        return true;
                    }
                }
            }
        }
        //Normal
        else if (app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Treasure
                && app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Shop
                && app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.BoneGame)
        {
            for (short i = 0; i < app.model.enemies.Count; i++)
            {
                // Any live regular enemy or any boss with health above zero keeps the room open.
                if ((!app.model.enemies[i].boss && app.model.enemies[i].alive) || (app.model.enemies[i].boss && app.model.enemies[i].getHealth() > 0.0f))
                {
                    return false;
                }
            }

            for (short i = 0; i < app.model.characterSheet.spells.Count; i++)
            {
                app.model.characterSheet.spells[i].ChargeSpell();
            }

            app.controller.eventsController.SetEvent(new RoomEndEvent());
            return true;
        }

        // Treasure, shop and bone-game rooms land here, and so do boss rooms without such a boss.
        return false;
    }
}
