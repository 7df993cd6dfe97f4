/*
 * Third tutorial step: counts hits on the enemy. On the second hit it kills the enemy, loads a
 * board of only Tutorial blocks with one action point and moves on to TutorialLesson4. A failure
 * resets the count and the board.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialLesson3 : TutorialLesson { 
    public TutorialLesson3() { }

    List<string> instructions;

    /// <summary>
    /// Hits landed since the last failure notification; reset to 0 there.
    /// </summary>
    int hitcounter = 0;

    public override void Notify(string _notification) {

        if(_notification == "next.dialog") {
            GameObject.FindObjectOfType<TutorialEnemy>().UpdateDialog("干掉我你就能得到奖励了！");
            GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(false);
        }

        if(_notification == "enemy.hurt") {
            hitcounter += 1;
            // Only the exact second hit triggers the finish; further hurt notifications would not
            // match again.
            if(hitcounter == 2) {
                GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(false);

                // The enemy is looked up once and reused for both death calls.
                TutorialEnemy te = GameObject.FindObjectOfType<TutorialEnemy>();
                te.DeathGibs();
                te.timeToDie();


                // All 36 cells (9 rows by 4 columns) are Tutorial blocks, leaving no Bone or Tooth
                // on the board.
                Block.BlockType[,] t2Arr = new Block.BlockType[9, 4] 
                {
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                    {Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
                };
                app.controller.tutorialController.SetPuzzleArrangement(t2Arr);
                app.controller.tutorialController.SetActionPoints(1);
                app.controller.tutorialController.ChangeLesson(new TutorialLesson4());
            }
        }

        // Either failure clears hitcounter, so both hits must be landed again after the reset.
        if(_notification == "no.action.points" || _notification == "miss.attack" ) {
            hitcounter = 0;
            GameObject.FindObjectOfType<TutorialEnemy>().UpdateDialog("行动点耗尽了！尽量避免这样的情况，再试试吧");
            GameObject.FindObjectOfType<TutorialEnemy>().SetArrowActive(true);
            app.controller.tutorialController.SetPuzzle();
            app.controller.tutorialController.SetActionPoints(2);
        } 
    }
}
