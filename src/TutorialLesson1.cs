/*
 * First tutorial step: grants one action point and resets the board and points on failure
 * notifications. After the expected hit it loads a tooth layout and hands control to
 * TutorialLesson2.
 */
using UnityEngine;

public class TutorialLesson1 : TutorialLesson { 
    
    /// <summary>
    /// Counts bone attacks since the last reset; the enemy.hurt branch acts only when this equals
    /// 1.
    /// </summary>
    int currentStep = 0;
    public override string GetDialog() {
        // Fetching the dialog also resets the action points to 1 and hides the enemy's arrow.
        app.controller.tutorialController.SetActionPoints(1);
        TutorialEnemy te = GameObject.FindObjectOfType<TutorialEnemy>();
        te.arrow.SetActive(false);
        return "用骨头狠狠地砸我，孩子！\n 送你1点行动点，快凑齐4根骨头！";
    }
    public override void Notify(string _notification) {
        if(_notification == "no.action.points" || _notification == "miss.attack" ) {
            app.controller.tutorialController.SetPuzzle();
            // A retry resets the board via SetPuzzle, raises a NewRoundEvent, restores the single
            // point and clears the step count.
            app.controller.eventsController.SetEvent(new NewRoundEvent());
            app.controller.tutorialController.SetActionPoints(1);
            currentStep = 0;
        }
        if(_notification == "next.dialog") {
            GameObject.FindObjectOfType<TutorialEnemy>().UpdateDialog("干掉我你就能得到奖励了！");
        }
        if(_notification == "attack.bone") {
            currentStep++;
        }
        // After two or more bone attacks since the last reset, currentStep is 2 or more and the
        // hurt notification is ignored.
        if(_notification == "enemy.hurt" && currentStep == 1) {
            GameObject.FindObjectOfType<TutorialEnemy>().UpdateDialog("谢谢帮忙！但这还不够！这次我送你2点行动点，凑齐5颗牙齿再狠狠地砸向我吧！");
            // Nine rows of four cells, with one Tooth in each of rows 1 to 5 for five in total;
            // SetPuzzleArrangement receives it before SetPuzzle is called.
            Block.BlockType[,] t2Arr = new Block.BlockType[9, 4] 
            {
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tooth,    Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tooth    },
                {Block.BlockType.Tutorial, Block.BlockType.Tooth   , Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tooth   , Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tooth   , Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
            };
            app.controller.tutorialController.SetPuzzleArrangement(t2Arr);
            app.controller.tutorialController.SetPuzzle();
            // TutorialLesson2's constructor sets the action points to 2.
            app.controller.tutorialController.ChangeLesson(new TutorialLesson2());
        }
    }
}
