/*
 * Spends three charges to leave the current room. It hides the puzzle and GUI, then starts a
 * MoveToRoomEvent in the current room's exit direction.
 */
using UnityEngine;

public class TeleportSpell : UseSpell
{
    public TeleportSpell()
    {
        this.Name = "Teleport?";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(2f, 3f);
        base.spellName = SpellName.Teleport;
        this.charge = 3;
        this.requiredCharge = 3;
    }

    public override bool CastSpell()
    {
        if (this.charge < this.requiredCharge)
        {
            return false;
        }
        if (!base.CastSpell())
        {
            return false;
        }
        this.charge = 0;
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.view.puzzle.Hide();
        this.app.controller.HideGUI();
        // In a boss room, currentRoom is first set to rooms[2, 2], so the exit direction used
        // below comes from that room and not the boss room.
        if (this.app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss)
        {
            this.app.model.mapModel.currentRoom = this.app.model.mapModel.rooms[2, 2];
        }
        this.app.controller.eventsController.SetEvent(new MoveToRoomEvent(this.app.model.mapModel.currentRoom.exitDirection));
        return true;
    }
}
