/*
 * Second tutorial step: starts with two action points and answers failures by resetting the board
 * to the same two points. After a hit on the enemy it loads a mixed bone and tooth layout and
 * passes control to TutorialLesson3.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialLesson2 : TutorialLesson { 
    /// <summary>
    /// Runs when TutorialLesson1 creates it, using app's lookup to set the action points to 2.
    /// </summary>
    public TutorialLesson2() {
        app.controller.tutorialController.SetActionPoints(2);    
    }
    

    List<string> instructions;

    public override void Notify(string _notification) {

        if(_notification == "next.dialog") {
            GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(false);
            GameObject.FindObjectOfType<TutorialEnemy>().UpdateDialog("继续！这次送你2点行动点，凑齐5颗牙齿再狠狠地砸向我吧！");
        }

        // Any hurt notification advances the lesson; no step counter is kept here.
        if(_notification == "enemy.hurt") {
            GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(false);
            GameObject.FindObjectOfType<TutorialEnemy>().UpdateDialog("哇，厉害啊！\n牙齿和骨头打在身上可真疼啊…凑齐的数量越多伤害就越高，试试连击吧！");
            GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(true);
            // The lesson changes first, but the rest of this branch still runs on this instance.
            // TutorialLesson3's constructor sets nothing, so the 2 action points are set here.
            app.controller.tutorialController.ChangeLesson(new TutorialLesson3());
            app.controller.tutorialController.SetActionPoints(2);

            // Rows 0 and 8 hold one Bone and one Tooth in column 0; rows 3 and 4 hold three Tooth
            // and three Bone in columns 1 to 3.
            Block.BlockType[,] t2Arr = new Block.BlockType[9, 4] 
            {
                {Block.BlockType.Bone,   Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tooth   , Block.BlockType.Tooth   , Block.BlockType.Tooth   },
                {Block.BlockType.Tutorial, Block.BlockType.Bone    , Block.BlockType.Bone    , Block.BlockType.Bone    },
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                {Block.BlockType.Tooth   , Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
            };
            app.controller.tutorialController.SetPuzzleArrangement(t2Arr);
            app.controller.tutorialController.SetPuzzle();

        }

        // A failure redoes the board with SetPuzzle and restores 2 points without changing lesson.
        if(_notification == "no.action.points" || _notification == "miss.attack" ) {
            GameObject.FindObjectOfType<TutorialEnemy>().UpdateDialog("行动点耗尽了！尽量避免这样的情况，再试试吧");
            GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(true);
            app.controller.tutorialController.SetPuzzle();
            app.controller.tutorialController.SetActionPoints(2);
        } 

    }
}
