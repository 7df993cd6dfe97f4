using UnityEngine;

/// <summary>
/// The last lesson: nothing is left to learn on the board lesson 3 left behind, so the board is
/// locked and the player is sent to the exit card, which ends the tutorial.
/// </summary>
public class TutorialLesson4 : TutorialLesson { 

    public override string GetDialog() {
        // Runs when the next room's enemy is set up: its room start reset the points, so the one
        // point lesson 3 granted is given again and keeps the side GUI with the exit card up.
        app.controller.tutorialController.SetActionPoints(1);
        app.controller.tutorialController.noAction = true;
        GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(false);
        return "你已经学会了！\n点击出口，开始真正的冒险吧！";
    }
}
