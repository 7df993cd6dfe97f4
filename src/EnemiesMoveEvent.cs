/*
 * Moves enemies in repeated rounds. While aiController.MoveEnemies reports movement, it sends
 * "enemies.move" and runs itself again after a scaled one-second wait. When nothing moves, it adds
 * one to enemyTurnsGoneUnused and hands over to EnemiesActEvent.
 */
using DG.Tweening;

public class EnemiesMoveEvent : BumboEvent
{
    public override void Execute()
    {
        for (short i = 0; i < app.model.enemies.Count; i++)
        {
            app.model.enemies[i].PlanNextMove();
        }

        if (app.controller.aiController.MoveEnemies())
        {
            app.model.enemyTurnsGoneUnused = 0;

            app.Notify("enemies.move", app.controller.eventsController);

            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1.0f * app.model.enemyAnimationSpeed).AppendCallback(() => Execute());
        }
        else
        {
            app.model.enemyTurnsGoneUnused++;
            End();
        }
    }

    public override BumboEvent NextEvent()
    {
        return new EnemiesActEvent();
    }
}
