/*
 * Moves the main camera view into one of two poses. One is a half-second tweened move and tilt to
 * a fixed column-select angle; the other is an instant snap to the puzzle pose stored in the
 * model.
 */
using UnityEngine;
using DG.Tweening;
using BoosterButton = BoosterButtonView.BoosterButton;

public class MainCameraController : BumboElement
{
	public void ColumnSelectAngle()
	{
		app.view.mainCameraView.transform.DOMove(new Vector3(0f, 2.5f, -4.60f), 0.5f);
		app.view.mainCameraView.transform.DORotate(new Vector3(50f, 0f, 0f), 0.5f);
	}

	public void PuzzlePosition()
	{
		app.view.mainCameraView.transform.position = app.model.cameraPuzzlePosition.position;
		app.view.mainCameraView.transform.rotation = app.model.cameraPuzzlePosition.rotation;
	}
}
