/*
 * Ends a room by hiding the cast sign and resetting any queued combos; a boss room leads to
 * BossDyingEvent, others to RewardEvent.
 */
using UnityEngine;

public class RoomEndEvent : BumboEvent {
	public override void Execute()
	{
		if (app.view.castWhereSignView.activeSelf)
			app.view.castWhereSignView.GetComponent<CastWhereView>().HideSign();
		if (app.model.combos.Count > 0)
		{
			app.controller.signController.AnimateResetQueue();
			app.model.combos.Clear();
		}
		End();
	}
	public override BumboEvent NextEvent()
	{
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss) return new BossDyingEvent();
		return new RewardEvent();
	}
}
