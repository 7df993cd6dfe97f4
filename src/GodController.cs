/*
 * Runs a string-keyed turn state machine for a puzzle-combat room and handles the camera, GUI,
 * dialog, poop and reward side effects around it. The current state lives in status. changeStatus
 * writes it, and nextState chooses the next state from the current one by checking action points,
 * remaining enemies and bonus queries. The camera methods turn cameras on and off to move between
 * puzzle, miss and reward views. enterRoom, resetRoom and resetPoopsAndDeleteTraps reset per-room
 * counters, reward bags, gibs, poops and trap objects. The dialog handlers write status directly,
 * moving the flow into trinket or spell replacement, or from "reward delay" to "room cleared".
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Linq;
using PathologicalGames;

/// <summary>
/// Reaches other controllers, views and models through the inherited app member rather than holding
/// references to them.
/// </summary>
public class GodController : BumboElement {
    /// <summary>
    /// Name of the current state. nextState switches on this exact text, so a value that matches no
    /// case makes nextState do nothing.
    /// </summary>
    public string status;
    [HideInInspector]
	public int currentEnemy;
	[HideInInspector]
	public GameObject currentSpell;
	public GameObject Spotlight;
	public GameObject GUI;
	public GameObject Mana;
	public GameObject Health;
    public GameObject GameOver;
    public GameObject Combos;
    public GameObject ActionPoints;
    public Camera mainCamera;
    public Camera bumboCamera;
    public Camera enemyCamera;
    public Camera missAndRewardCamera;
    public GameObject cutsceneBumbo;
    public GameObject missSign;
    public GameObject missAtk;
    /// <summary>
    /// Target position and rotation for the one-second tween in resetMainCameraToInitialPosition.
    /// </summary>
    private Vector3 mainCameraInitialPosition;
    private Vector3 mainCameraInitialRotation;
    public GameObject[] targetingLight;
    public GameObject manaAttractor;
    /// <summary>
    /// Faded to silence by tieUpLooseEnds through updateMusicLayerVolume.
    /// </summary>
    private AudioSource musicLayer;
	[HideInInspector]
	public GameObject SpellContainerGameObject;
	private int wildTiles;
	public StatBehavior stats;
	public GameObject gainHeart;
	public GameObject gainAction;
	[HideInInspector]
	public bool freeSpell;
	[HideInInspector]
	public bool doublePickups;
	[HideInInspector]
	public bool[,] availableGroundGrid;
	[HideInInspector]
	public bool[,] availableAirGrid;
	[HideInInspector]
	public GameObject rewards;
	[HideInInspector]
	public GameObject whichDialog;
	[HideInInspector]
	public GameObject queuedTrinket;
	[HideInInspector]
	public string queuedSpell;
	public Dialog[] availableDialogs;
	[HideInInspector]
	public List<GameObject> itemsInRoom;
	public GameObject roomDropdown;
	private int combos;
	private int refills;
	private float curseChance;
	[HideInInspector]
	public bool keyAvailable;
	[HideInInspector]
	public int keyPiecesFound;
	public GameObject puzzlePlate;
	/// <summary>
	/// Cleared on every changeStatus call, but not when answerDialog assigns status directly.
	/// </summary>
	private bool statusDelay;
    public GameObject canvasGUI;
    private Vector3 canvasInitPos;
    public GameObject pickATile;
    [HideInInspector]
    public bool actionPointBypass;
    public GameObject attackTarget;
    [HideInInspector]
    public string attackType;
    [HideInInspector]
    public int attackDamage;
    public GameObject attackAnimations;
    public GameObject navigation;
    public GameObject fart;
    public GameObject southWall;

    /// <summary>
    /// The slide and hop arrays below are sized with the literals 10 and 5, not from these fields,
    /// so changing these fields does not resize them.
    /// </summary>
    public int gridwidth = 10;
    public int gridheight = 5;
    public Vector3[,,] slideUp = new Vector3[10, 5, 3];
    public Vector3[,,] hopUp = new Vector3[10, 5, 3];
    public Vector3[,,] slideRight = new Vector3[10, 5, 3];
    public Vector3[,,] hopRight = new Vector3[10, 5, 3];
    public Vector3[,,] slideDown = new Vector3[10, 5, 3];
    public Vector3[,,] hopDown = new Vector3[10, 5, 3];
    public Vector3[,,] slideLeft = new Vector3[10, 5, 3];
    public Vector3[,,] hopLeft = new Vector3[10, 5, 3];
    [HideInInspector]
    public int[] wheelOfBlocks = new int[6];

    [HideInInspector]
    public List<List<GameObject>> grid = new List<List<GameObject>>();
    [HideInInspector]
    public List<GameObject> selectedblocks = new List<GameObject>();

    public List<GameObject> poops = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> counterAttackBuffer = new List<GameObject>();

    public GameObject[] rewardBags;

    [HideInInspector]
    public SaveData roomData = new SaveData();

    public float floorDamage = 2;

    private int[] matches = new int[6];

    [HideInInspector]
    public int keysCirculating = 3;

    /// <summary>
    /// Two-slot bonus counters that tieUpLooseEnds sets back to zero.
    /// </summary>
    [HideInInspector]
    private int[] toothBonus = new int[2];
    [HideInInspector]
    private int[] boogerBonus = new int[2];
    [HideInInspector]
    private int[] boneBonus = new int[2];
    [HideInInspector]
    private List<int> poopBonus = new List<int>();

    private bool initialize = true;
	void Start () {
        
	}

    void FixedUpdate()
    {

    }

    private void dollyBack()
    {
		// Camera angling is handed off to the main camera controller; nothing here changes.
		app.controller.mainCameraController.ColumnSelectAngle ();
    }

	public void lowAngle() {
		// The move and the tilt start together and both last 0.33 seconds, so the camera lowers
		// and pitches down 15 degrees in one motion.
		mainCamera.transform.DOMove (new Vector3 (0, .25f, -5), .33f);
		mainCamera.transform.DORotate (new Vector3 (-15, 0, 0), .33f);
	}

	public void enterRoom () 
	{
        // Per-room state starts fresh: all six wheel counters at 1, no key pieces and no curse
        // chance.
        wheelOfBlocks = new int[] { 1, 1, 1, 1, 1, 1 };
        keyPiecesFound = 0;
        curseChance = 0;

        // Puts the sidebar back at its stored starting position in case an earlier room moved it.
        canvasGUI.transform.Find("Sidebar").transform.position = canvasInitPos;
        int[] heights = new int[gridwidth];
        for(int i = 0; i < gridwidth; i++)
        {
            heights[i] = gridheight;
        }
	}

    void clearGibs()
    {
        // Gibs go back to the "Pool" pool instead of being destroyed, so the pool can reuse them
        // later.
        GameObject[] gibs = GameObject.FindGameObjectsWithTag("Gibs");
        foreach(GameObject gib in gibs)
        {
            PoolManager.Pools["Pool"].Despawn(gib.transform);
        }
    }

    void returnGUIAndPuzzle()
    {
        
    }

    public void switchToMainCamera()
    {
        // Only the main camera stays on. The puzzle position is applied and the attack animations
        // receive "Reset", so the next attack starts from a clean state.
        enemyCamera.enabled = false;
        mainCamera.enabled = true;
		app.controller.mainCameraController.PuzzlePosition ();
        bumboCamera.enabled = false;
        missAndRewardCamera.enabled = false;
        attackAnimations.SendMessage("Reset");
    }

    void switchToMissCamera()
    {
        enemyCamera.enabled = false;
        mainCamera.enabled = false;
        bumboCamera.enabled = false;
        missAndRewardCamera.enabled = true;

        // The whole canvas is hidden so that only the miss sign and the miss attack animation,
        // both triggered with "Miss", show through the miss camera.
        canvasGUI.SetActive(false);
        missSign.SetActive(true);
        missSign.GetComponent<Animator>().SetTrigger("Miss");
        missAtk.GetComponent<Animator>().SetTrigger("Miss");
    }

    public void switchToRewardCamera()
    {
        // Gibs left over from the fight are cleared before the reward view opens.
        clearGibs();
        enemyCamera.enabled = false;
        mainCamera.enabled = false;
        bumboCamera.enabled = false;
        missAndRewardCamera.enabled = true;
        Transform cameraTransform = missAndRewardCamera.transform;
        canvasGUI.SetActive(false);
        missSign.SetActive(false);
        // The camera's current angles are saved before its pitch is set to 0.5 degrees. The
        // sequence below then rotates it back to the saved angles over 0.5 seconds with an OutQuad
        // ease, giving a short tilt-in.
        Vector3 rotation = cameraTransform.rotation.eulerAngles;
        cameraTransform.rotation = Quaternion.Euler(new Vector3(.5f, rotation.y, rotation.z));

        Sequence sequence = DOTween.Sequence();

        // The callback sits at time 0, so "Throw" fires on the reward items as the tilt begins.
        sequence.InsertCallback(0, delegate ()
        {
            GameObject.Find("Reward Items").GetComponent<Animator>().SetTrigger("Throw");
        })
            .Append(cameraTransform.DOLocalRotate(rotation, 0.5f)
                .SetEase(Ease.OutQuad));
    }

    void resetMainCameraToInitialPosition()
    {
        // Only a change in position triggers the tween. A camera that was rotated but not moved
        // keeps its rotation.
        if (mainCamera.transform.position != mainCameraInitialPosition)
        {
            mainCamera.transform.DOMove(mainCameraInitialPosition, 1.0f);
            mainCamera.transform.DORotate(mainCameraInitialRotation, 1.0f);
        }
    }

    void tieUpLooseEnds()
    {
        toothBonus[0] = 0;
        toothBonus[1] = 0;
        boogerBonus[0] = 0;
        boogerBonus[1] = 0;
        boneBonus[0] = 0;
        boneBonus[1] = 0;
        // Tweens the music volume from 1 to 0 over one second, calling updateMusicLayerVolume with
        // each step's value.
        DOTween.To(updateMusicLayerVolume, 1, 0f, 1);
        counterAttackBuffer.Clear();
    }

    public void resetCamera()
    {
        mainCamera.enabled = true;
        // The reward camera is looked up by object name here, not taken from missAndRewardCamera.
        GameObject.Find("Reward Camera").GetComponent<Camera>().enabled = false;
        canvasGUI.SetActive(true);
    }

	/// <summary>
	/// Moves the flow forward one step per call. For example, from "stat bonus" with no poop bonus
	/// and no action points, successive calls go to "start enemy turn", then "reset idle", then
	/// "idle". _crash_override matters only in "earn rewards".
	/// </summary>
	public void nextState(bool _crash_override = false) {
        switch (status) {
		    case "enter room":
			changeStatus ("idle");
			break;
		    case "reset idle":
			changeStatus ("idle");
            break;
		    case "idle":
                    // While action points remain, the state stays at "idle". Only when they run
                    // out does the enemy turn start.
                    if (app.view.actionPoints.hasActionPoints()) {
                        changeStatus("idle");
                    } else {
                        changeStatus("start enemy turn");
                    }
            break;
            case "stat bonus":
                    // A poop bonus is handled before attack bonuses or a return to idle.
                    if(thereIsAPoopBonus())
					{
						changeStatus("poop bonus");
					} else if (attackBonusesLeft()) {
						changeStatus("attack bonus");
					} else if (app.view.actionPoints.hasActionPoints()) {
						changeStatus("idle");
					} else {
						changeStatus("start enemy turn");
					}
			break;
            case "poop bonus":
                if (attackBonusesLeft())
                {
                    changeStatus("attack bonus");
                }
                else if (app.view.actionPoints.hasActionPoints())
                {
                    // The camera is sent back to its starting position before play continues,
                    // whether that is idle or the enemy turn.
                    resetMainCameraToInitialPosition();
                    changeStatus("idle");
                }
                else
                {
                    resetMainCameraToInitialPosition();
                    changeStatus("start enemy turn");
                }
                break;
            case "attack bonus":
                        resetMainCameraToInitialPosition();
                        changeStatus ("show attack");
			break;
            case "show attack":
                changeStatus("hurt enemies");
                break;
            case "hurt enemies":
                // The target is cleared after damage is dealt, before the next state is chosen.
                attackTarget = null;
                // When no enemies remain, the flow goes to rewards and skips the action point
                // check.
                if (app.controller.AnyEnemiesLeft() == false)
                {
                    resetMainCameraToInitialPosition();
                    changeStatus("earn rewards");
                }
                else
                {
                    if (attackBonusesLeft())
                    {
                        changeStatus("attack bonus");
                    }
                    else
                    {
                        resetMainCameraToInitialPosition();
                        // If the fight continues, control returns to the puzzle view before idle
                        // or the enemy turn.
                        switchToMainCamera();
                        if (app.view.actionPoints.hasActionPoints())
                        {
                            changeStatus("idle");
                        }
                        else
                        {
                            changeStatus("start enemy turn");
                        }
                    }
                }
                break;
		    case "cast spell" :
			changeStatus ("show attack");
			        break;
            case "start enemy turn":
                // The enemy turn hands back through "reset idle", which nextState then turns into
                // "idle".
                changeStatus("reset idle");
                break;
            case "next appointment":
                // This state keeps choosing itself until no enemies are left, and then moves to
                // "earn rewards".
                if (app.controller.AnyEnemiesLeft() == false)
                {
                    changeStatus("earn rewards");
                }
                else
                {
                    changeStatus("next appointment");
                }
                break;
            case "earn rewards":
                // Without the override flag the state stays at "earn rewards", so only a caller
                // passing true moves it on to "room cleared".
                if (_crash_override)
                {
                    changeStatus("room cleared");
                }

                break;
            default: break;
        }
	}

	public void addTime(float _time) {
	} 

    bool thereIsAStatBonus()
    {    
        // True when either the heart gain or the action gain is nonzero.
        return ((gainHeart.GetComponent<GainsController>().gain != 0 || gainAction.GetComponent<GainsController>().gain != 0)? true : false);
    }

    private bool thereIsAPoopBonus()
    {
        // Asks the TileBonuses component on this same GameObject.
        return GetComponent<TileBonuses>().mustPoop();
    }

	public void changeStatus(string _status) {
		// Any text is accepted. There is no check that the name is one nextState handles.
		status = _status;
        statusDelay = false;
	}

    private bool attackBonusesLeft()
    {
        return false;
    }

	private void updateManaCount() {
	}

	public void resetRoom() {
		// GameObject.Find only finds active objects, so the spotlight is turned off only if it is
		// currently on.
		if(GameObject.Find ("Reward Spotlight") != null){
		GameObject.Find ("Reward Spotlight").SetActive (false);
	}
        clearGibs();
		resetRewards ();
        // The plate gets "Despawn" only while it is active, so an inactive plate is not despawned
        // a second time.
        if (puzzlePlate.activeSelf)
        {
            puzzlePlate.SendMessage("Despawn");
        }
	}

	public void setActiveSpell(GameObject game_object) {
		currentSpell = game_object;
	}

    public void unsetActiveSpell() {
		currentSpell = null;
	}
	
	public void addSpell (int spell_target = -1) {
	}

    public bool hasActiveSpell() {
		// Unity's overloaded == also counts a destroyed spell object as null, so a destroyed spell
		// reads as no active spell.
		return (currentSpell == null ? false : true);
	}

    void createEnemies () {
	}

    void updateMusicLayerVolume(float new_volume) {
        musicLayer.volume = new_volume;
    }

    public void addPoopDefense (int _index, short _health) {
        // A poop that is not shielding drops in with the given health. One that is already
        // shielding adds the health to its shield. Either way, "resetAttack" is sent to this
        // GameObject afterwards.
        if (!poops[_index].GetComponent<ShitController>().shielding)
        {
            poops[_index].GetComponent<ShitController>().dropDown(_health);
        }
        else
        {
            poops[_index].GetComponent<ShitController>().addHealth(_health);
        }
		SendMessage ("resetAttack");
    }

    public void addFart()
    {
        // Besides the message and the particle burst, the main camera shakes for 0.25 seconds with
        // strength 0.1 on x and y, vibrato 100 and randomness 90, without snapping and with
        // fade-out.
        SendMessage("Fart");
        fart.SetActive(true);
        fart.GetComponent<ParticlePlayground.PlaygroundParticlesC>().Emit(true);
        GameObject.Find("Main Camera").gameObject.transform.DOShakePosition
            (0.25f,
            new Vector3(0.1f, 0.1f, 0f),
            100,
            90,
            false,
            true);
    }

    /// <summary>
    /// Returns 1 or 0 based on the combo count. 5 combos gives a 10 percent chance, 6 gives 20
    /// percent, and 7 or more gives 30 percent. Below 5 the chance stays 0, and since no roll is
    /// below 0, the result is always 0.
    /// </summary>
    int randomPoopEffect(int combos)
    {
        float chance = 0;
        if(combos == 5)
        {
            chance = .1f;
        }
        else if(combos == 6)
        {
            chance = .2f;
        }
        else if(combos >= 7)
        {
            chance = .3f;
        }

        return((UnityEngine.Random.Range(0f, 1f) < chance) ? 1 : 0);
    }

    public void answerDialog(string _answer) {
        // Yes hides the dialog and moves to the matching change state. Any other answer turns the
        // dialog off, and during "reward delay" it ends the room. status is assigned directly
        // here, so statusDelay is not cleared.
        if (whichDialog.GetComponent<DialogBoxController>().dialogName == "Replace Trinket") {
            if (_answer == "Yes") {
                status = "change trinket";
                whichDialog.GetComponent<DialogBoxController>().hideDialog();
            } else {
                whichDialog.GetComponent<DialogBoxController>().turnOff();
                if (status == "reward delay") {
                    status = "room cleared";
                }
            }
        }
        else if (whichDialog.GetComponent<DialogBoxController>().dialogName == "Replace Spell") {
            if (_answer == "Yes") {
                status = "change spell";
                whichDialog.GetComponent<DialogBoxController>().hideDialog();
            } else {
                whichDialog.GetComponent<DialogBoxController>().turnOff();
                if (status == "reward delay") {
                    status = "room cleared";
                }
            }
        }
    }

    public void closeDialog() {
        // Only the trinket replacement dialog is closed here. Any other dialog stays as it is.
        if (whichDialog.GetComponent<DialogBoxController>().dialogName == "Replace Trinket") {
            whichDialog.GetComponent<DialogBoxController>().turnOff();
        }
    }

    public GameObject getDialog(string _name) {
        // Returns the first dialog whose name matches exactly, or null if none does.
        foreach (Dialog dialog in availableDialogs) {
            if (dialog.name == _name) {
                return dialog.dialogObject;
            }
        }
        return null;
    }

    public bool canAcquireTrinket() {
        return false;
    }

	public void acquireSpell(string _spell) {
        // In treasure rooms, every object tagged "Spell Pickup" is removed once a spell is taken.
        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure)
        {
			GameObject[] spellPickups = GameObject.FindGameObjectsWithTag ("Spell Pickup");

			foreach (GameObject obj in spellPickups)
				Destroy (obj);
		}
	}

    public void loadRoomLayouts () {
		// Level building is handed off entirely to the map controller.
		app.controller.mapController.BuildLevel ();
	}

    public void resetPoopsAndDeleteTraps()
    {
        MapController map = GameObject.Find("Map").GetComponent<MapController>();
        int x = 0;
        // One poop per room column, spaced 1.25 units apart and centered on x = 0. For a width of
        // 4, the x positions are (0-2)*1.25+0.625 = -1.875, then -0.625, 0.625 and 1.875. poops
        // must hold at least width entries.
        for(x = 0; x < (app.model.mapModel.currentRoom.width); x++)
        {
            poops[x].SetActive(true);
            poops[x].transform.position = new Vector3(((float)x - ((float)app.model.mapModel.currentRoom.width / 2f)) * 1.25f + .625f, poops[x].transform.position.y, poops[x].transform.position.z);
        }
        // x carries on from the last column, so every poop beyond the room width is hidden.
        for(; x < poops.Count; x++)
        {
            poops[x].SetActive(false);
        }

        List<GameObject> traps = new List<GameObject>();
        // Every trap-room object found now is destroyed. Destroy takes effect at the end of the
        // frame, not immediately.
        traps.AddRange(GameObject.FindGameObjectsWithTag("Trap Rooms"));
        while (traps.Count > 0)
        {
            Destroy(traps[0]);
            traps.RemoveAt(0);
        }
    }

    void resetRewards()
    {
        // All reward bags are hidden, whether or not they were shown.
        foreach (GameObject bag in rewardBags)
            bag.SetActive(false);
    }

    public bool PoopShielding(int _x)
    {
        // A shielding poop takes the hit through "shieldDamage" and returns true. Otherwise
        // nothing is sent and the result is false.
        if(poops[_x].GetComponent<ShitController>().shielding)
        {
            poops[_x].SendMessage("shieldDamage");
            return true;
        }
        return false;
    }
}
