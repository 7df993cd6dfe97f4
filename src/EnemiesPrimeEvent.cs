/*
 * Lets enemies prime after every enemy has replanned. If aiController.PrimeEnemies reports
 * priming, it plays the sound and shows the prime warning at an iOS or non-iOS position. It then
 * ends after a scaled 0.75 s. NextEvent loops back to moving or ends the enemies' turn.
 */
using DG.Tweening;

public class EnemiesPrimeEvent : BumboEvent
{

    public override void Execute()
    {

        for (short i = 0; i < app.model.enemies.Count; i++)
        {
            app.model.enemies[i].PlanNextMove();
        }

        if (app.controller.aiController.PrimeEnemies())
        {

            app.view.soundsView.EnemyPriming();
            app.model.enemyTurnsGoneUnused = 0;

            app.view.primeWarning.SetActive(true);

            if (app.model.iOS)
            {
                app.view.primeWarning.transform.localPosition = new UnityEngine.Vector3(0.59f, -2.37f, 0.91f);
            }
            else
            {
                app.view.primeWarning.transform.localPosition = new UnityEngine.Vector3(1.13f, -2.37f, 0.91f);
            }

            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.75f * app.model.enemyAnimationSpeed).AppendCallback(delegate
            {
                End();
            });
        }
        else
        {
            app.model.enemyTurnsGoneUnused++;
            End();
        }
    }

    public override BumboEvent NextEvent()
    {

        bool enemy_has_turns = app.controller.aiController.EnemiesHaveTurnsLeft();

        // Each move or prime step with no activity adds one to enemyTurnsGoneUnused, and any
        // acting step resets it to 0. Four idle steps in a row therefore end the turn even when
        // enemies still have turns.
        if (enemy_has_turns && app.model.enemyTurnsGoneUnused < 4)
        {
            return new EnemiesMoveEvent();
        }
        else
        {
            return new EndEnemiesTurnEvent();
        }
    }

}
