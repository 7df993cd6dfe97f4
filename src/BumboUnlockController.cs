using UnityEngine;
using UnityEngine.Video;
using DG.Tweening;

/// <summary>
/// Runs an unlock or cutscene scene: the video plays under the view's camera move, then every
/// unlock not yet shown in a cutscene comes up on its paper, one per click, and the title follows.
/// </summary>
public class BumboUnlockController : BumboUnlockElement
{
	private Progression progression;

	void Start()
	{
		progression = ProgressionController.LoadProgression();
		app.view.cursorView.SetActive(false);

		VideoPlayer video = app.view.introPaperView.GetComponent<VideoPlayer>();
		// The bad ending has a clip of its own; the camera move is timed by the clip's length.
		if (!app.view.goodEnding)
		{
			video.clip = app.view.badUnlock;
		}
		video.Play();
		app.view.StartAnimation((float)video.clip.length);
		app.view.cameraSequence.OnComplete(NextUnlock);
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			app.Notify("next.unlock");
		}
	}

	/// <summary>
	/// "next.unlock" sends the shown paper away; the cursor is up only once it has settled.
	/// </summary>
	public override void OnNotification(string _event_path, object _target, params object[] _data)
	{
		if (_event_path == "next.unlock" && app.view.cursorView.activeSelf)
		{
			app.view.cursorView.SetActive(false);
			app.view.unlockImageView.RemoveUnlock();
		}
	}

	/// <summary>
	/// An unlock whose cutscene flag is still clear has not been shown yet; it is marked and saved
	/// as it comes up. With none left, the title screen is loaded.
	/// </summary>
	public void NextUnlock()
	{
		for (int i = 0; i < progression.unlocks.Length; i++)
		{
			if (progression.unlocks[i] && !progression.cutscenes[i])
			{
				progression.cutscenes[i] = true;
				ProgressionController.SaveProgression(progression);
				app.view.unlockImageView.UnlockImage(i);
				app.view.unlockImageView.ShowUnlock();
				return;
			}
		}

		LoadingController loading = (Instantiate(Resources.Load("Loading")) as GameObject).GetComponent<LoadingController>();
		loading.loadScene("titlescreen2");
	}
}
