/*
 * Confirms the character choice when this object is clicked. If the character in slot 1 of
 * selectCharacterView.bumboObjects is unlocked, its type is saved to PlayerPrefs under
 * "BUMBO_TYPE", and a DOTween sequence lifts the header away, celebrates and moves the chosen
 * character, and knocks its signs loose with physics. The sequence then starts the level-one intro
 * music and intro animation. Start initializes soundsView, which the click handler uses for the
 * celebration sound.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ChooseBumbo : BumboElement {
    public SelectCharacterView selectCharacterView;
    public BumboCharacter[] bumbos;
    public int currentBumbo;
    public GameObject chooseYourBumbo;
    public GameObject[] navigationArrows;
    public GameObject[] walls;
    public IntrosView introsView;
    public Camera mainCamera;
    public LevelMusicView levelMusicView;
    public CharDescView charDescView;
    public WinSignView winSignView;
    public SoundsView soundsView;
    /// <summary>
    /// Set true in Awake and cleared by the first accepted click, so the selection sequence runs at
    /// most once for this component.
    /// </summary>
    bool awaitingClick;

    // Use this for initialization
    void Awake () {
        awaitingClick = true;
    }
	
    void Start () {
        soundsView.Init();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnMouseDown() {
        // Only slot 1 is checked. A click on a locked character is ignored and leaves
        // awaitingClick true, so a later click can still succeed.
        if(awaitingClick && selectCharacterView.bumboObjects[1].GetComponent<BumboSelectView>().isUnlocked) {
            soundsView.BumboCelebrate(selectCharacterView.bumboObjects[1].GetComponent<BumboSelectView>().bumboType);
            charDescView.HideSign();
            winSignView.HideSigns();
            awaitingClick = false;
            introsView.TurnOnFloor(1);

            var current_bumbo = selectCharacterView.bumboObjects[1].GetComponent<BumboSelectView>();
            introsView.bumbo = current_bumbo.bumboSelect.GetComponent<SelectBumboAnimation>();

            // The enum is stored as an int, and Save writes it out immediately.
            PlayerPrefs.SetInt("BUMBO_TYPE", (int) current_bumbo.bumboType);
            PlayerPrefs.Save();

            var seq = DOTween.Sequence();
            // The header rises to 1.2 over 0.25s, then Append moves it to 2.5 from 0.25s to 0.75s.
            seq.Insert(0.0f, chooseYourBumbo.transform.DOLocalMoveY(1.2f, 0.25f).SetEase(Ease.OutQuad));
            seq.Append(chooseYourBumbo.transform.DOLocalMoveY(2.5f, 0.5f).SetEase(Ease.InQuad));
            seq.InsertCallback(0.25f, () => {
                current_bumbo.bumboSelect.GetComponent<Animator>().SetTrigger("Celebrate");
            });
            seq.Insert(0.25f, current_bumbo.bumboSelect.transform.parent.transform.DOLocalMove(new Vector3(0f, -0.2f, 1f), 0.66f).SetEase(Ease.InOutQuad));
            seq.InsertCallback(0.25f, () => {
                throwSigns(current_bumbo);
            });
            seq.Insert(0.25f, current_bumbo.spells.transform.DOLocalMoveY(-1.0f, 0.45f).SetEase(Ease.InQuad));
            seq.Insert(0.25f, current_bumbo.spells.transform.DOLocalRotate(new Vector3(75f, 0.0f, 0.0f), 0.45f).SetEase(Ease.InQuad));
            seq.InsertCallback(0.7f, () => {
                current_bumbo.spells.SetActive(false);
            });
            // The character move that ends at 0.91s is the longest tween so far, so this interval
            // fires the Enter trigger and the music at 1.41s and introsView.Animate at 1.91s.
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() => {
                GameObject.Find("Choose Your Bum-bo").GetComponent<Animator>().SetTrigger("Enter");
            });
            seq.AppendCallback(() => {
                levelMusicView.PlayLevelIntroMusic(1);
            });
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() => {
                introsView.Animate(1);
            });
        }
    }

    /// <summary>
    /// Each sign becomes physics-driven, is detached into world space and is pushed outward from
    /// the character with force 150 and radius 10. The navigation arrows are only made
    /// non-kinematic and get no push.
    /// </summary>
    void throwSigns(BumboSelectView _current_bumbo) {
        foreach(var sign in _current_bumbo.makeNotKinetic) {
            Rigidbody sign_rigidbody = sign.GetComponent<Rigidbody>();
            sign_rigidbody.isKinematic = false;
            sign_rigidbody.transform.parent = null;
            sign_rigidbody.AddExplosionForce(150.0f, _current_bumbo.bumboSelect.transform.position, 10.0f);
        }
        foreach(var arrow in navigationArrows) {
            arrow.GetComponent<Rigidbody>().isKinematic = false;
        }
    }
       
    public void changeBumbo(int _direction) {
    }

    /// <summary>
    /// Deactivates every object in walls.
    /// </summary>
    void removeWalls() {
        foreach (GameObject wall in walls) {
            wall.SetActive(false);
        }
    }

}
