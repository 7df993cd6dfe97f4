/*
 * Calls End only when RoomEnd returns false. Next it selects another column while combos remain,
 * and otherwise resets the camera.
 */
using DG.Tweening;
using UnityEngine;

public class NextComboEvent : BumboEvent {
    public NextComboEvent() : base() { }
 
    public override void Execute() {
        if(RoomEnd() == false)
        {
            End();
        }
    }

    public override BumboEvent NextEvent() {
        if (app.model.combos.Count > 0) {
            return new SelectColumnEvent();
        }
        return new ResetCameraEvent();
    }

    
}
