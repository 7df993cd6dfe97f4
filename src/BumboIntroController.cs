/*
 * Plays the intro cutscene. On scene start it prepares a hidden loading screen and starts a video
 * with three audio tracks. Each frame it compares the video's current frame with a table of frame
 * numbers, and as each one is passed it plays a DOTween camera move for that shot. Shots advance
 * one at a time through the IntroShot values via the integer currentShot, so the enum order, the
 * frame table and the switch cases must agree. Every per-shot sequence carries the id
 * "BumboIntro", so each new shot kills the previous one first. A mouse click, or the last shot's
 * sequence, calls EndVideo, which stops playback and loads the next scene once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;

public class BumboIntroController : BumboIntroElement
{
	/// <summary>
	/// currentShot is cast to this enum, so the value order is the playback order. Each step only
	/// advances by one, so a shot inserted here also needs a frame entry and a switch case.
	/// </summary>
	public enum IntroShot
	{
		Start, BumboHaveTrash, BumboHappy, Until, VoiceFromAbove, NotYourCoin, CoinStolen,
		ThiefSlipsAway, BumboJumpsIn, BumboFalls, BumboPunch, BumboRevealed, FinishedVideo, NoMoreEvents
	}

	/// <summary>
	/// Index into IntroShot. 0 selects Start, which the switch's default branch handles. It stops
	/// at FinishedVideo because that case never increments it.
	/// </summary>
	private int currentShot = 0;
	/// <summary>
	/// Set once, on the first Update, to the clip's frame count minus 10.
	/// </summary>
	private long videoDuration = 0;

	/// <summary>
	/// Video frame at which each shot's camera move begins, compared with &gt;= in Update. Values
	/// must rise in enum order, since a later shot is only tested after the earlier one has fired.
	/// FinishedVideo and NoMoreEvents have no entry, so indexing them would throw
	/// KeyNotFoundException. Start's 0 is never read.
	/// </summary>
	private Dictionary<IntroShot, int> introShots = new Dictionary<IntroShot, int>() { 
		{IntroShot.Start, 0},
		{IntroShot.BumboHaveTrash, 182},
		{IntroShot.BumboHappy, 250},
		{IntroShot.Until, 315},
		{IntroShot.VoiceFromAbove, 366},
		{IntroShot.NotYourCoin, 444},
		{IntroShot.CoinStolen, 582},
		{IntroShot.ThiefSlipsAway, 664},
		{IntroShot.BumboJumpsIn, 775},
		{IntroShot.BumboFalls, 799},
		{IntroShot.BumboPunch, 1042},
		{IntroShot.BumboRevealed, 1236},
	};

	/// <summary>
	/// Set in Start and gates the shot switch in Update. Nothing here clears it, so the switch
	/// keeps polling after EndVideo.
	/// </summary>
	private bool playIntro = false;
	/// <summary>
	/// Lets EndVideo request the scene load at most once, even if a click and the final sequence's
	/// callback both call it.
	/// </summary>
	private bool videoEnd = false;

	/// <summary>
	/// Receives a LoadingController already present in the scene. When none exists, the newly
	/// created one is stored on app.controller instead, and EndVideo works with app.controller's.
	/// </summary>
	public LoadingController loadingController;

    // Start is called before the first frame update
    void Start()
    {
		Cursor.visible = false;

		// Stores 1 while the tutorial is unfinished and 0 once it is complete, from progression
		// freshly loaded by ProgressionController.
		PlayerPrefs.SetInt("BUMBO_TUTORIAL", ProgressionController.LoadProgression().completedTutorial ? 0 : 1);

		var timer = FindObjectOfType<TimerView>();
		if(timer != null)
			Destroy(timer.gameObject);
		
		// A created loading screen is kept on app.controller, which EndVideo activates and uses to
		// load the next scene. Both branches leave the object inactive until then.
		if (FindObjectOfType<LoadingController>() != null)
		{
			loadingController = FindObjectOfType<LoadingController>();
			loadingController.gameObject.SetActive(false);
		}
		else
		{
			app.controller.loadingController = Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
			app.controller.loadingController.gameObject.SetActive(false);
		}

		// The video and its three audio tracks start in the same frame. Shot timing is read only
		// from the video's frame, so the audio has no separate sync.
		playIntro = true;
		app.view.introPaperView.video.Play();
		app.view.introPaperView.voAudio.Play();
		app.view.introPaperView.fxAudio.Play();
		app.view.introPaperView.musicAudio.Play();
    }

	public void EndVideo()
	{
		// Kills every tween, including the untagged opening dolly and any running "BumboIntro"
		// sequence, so no camera move continues after a skip.
		DOTween.KillAll();
		
		// Pausing runs on every call, while the block below runs only the first time.
		app.view.introPaperView.video.Pause();
		app.view.introPaperView.voAudio.Pause();
		app.view.introPaperView.fxAudio.Pause();
		app.view.introPaperView.musicAudio.Pause();
		
		if (!videoEnd)
		{
			videoEnd = true;
			app.controller.loadingController.gameObject.SetActive(true);
			// Progression is reloaded here rather than reusing the value read in Start. An
			// unfinished tutorial goes to bumbo_proto3, otherwise to titlescreen2.
			var progression = ProgressionController.LoadProgression();
			if(!progression.completedTutorial)
				app.controller.loadingController.loadScene("bumbo_proto3");
			else
				app.controller.loadingController.loadScene("titlescreen2");
		}
	}

    // Update is called once per frame
    void Update()
    {
	    // A left click skips the intro at any shot. Because of the videoEnd guard, repeated clicks
	    // only pause again.
	    if (Input.GetMouseButtonDown(0))
	    {
		    EndVideo();
	    }
	    
	    // Polled every frame: each case waits until the video frame reaches its threshold, then
	    // advances currentShot so its sequence starts exactly once. Using >= rather than ==
	    // matters because several video frames can pass between two Updates.
	    if (playIntro)
	    {
		    switch ((IntroShot) currentShot)
		    {
			    // Reached only for Start (0). It fires on the first Update without waiting for a
			    // frame. The 8-second dolly it starts has no id, so the Kill("BumboIntro") calls
			    // in later shots do not stop it.
			    default:
				    videoDuration = (long)app.view.introPaperView.GetComponent<VideoPlayer>().frameCount - 10;
				    currentShot++;
				    app.view.introCameraView.transform.DOLocalMove(new Vector3(0.12f, 2.13f, 1.43f), 8).SetEase(Ease.OutQuad);
				    break;
				    
			    case IntroShot.BumboHaveTrash:
				    if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.BumboHaveTrash])
				    {
					    currentShot++;
					    // No Kill here, because only the untagged dolly is running. This sequence
					    // only rotates, so the two run together on the same camera.
					    var s = DOTween.Sequence();
					    s.Append(app.view.introCameraView.transform.DOLocalRotate(new Vector3(-10.207f, -8.739f, 1.389f), 0.75f).SetEase(Ease.InOutQuad))
					     .AppendInterval(0.5f)
						.Append(app.view.introCameraView.transform.DOLocalRotate(new Vector3(-10.207f, 12.941f, 1.389f), 0.65f).SetEase(Ease.InOutQuad))
					     .SetId("BumboIntro");
				    }
				    break;
			    
			    case IntroShot.BumboHappy:
				    if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.BumboHappy])
				    {
					    currentShot++;
					    // Killing the previous shot's sequence first keeps two tweens from writing
					    // the same camera transform. Each later case repeats this pattern.
					    DOTween.Kill("BumboIntro");
					    var s = DOTween.Sequence();
					    s.Append(app.view.introCameraView.transform
							     .DOLocalMove(new Vector3(0.07f, 1.9f, 0.87f), 0.75f).SetEase(Ease.InOutQuad))
					     .Join(app.view.introCameraView.transform
						     .DOLocalRotate(new Vector3(-10.207f, -0.688f, 1.389f), 0.75f).SetEase(Ease.InOutQuad))
						 .SetId("BumboIntro");
				    }
				    break;
			    
			    case IntroShot.Until:
				    if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.Until])
				    {
					    currentShot++;
					    DOTween.Kill("BumboIntro");
					    var s = DOTween.Sequence();
					    s.Append(app.view.introCameraView.transform
							     .DOLocalMove(new Vector3(0.07f, 1.9f, 1.45f), 0.75f).SetEase(Ease.InOutQuad))
					     .Join(app.view.introCameraView.transform
						     .DOLocalRotate(new Vector3(-14.037f, 2.108f, 1.246f), 0.75f).SetEase(Ease.InOutQuad))
						 .SetId("BumboIntro");
				    }
				    break;
			    
			    case IntroShot.VoiceFromAbove:
				    if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.VoiceFromAbove])
				    {
					    currentShot++;
					    DOTween.Kill("BumboIntro");
					    var s = DOTween.Sequence();
					    s.Append(app.view.introCameraView.transform
							     .DOLocalMove(new Vector3(0.08f, 1.51f, 1.55f), 0.45f).SetEase(Ease.InOutQuad))
					     .Join(app.view.introCameraView.transform
						     .DOLocalRotate(new Vector3(-24.826f, -4.136f, 15.452f), 0.45f).SetEase(Ease.InOutQuad))
						 .SetId("BumboIntro");
				    }
				    break;
			    
			    case IntroShot.NotYourCoin:
				    if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.NotYourCoin])
				    {
					    currentShot++;
					    DOTween.Kill("BumboIntro");
					    var s = DOTween.Sequence();
					    s.Append(app.view.introCameraView.transform
							     .DOLocalMove(new Vector3(-0.26f, 1.29f, 1.9f), 0.45f).SetEase(Ease.InOutQuad))
					     .Join(app.view.introCameraView.transform
						     .DOLocalRotate(new Vector3(-23.997f, 7.75f, -12.822f), 0.45f).SetEase(Ease.InOutQuad))
						 .SetId("BumboIntro");
				    }
				    break;
			    
			    case IntroShot.CoinStolen:
				    if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.CoinStolen])
				    {
					    currentShot++;
					    DOTween.Kill("BumboIntro");
					    var s = DOTween.Sequence();
					    s.Append(app.view.introCameraView.transform
							     .DOLocalMove(new Vector3(-0.14f, 1.9f, 1.66f), 0.45f).SetEase(Ease.InOutQuad))
					     .Join(app.view.introCameraView.transform
						     .DOLocalRotate(new Vector3(-10.728f, 4.71f, -11.908f), 0.45f).SetEase(Ease.InOutQuad))
						 .SetId("BumboIntro");
				    }
				    break;

				case IntroShot.ThiefSlipsAway:
					if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.ThiefSlipsAway])
					{
						currentShot++;
						DOTween.Kill("BumboIntro");
						var s = DOTween.Sequence();
						s.Append(app.view.introCameraView.transform
								 .DOLocalMove(new Vector3(0.84f, 1.75f, 1.95f), 0.3f).SetEase(Ease.InOutQuad))
						 .Join(app.view.introCameraView.transform
							 .DOLocalRotate(new Vector3(-22.338f, -10.211f, 16.009f), 0.3f).SetEase(Ease.InOutQuad))
						 .SetId("BumboIntro");
					}
					break;
					
				case IntroShot.BumboJumpsIn:
					if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.BumboJumpsIn])
					{
						currentShot++;
						DOTween.Kill("BumboIntro");
						var s = DOTween.Sequence();
						// Rotation only: swings past and then back to the exact pose
						// ThiefSlipsAway ended on, leaving the position unchanged.
						s.Append(app.view.introCameraView.transform
								.DOLocalRotate(new Vector3(-34.4f, -18.929f, 23.35f), 0.4f).SetEase(Ease.InOutQuad))
						.Append(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-22.338f, -10.211f, 16.009f), 0.4f).SetEase(Ease.InOutQuad))
						.SetId("BumboIntro");
					}
					break;
					
				case IntroShot.BumboFalls:
					if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.BumboFalls])
					{
						currentShot++;
						DOTween.Kill("BumboIntro");
						var s = DOTween.Sequence();
						// The steps are a 0.75 s reframe, a 0.2 s hold, a slow 7.125 s drift, then
						// a short settle whose 0.55 s rotation finishes before its 0.65 s move.
						s.Append(app.view.introCameraView.transform
								.DOLocalMove(new Vector3(0, 1.6f, 2.2f), 0.75f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-23.981f, -2.784f, -4.216f), 0.75f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.2f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(-0.12f, 1.95f, 1.47f), 7.125f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-11.814f, -2.599f, -4.816f), 7.125f).SetEase(Ease.InOutQuad))
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.06f, 2.11f, 1.98f), 0.65f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-11.814f, -2.599f, -4.138f), 0.55f).SetEase(Ease.InOutQuad))
						.SetId("BumboIntro");
					}
					break;

				case IntroShot.BumboPunch:
					if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.BumboPunch])
					{
						currentShot++;
						DOTween.Kill("BumboIntro");
						var s = DOTween.Sequence();
						// Alternates the camera between two framings with short holds, each Append
						// and Join pair moving position and rotation together. It ends with a
						// position-only move to (0.1, 1.91, 1.03), which the reveal then pushes
						// further in along z.
						s.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.29f, 2.01f, 1.76f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-12.432f, -15.621f, -1.392f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.35f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.29f, 2.01f, 1.76f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-12.432f, -18.6f, -6.61f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.35f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.29f, 2.01f, 1.76f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-21.334f, -0.873f, -2.152f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.35f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.06f, 2.11f, 1.98f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-11.814f, -2.599f, -4.138f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.25f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.29f, 2.01f, 1.76f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-21.334f, -0.873f, -2.152f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.3f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.06f, 2.11f, 1.98f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-11.814f, -2.599f, -4.138f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.2f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.12f, 2.11f, 2.08f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-21.334f, -0.873f, -2.152f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.35f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.06f, 2.11f, 1.98f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-11.814f, -2.599f, -4.138f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.2f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.29f, 2.01f, 1.76f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-21.334f, -0.873f, -2.152f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.2f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.06f, 2.11f, 1.98f), 0.25f).SetEase(Ease.InOutQuad))
						.Join(app.view.introCameraView.transform
							.DOLocalRotate(new Vector3(-11.814f, -2.599f, -4.138f), 0.25f).SetEase(Ease.InOutQuad))
						.AppendInterval(0.55f)
						.Append(app.view.introCameraView.transform
							.DOLocalMove(new Vector3(0.1f, 1.91f, 1.03f), 0.25f).SetEase(Ease.InOutQuad))
						.SetId("BumboIntro");
					}
					break;

			    case IntroShot.BumboRevealed:
				    if (app.view.introPaperView.GetComponent<VideoPlayer>().frame >= introShots[IntroShot.BumboRevealed])
				    {
					    currentShot++;
					    DOTween.Kill("BumboIntro");
					    var s = DOTween.Sequence();
					    // The first step's duration subtracts the time already elapsed since the
					    // threshold, at 24 frames per second, so the stretch still lands 0.25 s
					    // after frame 1236. Example: detected at frame 1238, 2 / 24 is about 0.083
					    // s, leaving about 0.167 s. At 6 frames late the duration reaches 0.
					    s.Append(app.view.introBumboView.transform
							    .DOLocalMoveY(1.9f, 0.25f - (app.view.introPaperView.GetComponent<VideoPlayer>().frame - introShots[IntroShot.BumboRevealed]) / 24.0f).SetEase(Ease.InOutQuad))
						    .Join(app.view.introBumboView.transform
							    .DOScale(new Vector3(0.74f, 1.35f, 1f), 0.25f - (app.view.introPaperView.GetComponent<VideoPlayer>().frame - introShots[IntroShot.BumboRevealed]) / 24.0f).SetEase(Ease.OutQuad))
						    .Append(app.view.introBumboView.transform
							    .DOLocalMoveY(1.71f, 0.175f).SetEase(Ease.InOutQuad))
						    .Join(app.view.introBumboView.transform
							    .DOScale(new Vector3(1.35f, 0.74f, 1f), 0.175f)
							    .SetEase(Ease.InOutQuad))
						    .Join(app.view.introCameraView.transform
							    .DOLocalMove(new Vector3(0.1f, 1.91f, 0.76f), 0.175f).SetEase(Ease.InOutQuad))
						    .Append(app.view.introBumboView.transform.DOScale(new Vector3(1f,1f, 1f), 0.0625f).SetEase(Ease.InOutQuad))
						    .AppendCallback(() =>
						    {
							    // Freezes the video on its current frame while the audio keeps
							    // playing. EndVideo pauses the audio 1.5 s later.
							    app.view.introPaperView.GetComponent<VideoPlayer>().Pause();
						    })
						    .AppendInterval(1.5f)
						    .AppendCallback(() =>
						    {
							    // Ends the intro without a click, through the same path a skip
							    // takes.
							    EndVideo();
						    })
						    .SetId("BumboIntro");
				    }
				    break;

			    // Terminal state: currentShot stays here, so NoMoreEvents is never reached and
			    // later frames do nothing in the switch.
			    case IntroShot.FinishedVideo:
				    break;
		    }
	    }
    }
}
