/*
 * Runs the title screen. At start it fades the key and fill lights up over seven seconds, and the
 * first input opens the box and reveals the menu. Menu handlers then switch to character choice,
 * the tutorial, submenus, progress unlocks or cutscenes, and the BUMBO_TUTORIAL PlayerPrefs value
 * records which path was taken.
 */
using UnityEngine;
using DG.Tweening;

public class TitleController : BumboElement {

    public GameObject titleCamera;
    public GameObject chooseCamera;
    public GameObject keyLight;
    public GameObject fillLight;
    private Quaternion chooseCameraRotation;
    public GameObject menuObject;
    public GameObject box;
	/// <summary>
	/// Set on the first input and never cleared, so the box-opening sequence runs only once.
	/// </summary>
	private bool loading = false;
    public Music music;

    public GameObject mainMenu;
    public GameObject progressMenu;
    public GameObject cutsceneMenu;
    public GameObject debugMenu;
    public SelectCharacterView selectCharacterView;

    /// <summary>
    /// Set by UnlockAllCharacters, so StartGame keeps the unlocked view instead of reloading saved
    /// progression.
    /// </summary>
    private bool ignoreProgression = false;

	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {
        // Reset to 0 at start, so the tutorial path stays off unless StartTutorial sets the value
        // to 1.
        PlayerPrefs.SetInt("BUMBO_TUTORIAL", 0);
        selectCharacterView.UpdatePlayable(ProgressionController.LoadProgression());

        // Each light's scene intensity is read first and then zeroed, so each tween fades its
        // light from 0 back to that setting over 7 s.
        float key_intensity = keyLight.GetComponent<Light>().intensity;
        float fill_intensity = fillLight.GetComponent<Light>().intensity;
        keyLight.GetComponent<Light>().intensity = 0f;
        fillLight.GetComponent<Light>().intensity = 0f;
        DOTween.To(() => keyLight.GetComponent<Light>().intensity, x => keyLight.GetComponent<Light>().intensity = x, key_intensity, 7f);
        DOTween.To(() => fillLight.GetComponent<Light>().intensity, x => fillLight.GetComponent<Light>().intensity = x, fill_intensity, 7f);
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.anyKeyDown || Input.GetMouseButtonDown( 0 ) || Input.GetMouseButtonDown( 1 ) || Input.touchCount > 0 ) {
			if(!loading) {
				loading = true;
				GameObject box = GameObject.Find("title_box").gameObject;
				box.GetComponent<Animator>().SetTrigger("OpenBox");
				Sequence sequence = DOTween.Sequence();
				// Timeline: the box drops to y -5.5 between 0.333 s and 0.633 s while the logo
				// rises to 6.5 over the same span; after a 0.5 s pause, near 1.13 s, the menu
				// appears.
				sequence.Append(
					box.transform.DOMoveY(-5.5f,0.3f).SetDelay(0.33333334f).SetEase(Ease.InQuad)  
				).Insert(0.33333334f,
				GameObject.Find("Logo").transform.DOMoveY(6.5f,0.3f).SetEase(Ease.InQuad) 
				).AppendInterval(0.5f).AppendCallback(delegate {
						menuObject.SetActive(true);
				});}
		}
	}

    public void StartGame() {
        PlayerPrefs.SetInt("BUMBO_TUTORIAL", 0);
        turnOnChooseCamera();
        menuObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
        // Unless unlocks were forced, saved progression is reloaded so the character view matches
        // what is stored.
        if (!ignoreProgression) {
            Progression progress = new Progression(new ProgressionData(ProgressionController.LoadProgression()));
            selectCharacterView.UpdatePlayable(progress);
        }
    }

    public void StartTutorial() {
        PlayerPrefs.SetInt("BUMBO_TUTORIAL", 1);
        menuObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);

        // FYI: Start 1st level - tutorial level
        ChooseYourBumbo cybView = FindObjectOfType<ChooseYourBumbo>();
        // Uses the first ChooseYourBumbo found in the scene; FindObjectOfType returns null when
        // none exists.
        cybView.startGame();
    }

    private void turnOnChooseCamera() {

        // Turn on Choose your Bumbo camera
        titleCamera.SetActive(false);
        chooseCamera.SetActive(true);
        
        // Turn on camera rotation sequence
        Sequence cameraRotation = DOTween.Sequence();
        cameraRotation.Append( 
        chooseCamera.transform.DORotate(new Vector3(-9.2f, 0f, 0f), 1f).SetEase(Ease.InQuad)
        );
        
    }

    /// <summary>
    /// The open and close methods swap one panel for another: cutscene with debug, debug with main,
    /// and progress with main.
    /// </summary>
    public void OpenCutsceneMenu() {
        cutsceneMenu.SetActive(true);
        debugMenu.SetActive(false);
    }
    public void CloseCutsceneMenu() {
        cutsceneMenu.SetActive(false);
        debugMenu.SetActive(true);
    }
    public void OpenDebugMenu() {
        debugMenu.SetActive(true);
        mainMenu.SetActive(false);
    }
    public void CloseDebugMenu() {
        debugMenu.SetActive(false);
        mainMenu.SetActive(true);
    }
    public void OpenProgressMenu() {
        progressMenu.SetActive(true);
        mainMenu.SetActive(false);
    }
    public void CloseProgressMenu() {
        progressMenu.SetActive(false);
        mainMenu.SetActive(true);
    }
    
    public void UnlockAllCharacters() {
        ignoreProgression = true;
        Progression progress = new Progression(new ProgressionData(ProgressionController.LoadProgression()));
        
        // Sets unlock flags 0, 1, 2, 4 and 6. This copy is only passed to the view and is never
        // saved.
        progress.unlocks[0] = true;
        progress.unlocks[1] = true;
        progress.unlocks[2] = true;
        progress.unlocks[4] = true;
        progress.unlocks[6] = true;

        selectCharacterView.UpdatePlayable(progress);
        CloseDebugMenu();
    }
    public void DeleteProgress() {
        // Saves one fresh Progression and shows another, so the stored data and the view both
        // start from the type's defaults.
        ProgressionController.SaveProgression(new Progression());
        selectCharacterView.UpdatePlayable(new Progression());
        CloseProgressMenu();
    }
    public void PlayCreditsRoll() {
        PlayCutscene("cutscene_credits_roll");
    }
    public void PlayMiniCreditsRoll() {
        PlayCutscene("cutscene_mini_credits");
    }

    public void PlayEndingBasement() {
        PlayCutscene("cutscene_ending_basement");
    }
    public void PlayEndingMom() {
        PlayCutscene("cutscene_ending_mom");
    }
    public void PlayEndingFinal() {
        PlayCutscene("cutscene_ending_final");
    }
    public void PlayEndingNimble() {
        PlayCutscene("cutscene_ending_nimble_unlock");
    }
    public void PlayEndingStout() {
        PlayCutscene("cutscene_ending_stout_unlock");
    }
    public void PlayEndingWeird() {
        PlayCutscene("cutscene_ending_weird_unlock");
    }

    void PlayCutscene(string _scene) {
        LoadingController load_screen = ((GameObject)Instantiate(Resources.Load("Loading"))).GetComponent<LoadingController>();
        load_screen.gameObject.SetActive(true);

        CharacterSheet characterSheet = FindObjectOfType<CharacterSheet>();
        // FindObjectOfType returns only the first match, so at most one sheet is destroyed here.
        if(characterSheet != null) { Destroy(characterSheet.gameObject); }

        // Kills every running tween without completing it, including the light fades and the
        // camera rotation.
        DOTween.KillAll(false);

        // The scene load is queued in a sequence created after KillAll, so the KillAll call above
        // cannot kill it.
        Sequence transition_sequence = DOTween.Sequence();
        transition_sequence.AppendCallback(delegate() {
            load_screen.loadScene(_scene);
        });
    }

    public void ExitGame() {
        Application.Quit();
    }

}
