/*
 * Turns a mouse click on a game-over button into an app notification, sending the retry or
 * exit-to-menu message according to the type set on the component.
 */
using UnityEngine;

public class GameOverButtonView : BumboElement
{
    public GameOverButtonType type;

    public enum GameOverButtonType
    {
        Retry,
        ExitToMenu
    }

    void OnMouseDown()
    {
        // A type value outside the two enum members sends nothing.
        switch (type)
        {
            case GameOverButtonType.Retry:
                Retry();
                break;
            case GameOverButtonType.ExitToMenu:
                ExitToMenu();
                break;
        }
    }

    public void Retry()
    {
        app.Notify("gameover.retry", this);
    }

    public void ExitToMenu()
    {
        app.Notify("gameover.exittomenu", this);
    }
}
