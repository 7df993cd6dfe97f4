/*
 * Shows a loading screen while a scene loads in the background. It activates itself, shows one
 * random image and tip, waits 0.2 seconds, loads the scene named by the scene field
 * asynchronously, then destroys itself. DontDestroyOnLoad in Start keeps the object alive across
 * the scene switch so the coroutine can finish.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadingController : BumboElement{

	public string scene;
	bool loading;
	public GameObject[] loadingImages;
	public GameObject[] tips;
	public LoadingController(){}


	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	public void ChooseImage(){
		// Integer Random.Range excludes its upper bound, so index is always a valid slot, and
		// exactly one image stays active.
		int index = UnityEngine.Random.Range (0, loadingImages.Length);
		for (short i = 0; i < loadingImages.Length; i++) {
			loadingImages [i].SetActive (index == i);
		}
	}

	public void ChooseTip(){
		if (tips.Length > 0) {
			int index = UnityEngine.Random.Range (0, tips.Length);
			for (short i = 0; i < tips.Length; i++) {
				tips [i].SetActive (index == i);
			}
		}
	}

	public void loadScene(){
		gameObject.SetActive (true);
		ChooseImage ();
		ChooseTip ();
		StartCoroutine (displayLoadingScreen());
	}

	public void loadScene(string _scene){
		gameObject.SetActive (true);
		ChooseImage ();
		ChooseTip ();
		scene = _scene;
		StartCoroutine (displayLoadingScreen());
	}

	/// <summary>
	/// The app object is destroyed before the load starts, only when asked and when it exists.
	/// </summary>
	public void loadScene(string _scene, bool _delete_app){
		if (_delete_app && app != null) {
			Destroy (app.gameObject);
		}
		loadScene (_scene);
	}

	IEnumerator displayLoadingScreen(){
		yield return new WaitForSeconds (.2f);
		AsyncOperation async = SceneManager.LoadSceneAsync(scene);
		while (!async.isDone) {
			yield return null;
		}
		Destroy (gameObject);
	}
}
