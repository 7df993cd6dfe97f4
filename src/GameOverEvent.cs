/*
 * Runs the death sequence: it plays sound and music, shows the death panel with coin count and
 * formatted play time, moves the camera, and slides the GUI and hearts away.
 */
using UnityEngine;
using DG.Tweening;

public class GameOverEvent : BumboEvent
{

	public override void Execute()
	{


		app.view.soundsView.BumboDies();

		app.view.bumboDeadView.gameObject.SetActive(true);
		// The perspective change and the GUI hiding further down both take separate iOS and
		// non-iOS paths.
		if (!app.model.iOS)
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.25f);
		

		app.view.levelMusicView.PlayYouDiedMusic();
		app.view.bumboDeadView.coinCount.text = string.Empty + app.model.characterSheet.coins;


		// The total seconds are the stored run time plus time in this level, split into hours,
		// minutes and seconds. For example, 3725.4 s gives hours 1, minutes 2 and seconds
		// floor(3725.4 - 3600 - 120) = 5, shown as "1:02:05". A total of 125 s gives "2:05".
		float timesincestart = app.model.characterSheet.timesincestart + Time.timeSinceLevelLoad;

		int hours = Mathf.FloorToInt(timesincestart / 3600);
		int remainder = Mathf.FloorToInt(timesincestart - hours * 3600);
		int minutes = Mathf.FloorToInt(remainder / 60f);
		int seconds = Mathf.FloorToInt(timesincestart - hours * 3600 - (minutes * 60));
		if( hours > 0 )
		{
			// Only the hour form lowers the font size.
			app.view.bumboDeadView.time.fontSize = 6.57f;
			app.view.bumboDeadView.time.text = hours + ":" + minutes.ToString("D2") + ":";
		}
		else
		{
			app.view.bumboDeadView.time.text = minutes + ":";
		}

		app.view.bumboDeadView.time.text += seconds.ToString("D2");

		app.view.mainCameraView.transform.DORotate(new Vector3(0f, 0f, 0f), 1.5f).SetEase(Ease.InOutQuad);
		app.view.mainCameraView.transform.DOMove(new Vector3(0f, 9.1f, -5.6f), 1.5f).SetEase(Ease.InOutQuad);
		app.view.coinCount.transform.parent.transform.DOLocalMoveX(-0.95f, 1f).SetEase(Ease.InQuad);

		app.view.bumboDeadView.ShowDeath();

		if (!app.model.iOS)
			app.controller.HideGUI();
		else
		{
			app.controller.IOSHideGUI();

			app.view.IOSActionPoints.transform.parent.transform.DOLocalMoveX(1.82f, 1f).SetEase(Ease.InQuad);
			app.view.GUICamera.GetComponent<GUISide>().IOSOpenSpells.transform.DOLocalMoveX(1.85f, 1f).SetEase(Ease.InQuad);
			app.view.GUICamera.GetComponent<GUISide>().IOSMenuButtonView.transform.DOLocalMoveX(-0.45f, 1f).SetEase(Ease.InQuad);
		}


		// Each heart moves 0.2 up from its recorded initialPosition rather than from its current
		// spot.
		for (short i = 0; i < app.view.hearts.heart.Length; ++i)
		{
			app.view.hearts.heart[i].transform.DOLocalMove(
				app.view.hearts.heart[i].GetComponent<HeartController>().initialPosition + new Vector3(0, 0.2f, 0f),
					1f).SetEase(Ease.InQuad);
		}
	}
	
}
