/*
 * Handles pause menu buttons: requesting a return to menu, hiding the menu view, or quitting.
 */
using UnityEngine;

public class PauseButtonView : BumboElement
{
	public void NewGame()
	{
		base.app.Notify("gameover.exittomenu", this, new object[0]);
		print("NEW GAME");
	}

	public void Continue()
	{
		base.app.view.menuView.SetActive(false);
		print("CONTINUE");
	}

	public void ExitGame()
	{
		Application.Quit();
	}
}
