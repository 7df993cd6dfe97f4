/*
 * Runs the tutorial on floor zero. It passes board and turn notifications to the current lesson
 * and animates the tutorial enemy's speech bubble, hiding it after a combo or enemy turn and
 * showing it again after a camera reset. Lessons can be swapped with ChangeLesson, and their text
 * is read through GetDialog. The class can also set the action point total and rebuild the puzzle
 * from a stored block grid. EndTutorial marks the tutorial complete, saves progression, tears down
 * scene objects and loads the title scene.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialController : BumboElement
{

    public bool noAction;

    private Sequence tutorialSequence;

    private TutorialLesson tutorialLesson = new TutorialLesson1();

    /// <summary>
    /// SetPuzzle reads this as [x, y], so the nine rows here are x positions of four y cells each;
    /// the puzzle's width and height must stay within these bounds.
    /// </summary>
    private Block.BlockType[,] arrangement = new Block.BlockType[,]
    {
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
        { Block.BlockType.Bone, Block.BlockType.Bone, Block.BlockType.Tutorial, Block.BlockType.Bone},
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Bone, Block.BlockType.Tutorial},
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
        { Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial, Block.BlockType.Tutorial},
    };

    void Update()
    {
        
    }

    public override void OnNotification(string _event_path, object _target, params object[] _data)
    {
        // On any other floor every notification is ignored.
        if (app.model.characterSheet.currentFloor == 0)
        {
            if (_event_path == "combo.event" || _event_path == "enemy.turn")
            {
                // Killing the running sequence first keeps a pending show or hide animation from
                // fighting the new one.
                DOTween.Kill(tutorialSequence);

                TutorialEnemy tutorialEnemy = FindObjectOfType<TutorialEnemy>();

                if (tutorialEnemy != null)
                {
                    // Stretches the bubble to 1.25 width over 0.25 s, collapses it almost
                    // instantly, then deactivates it when the sequence ends.
                    tutorialSequence = DOTween.Sequence().Append(tutorialEnemy.dialogBubble.transform.DOScale(new Vector3(1.25f, 1f, 0f), 0.25f).SetEase(Ease.InQuad))
                                                         .Append(tutorialEnemy.dialogBubble.transform.DOScale(Vector3.zero, 0.01f).SetEase(Ease.InOutQuad))
                                                         .AppendCallback(() => { tutorialEnemy.dialogBubble.SetActive(false); }).SetId("tutorial");
                }
                
            }
            // This is a separate if, so combo and enemy-turn events fall into the else below and
            // the lesson still hears each event once.
            if (_event_path == "reset.camera")
            {
                DOTween.Kill(tutorialSequence);


                TutorialEnemy tutorialEnemy = FindObjectOfType<TutorialEnemy>();
                // The bubble is only brought back if it is hidden; it waits 1.25 s, snaps to the
                // stretched scale, then eases to normal size.
                if (tutorialEnemy != null && !tutorialEnemy.dialogBubble.activeSelf)
                {
                    tutorialEnemy.dialogBubble.SetActive(true);
                    tutorialSequence = DOTween.Sequence().AppendInterval(1.25f)
                                                         .Append(tutorialEnemy.dialogBubble.transform.DOScale(new Vector3(1.25f, 1f, 0f), 0.01f).SetEase(Ease.InQuad))
                                                         .Append(tutorialEnemy.dialogBubble.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutQuad))
                                                         .SetId("tutorial");
                }

                tutorialLesson.Notify(_event_path);
            }
            else
            {
                tutorialLesson.Notify(_event_path);
            }

           

        }
    }

    public string GetDialog()
    {
        return tutorialLesson.GetDialog();
    }

    public void ChangeLesson(TutorialLesson _lesson)
    {
        tutorialLesson = _lesson;
    }

    public void SetActionPoints(short _action_points)
    {
        // The given value is a base that each trinket's AddToDex bonus is added to; for example, 3
        // with bonuses of 1 and 0 gives 4.
        app.model.actionPoints = _action_points;

        for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++)
        {
            app.model.actionPoints += (short)app.controller.GetTrinket(i).AddToDex();
        }

        app.view.actionPoints.SetActionPoints(app.model.actionPoints);
        if (app.model.iOS)
        {
            // iOS shows a separate text copy of the total, which must be kept in step.
            app.view.IOSActionPoints.GetComponent<TMPro.TextMeshPro>().text = app.model.actionPoints.ToString();
        }
    }

    public void SetPuzzle()
    {
        for (short y = 0; y < app.view.puzzle.height; y++)
        {
            for (short x = 0; x < app.view.puzzle.width; x++)
            {
                // The existing block is despawned before setBlock places the new type in the same
                // cell.
                app.view.puzzle.blocks[x, y].GetComponent<Block>().Despawn();
                app.view.puzzle.setBlock(arrangement[x,y], x, y, true);
            }
        }
    }

    public void SetPuzzleArrangement(Block.BlockType[,] _arrangement)
    {
        // The array is kept by reference, so later edits by the caller change what SetPuzzle
        // builds.
        arrangement = _arrangement;
    }

    public Block.BlockType[,] GetPuzzleArrangement()
    {
        return arrangement;
    }

    public void EndTutorial()
    {
        // Stops every tween, including the bubble sequence, before the scene is torn down.
        DOTween.KillAll();
        if (app.controller.loadingController == null)
        {
            // A loading controller is only created from the Loading resource when none exists yet.
            app.controller.loadingController = (Instantiate(Resources.Load("Loading")) as GameObject).GetComponent<LoadingController>();
        }
        app.controller.loadingController.gameObject.SetActive(true);

        app.model.progression.completedTutorial = true;
        // Progress is saved before anything is destroyed, so the completed flag is already stored
        // when loading begins.
        ProgressionController.SaveProgression(app.model.progression);

        Music music = FindObjectOfType<Music>();

        if (music != null)
        {
            Destroy(music.gameObject);
        }

        Destroy(app.view.sideGUI);

        Destroy(app.view.GUICamera.gameObject);
        Destroy(app.model.characterSheet.gameObject);
            
        // The scene load comes last, after the persistent objects above are destroyed.
        app.controller.loadingController.loadScene("titlescreen2", true);
    }
}
