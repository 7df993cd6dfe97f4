/*
 * Slides the side GUI panel in or out through its Animator's "Active" flag and moves the main
 * camera between full and offset perspectives over one second.
 */
using UnityEngine;

public class SideGUI : BumboElement {

	GameObject gui_object;

	public void hideGUISide()
	{
		app.view.sideGUI.GetComponent<Animator>().SetBool("Active", false);
		app.view.mainCamera.transitionToPerspective( CameraView.PerspectiveType.Full, 1f );
	}

	public void showGUISide()
	{
		// The panel is activated before the flag is set so its Animator can play the show
		// animation; hiding only clears the flag.
		app.view.sideGUI.SetActive( true );
		app.view.sideGUI.GetComponent<Animator>().SetBool("Active", true);
		app.view.mainCamera.transitionToPerspective( CameraView.PerspectiveType.Offset, 1f );
	}

	public void SetGUI(GameObject _gui)
	{
		gui_object = _gui;
	}
}
