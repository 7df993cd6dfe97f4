/*
 * Runs the main game scene: it sets up a floor, prepares each room, manages the spell slots, mana,
 * action points and coins, resolves damage to the player, places enemies on a 3x3 battlefield,
 * runs trinket hooks and drives the side GUI. All of it works through the shared app.model and
 * app.view state. Init builds the views and the character sheet and ends by creating the map,
 * StartRoom resets the puzzle columns, mana and trinket hooks for each room, and FinishFloor tears
 * the scene down and moves to the next floor. The view slots in app.view.spells are kept
 * index-aligned with characterSheet.spells. Player damage goes through TakeDamage, then
 * BlockDamage, then soul hearts before hit points.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions; 
using DG.Tweening;
using PathologicalGames;
using TMPro;

/// <summary>
/// Holds no game state of its own apart from controller references; every method reads and writes
/// app.model and app.view, which are reached through BumboElement.
/// </summary>
public class BumboController : BumboElement
{
	/// <summary>
	/// Sub-controller references. Within this class only boxController and needleController are
	/// used through these fields; the other controllers are reached through app.controller.
	/// </summary>
	public MapController mapController;
	public BoxController boxController;
	public EventsController eventsController;
	public MainCameraController mainCameraController;
	public AIController aiController;
	public SignController signController;
	public SpellController spellController;
	public LoadingController loadingController;
	public DebugController debugController;
	public MapCreationController mapCreationController;
	public NeedleController needleController;
	public BoneGameController boneGameController;
	public TutorialController tutorialController;
	public TrinketController trinketController;
	public GamblingController gamblingController;
	public ProgressionController progressionController;
	
	public BumboController()
	{
		
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Pressing D sends a one-unit hit through the full TakeDamage path, so blocks, soul
		// hearts, death checks and the "bumbo.hurt" notification all apply. Negative values mean
		// harm throughout this class.
		if (Input.GetKeyDown(KeyCode.D))
		{
			TakeDamage(-1.0f, null);
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The current event is matched by its runtime type name as a string, so renaming
			// IdleEvent or ChanceToCastSpellEvent would stop the menu opening on Escape.
			if (app.model.bumboEvent.GetType().ToString() == "IdleEvent" || app.model.bumboEvent.GetType().ToString() == "ChanceToCastSpellEvent")
			{
				app.view.menuView.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Setup order matters. Progression and needle data come first, then enemy data from the file,
	/// the GUI camera and its views, and the character sheet. The later trinket and spell steps
	/// read characterSheet and the spell views, and the map is created last, after the room box for
	/// the current floor is chosen.
	/// </summary>
	public void Init()
	{
		app.view.soundsView.Init();
		
		Cursor.lockState = CursorLockMode.None;
		
		app.model.progression = ProgressionController.LoadProgression();
		
		#region offline needle uses
		// Needle data is generated only once, while the needleUses dictionary is still empty, so a
		// later Init keeps the same assignment.
		if (app.model.needleUses.Count == 0)
		{
			// Builds the list of every NeedleController.Use value from 0 up to countUses minus 1,
			// as the pool that uses are drawn from.
			var uses = needleController.countUses;
			var arr1 = new List<NeedleController.Use>();
			for (short i=0; i<uses; i++)
			{
				arr1.Add((NeedleController.Use) i);
			}
			// Draws three distinct positions from 0 to 3 in random order. For example, it takes
			// index 2 (value 2), then picks from {0,1,3}, and so on, so one of the four positions
			// is always left out.
			var arr2 = new List<int>(new int[] {0, 1, 2, 3});
			for (short i=0; i<3; i++)
			{
				var index = Random.Range(0, arr2.Count);
				app.model.needlePositionIndex.Add(arr2[index]);
				arr2.RemoveAt(index);
			}
			// Gives Appearance 0, 1 and 2 each a random use. A chosen use is removed from the pool
			// only while more than one remains. With countUses of 2, the second and third
			// appearances therefore share the last use, and with 1 all three share it.
			for (short i=0; i<3; i++)
			{
				var index = Random.Range(0, arr1.Count);
				app.model.needleUses.Add((NeedleController.Appearance) i, arr1[index]);
				if (arr1.Count > 1)
				{
					arr1.RemoveAt(index);
				}
			}
		}
		#endregion
		
		// The lookup is rebuilt from app.view.bosses on each Init. Dictionary.Add throws if two
		// boss views carry the same bossName.
		app.view.bossesDict.Clear();
		for (short i=0; i<app.view.bosses.Length; i++)
		{
			app.view.bossesDict.Add(app.view.bosses[i].bossName, app.view.bosses[i]);
		}
		
		// Applies the health overrides from enemyinfo.txt to the enemy prefabs before any room
		// spawns enemies, because the grid overload of CreateEnemies copies those values onto
		// spawned instances.
		UpdateEnemyInfoFromFile();
		UpdateSpellInfoFromFile();
		
		#region rewardPositions
		// Reward placements are keyed by how many rewards are shown, from 1 to 3. Each list holds
		// that many position, rotation and scale entries with a scale of 100, and the whole table
		// is filled only when it is empty.
		if (app.model.rewardPositions.Count == 0)
		{
			app.model.rewardPositions.Add(1, new List<TransformProperties>() { new TransformProperties(new Vector3(-0.05f, 1.75f,  -4.8f), new Vector3(105.11f, -14.3f, 5.4f), Vector3.one * 100f)});
			app.model.rewardPositions.Add(2, new List<TransformProperties>() { new TransformProperties(new Vector3(-0.384f, 1.26f, -4.72f), new Vector3(104.1f, -28.3f, 0f), Vector3.one * 100f),
																				new TransformProperties(new Vector3(0.19f, 1.87f, -4.8f), new Vector3(107.9f, -1.65f, 0f), Vector3.one * 100f)});
			app.model.rewardPositions.Add(3, new List<TransformProperties>() { new TransformProperties(new Vector3(-0.384f, 1.786f, -4.598f), new Vector3(104.1f, -28.3f, 0f), 	Vector3.one * 100f),
																				new TransformProperties(new Vector3(0.36f, 1.656f, -4.598f), new Vector3(108.72f, -21.84f, 0f), Vector3.one * 100f),
																				new TransformProperties(new Vector3(-0.214f, 1.47f, -4.864f), new Vector3(107.91f, -1.6437f, 0f), 	Vector3.one * 100f)});
		}
		#endregion
		
		// The GUI camera and everything bound from it are set up only when none is linked yet.
		// FinishFloor destroys the camera, so each new floor rebuilds these references.
		if (app.view.GUICamera == null)
		{
			// Reuses a GUISide already in the scene if there is one; otherwise it loads the "Heart
			// & Map Camera" prefab from Resources.
			if (FindObjectOfType<GUISide>() == null)
			{
				app.view.GUICamera = Instantiate(Resources.Load("Heart & Map Camera") as GameObject).GetComponent<CameraView>();
			}
			else
			{
				app.view.GUICamera = FindObjectOfType<GUISide>().GetComponent<CameraView>();
			}

			app.view.hearts = app.view.GUICamera.GetComponent<GUISide>().heartsView;
			app.view.actionPoints = GameObject.FindObjectOfType<ActionPointObject>();
			app.view.combos = GameObject.FindObjectOfType<Combos>();
			app.view.sideGUI = app.view.GUICamera.gameObject.transform.GetChild(0).Find("SideGUI").gameObject;
			app.view.manaView = GameObject.FindObjectOfType<ManaCountObject>();
			app.view.monsterTurn = app.view.GUICamera.GetComponent<GUISide>().monsterTurnView;
			// The monster-turn banner and the prime, ambush and berserk warnings start hidden and
			// are shown later by other code.
			app.view.monsterTurn.SetActive(false);
			app.view.primeWarning = app.view.GUICamera.GetComponent<GUISide>().primeWarningView;
			app.view.primeWarning.SetActive(false);
			app.view.ambushWarning = app.view.GUICamera.GetComponent<GUISide>().ambushWarningView;
			app.view.ambushWarning.SetActive(false);
			app.view.berserkWarning = app.view.GUICamera.GetComponent<GUISide>().berserkWarningView;
			app.view.berserkWarning.SetActive(false);
			app.view.coinCount = app.view.GUICamera.GetComponent<GUISide>().moneyCount;
			app.view.spellReadyView = GameObject.FindObjectOfType<SpellReadyView>();
			app.view.statsView = app.view.GUICamera.GetComponent<GUISide>().statsView;

			app.view.IOSActionPoints = app.view.GUICamera.GetComponent<GUISide>().IOSActionPointCount;
			// The iOS layout moves the hearts, the "Money Count" object and the stats panel. Other
			// platforms hide the separate iOS action point counter by turning off its parent.
			if (app.model.iOS)
			{
				app.view.hearts.transform.localPosition = new Vector3(-0.075f, -0.025f, -0.05f);
				GameObject.Find("Money Count").transform.localPosition = new Vector3(-0.775f, 0.25f, 0.75f);
				app.view.statsView.transform.localPosition = new Vector3(-0.23f, -0.879f, -0.09f);
			}
			else
			{
				app.view.IOSActionPoints.transform.parent.gameObject.SetActive(false);
			}
			
			// Records where the hurt figure starts, so it can be put back there later.
			app.model.bumboHurtOrigin = app.view.bumboHurt.transform.position;
			
			// Orders the spell views by world height, highest first, so slot 0 is the top card.
			// For example, views at y 1.2, 0.4 and 0.8 end up in the order 1.2, 0.8, 0.4. Each
			// pass takes the current maximum and removes it.
			var remainingSpells = new List<SpellView>();
			remainingSpells.AddRange(FindObjectsOfType<SpellView>());
			while (remainingSpells.Count > 0)
			{
				short index = 0;
				float highest = -1000.0f;
				for (short i=0; i<remainingSpells.Count; i++)
				{
					if (remainingSpells[i].transform.position.y > highest)
					{
						index = i;
						highest = remainingSpells[i].transform.position.y;
					}
				}
				app.view.spells.Add(remainingSpells[index]);
				remainingSpells.RemoveAt(index);
			}
		}
		
		// Orders the iOS spell type views by their index field. When no remaining view has the
		// expected index, the first remaining view is appended and the counter still moves on. For
		// example, indices {0,2} give 0, then the index-2 view in slot 1.
		if (app.model.iOS)
		{
			var remainingSpellTypes = new List<IOSSpellTypeView>();
			remainingSpellTypes.AddRange(FindObjectsOfType<IOSSpellTypeView>());
			var i = 0;
			while (remainingSpellTypes.Count > 0)
			{
				var found = false;
				for (short j=0; j<remainingSpellTypes.Count; j++)
				{
					if (remainingSpellTypes[j].index == i)
					{
						app.view.IOSSpellType.Add(remainingSpellTypes[j]);
						remainingSpellTypes.RemoveAt(j);
						found = true;
						i++;
						break;
					}
				}
				if (!found)
				{
					app.view.IOSSpellType.Add(remainingSpellTypes[0]);
					remainingSpellTypes.RemoveAt(0);
					i++;
				}
			}
		}
		
		// The character sheet has to exist before the stats, coins, trinkets and spells below read
		// it.
		AddCharacterSheet();
		
		UpdateStats();
		
		UpdateCoins();
		
		app.controller.boneGameController.InitializeBoneGame();
		
		// Starting trinkets and the hidden trinket are given only on a fresh run (no trinkets yet)
		// and never on floor 0. They are looked up through bumboList at the index of the bumbo
		// type.
		if (app.model.characterSheet.trinkets.Count == 0 && app.model.characterSheet.currentFloor > 0)
		{
			//get trinkets
			for (short i=0; i<app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingTrinkets.Length; i++)
			{
				app.model.characterSheet.trinkets.Add(app.model.trinketModel.trinkets[app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingTrinkets[i]]);
			}
			app.model.characterSheet.hiddenTrinket = app.model.trinketModel.trinkets[app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].hiddenTrinket];
		}
		
		// Clears every spell slot before the slots are filled again, so slots with no spell stay
		// blank.
		ResetSpells();
		
		// On a fresh run outside floor 0, each starting spell gets its cost from the character's
		// list. The six cost slots are filled in the order bone, heart, poop, booger, tooth, pee,
		// so slot 1 holds the heart cost. Otherwise the spells already on the sheet are bound to
		// their slots in order.
		if (app.model.characterSheet.spells.Count == 0 && app.model.characterSheet.currentFloor > 0)
		{
			//get spells
			for (short i=0; i<app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells.Length; i++)
			{
				var spell = app.model.spellModel.spells[app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells[i].spell];
				spell.Cost = new short[6] {
					(short) app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells[i].boneCost,
					(short) app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells[i].heartCost,
					(short) app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells[i].poopCost,
					(short) app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells[i].boogerCost,
					(short) app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells[i].toothCost,
					(short) app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType].startingSpells[i].peeCost};
				app.model.characterSheet.spells.Add(spell);
				SetSpell(i, spell);
			}
		}
		else
		{
			for (short i=0; i<app.model.characterSheet.spells.Count; i++)
			{
				SetSpell(i, app.model.characterSheet.spells[i]);
			}
		}
		// Floor 0 is the one AddCharacterSheet chooses for the tutorial. It turns the sixth spell
		// slot into the exit, which needs at least six spell views.
		if (app.model.characterSheet.currentFloor == 0)
		{
			app.view.spells[5].SetExit();
		}
		
		app.model.spellModel.currentSpell = new SpellElement();
		SetActiveSpells();
		
		app.view.hearts.GetComponent<HealthController>().Init();
		app.view.actionPoints.Init();
		// The puzzle camera pose is taken from wherever the main camera sits before it is moved to
		// the navigation pose below. On iOS a fixed pose replaces it.
		app.model.cameraPuzzlePosition = new TransformProperties(app.view.mainCameraView.transform);
		app.model.cameraNavigationPosition = new TransformProperties(new Vector3(0.0f, 3.25f, -6.0f), new Vector3(42.25f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f));
		app.view.sideGUIIOSReturn = app.view.GUICamera.GetComponent<GUISide>().iOSHideSpellsButton.GetComponent<IOSSpellsButtonView>();

		if (app.model.iOS)
		{
			app.model.sideGUIReturnPosition = app.view.sideGUIIOSReturn.transform.localPosition;
			app.model.cameraPuzzlePosition = new TransformProperties(new Vector3(0.0f, 2.15f, -5.5f), new Vector3(42.5f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f));
			app.model.sideGUIPosition = new Vector3(0.6f, -0.04f, 0.85f);
			// On iOS the side GUI starts one unit to the right of its home and inactive; ShowGUI
			// and IOSShowGUI slide it back to sideGUIPosition.
			app.view.sideGUI.transform.localPosition = app.model.sideGUIPosition + new Vector3(1, 0, 0);
			app.view.sideGUI.SetActive(false);
			app.view.puzzle.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			app.view.monsterTurn.transform.localPosition = new Vector3(
				0.6f,
				app.view.monsterTurn.transform.localPosition.y,
				app.view.monsterTurn.transform.localPosition.z);
			app.view.primeWarning.transform.localPosition = new Vector3(
				0.65f,
				app.view.primeWarning.transform.localPosition.y,
				app.view.primeWarning.transform.localPosition.z);
			app.view.ambushWarning.transform.localPosition = new Vector3(
				0.65f,
				app.view.ambushWarning.transform.localPosition.y,
				app.view.ambushWarning.transform.localPosition.z);
			app.view.berserkWarning.transform.localPosition = new Vector3(
				0.65f,
				app.view.berserkWarning.transform.localPosition.y,
				app.view.berserkWarning.transform.localPosition.z);
			app.view.sideGUIIOSReturn.gameObject.SetActive(false);
		}
		else
		{
			// On other platforms the side GUI sits at its home position from the start, and both
			// iOS spell buttons are hidden.
			app.model.sideGUIPosition = new Vector3(0.85f, -0.04f, 0.85f);
			app.view.sideGUI.transform.localPosition = app.model.sideGUIPosition;
			FindObjectOfType<GUISide>().IOSOpenSpells.gameObject.SetActive(false);
			app.view.sideGUIIOSReturn.gameObject.SetActive(false);
		}
		app.view.mainCameraView.transform.position = app.model.cameraNavigationPosition.position;
		app.view.mainCameraView.transform.rotation = app.model.cameraNavigationPosition.rotation;
		
		app.view.blockBlock = app.view.GUICamera.GetComponent<GUISide>().blockBlock;
		app.view.blockBlock.SetActive(false);

		app.model.cameraEnemyTurnPosition = new TransformProperties(new Vector3(0.0f, 1.5f, -4.0f), new Vector3(20.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f));

		app.view.puzzle = FindObjectOfType<Puzzle>();
		// Every per-floor room box is turned off, and the one at the currentFloor index becomes
		// the active enemy room. levels therefore needs one entry for each floor number in use.
		for (short i=0; i<app.view.boxes.levels.Length; i++)
		{
			app.view.boxes.levels[i].SetActive(false);
		}
		app.view.boxes.enemyRoom3x3 = app.view.boxes.levels[app.model.characterSheet.currentFloor];
		app.view.decorationView = app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().decorationView;
		app.view.boxes.enemyRoom3x3.SetActive(false);
		
		// The map is created only after the room box and decoration view for this floor are bound.
		app.controller.mapCreationController.CreateMap();
		
		app.view.levelMusicView.PlayLevelMusic();
	}
	
	/// <summary>
	/// Ends a floor. It stops every tween, adds the level's elapsed time to the run total, hides
	/// the scene views and destroys the GUI camera so the next Init builds a fresh one.
	/// </summary>
	public void FinishFloor()
	{
		// With false, tweens are stopped without being completed, so their OnComplete callbacks,
		// such as hiding GUI elements, do not run during teardown.
		DOTween.KillAll(false);
		
		app.model.characterSheet.timesincestart += Time.timeSinceLevelLoad;
		app.view.mainCameraView.gameObject.SetActive(false);
		app.view.boxes.gameObject.SetActive(false);
		app.view.rewardBags[0].transform.parent.gameObject.SetActive(false);
		app.view.puzzle.gameObject.SetActive(false);
		app.view.bumboHurt.gameObject.SetActive(false);
		app.view.eventsView.gameObject.SetActive(false);
		app.view.manaDebrisView.gameObject.SetActive(false);
		app.view.clickableColumnViews[0].transform.parent.gameObject.SetActive(false);
		app.view.mapView.gameObject.SetActive(false);
		app.view.bumboThrow.gameObject.SetActive(false);
		app.view.bumboProjectileBone.gameObject.SetActive(false);
		app.view.bumboProjectileBooger.gameObject.SetActive(false);
		app.view.bumboProjectileTooth.gameObject.SetActive(false);
		app.view.GUICamera.GetComponent<GUISide>().bossHeartView.gameObject.SetActive(false);
		Destroy(app.view.GUICamera.gameObject);
		// The floor counter goes up last. Init then uses it to pick the room box, and ChooseBoss,
		// MakeAChampion and Ambush use it as an index into their per-floor tables.
		app.model.characterSheet.currentFloor++;
	}
	
	#region load stuff from file functions
	/// <summary>
	/// Reads Application.dataPath/enemyinfo.txt line by line. All spaces are stripped, empty lines
	/// and lines starting with '#' are skipped, and each remaining line is split on commas into
	/// key=value fields. For example, "enemy = A, health = 3" becomes "enemy=A,health=3" and sets
	/// the health of enemy A to 3.
	/// </summary>
	private void UpdateEnemyInfoFromFile()
	{
		try
		{
			string line;
			// Create an instance of StreamReader to read from our file.
			// The using statement also closes the StreamReader.
			using (StreamReader sr = new StreamReader(Application.dataPath + "/enemyinfo.txt", System.Text.Encoding.Default))
		    {
				do
				{
					line = sr.ReadLine();
					if (line != null)
					{
						line = Regex.Replace(line, @"( )+", string.Empty);
					}
					string enemy = string.Empty;
					float health = 0.0f;
					// The '#' test runs after the spaces are removed, so an indented comment line
					// is still skipped.
					if (line != null && line.Length > 0 && line[0] != '#')
					{
						string[] commands = line.Split(new char[]{','});
						if (commands.Length > 0)
						{
							for (short i=0; i<commands.Length; i++)
							{
								if (commands[i].IndexOf("enemy=") >= 0)
								{
									enemy = commands[i].Substring(commands[i].IndexOf("enemy=")+6);
								}
								else if (commands[i].IndexOf("health=") >= 0)
								{
									// TryParse leaves health at 0 when the text is not a number,
									// and the check below then skips the line.
									float.TryParse(commands[i].Substring(commands[i].IndexOf("health=")+7), out health);
								}
							}
							// A line is applied only when it names an enemy and gives a nonzero
							// health, so a health of 0 can never be set this way.
							if (enemy != string.Empty && health != 0.0f)
							{
								UpdateEnemyInfo(enemy, health);							
							}
						}
					}
				}
				while (line != null);
	            // Close the stream.
	            sr.Close();
			}
        }
        catch (System.Exception e)
        {
            // Any exception, such as a missing file or a name not found in enemyNames, ends the
            // whole read. Lines after the failing one are not applied, and the message is only
            // written to the console.
            System.Console.WriteLine("{0}\n", e.Message);
        }
	}

	/// <summary>
	/// Writes to the Enemy component of the prefab found through the enemyNames lookup, not to live
	/// enemies. The grid overload of CreateEnemies copies the value onto each new spawn.
	/// </summary>
	private void UpdateEnemyInfo(string name, float health)
	{
		app.model.enemyModel.enemies[app.model.enemyModel.enemyNames[name]].GetComponent<Enemy>().health = health;
	}
	
	private void UpdateSpellInfoFromFile()
	{
	}
	
	/// <summary>
	/// Sets a spell's manaSize through the spellNames lookup. SetSpellCost uses manaSize to choose
	/// how the cost is split into chunks.
	/// </summary>
	private void UpdateSpellInfo(string _name, SpellElement.ManaSize _mana_size)
	{
		app.model.spellModel.spells[app.model.spellModel.spellNames[_name]].manaSize = _mana_size;
	}
	#endregion
	
	/// <summary>
	/// Prepares the current room in this order: room box and decorations, coin decorations,
	/// reflection probe, puzzle columns, mana reset, spell readiness, trinket room and round hooks,
	/// then treasure or shop setup.
	/// </summary>
	public void StartRoom()
	{
		boxController.ChangeRoomBox();
		app.view.decorationView.ShowDecorations();
		
		// A room that already has a coin array shows only the decorations still flagged true, so
		// coins taken through RemoveMapCoin stay hidden on a revisit. On a first visit the array
		// is created to match the decoration count, with every coin hidden.
		if (app.model.mapModel.currentRoom.coins != null && app.model.mapModel.currentRoom.coins.Length > 0)
		{
			for (short i=0; i<app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration.Length; i++)
			{
				app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration[i].gameObject.SetActive(app.model.mapModel.currentRoom.coins[i]);
			}
		}
		else
		{
			app.model.mapModel.currentRoom.coins = new bool[app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration.Length];
			for (short i=0; i<app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration.Length; i++)
			{
				app.model.mapModel.currentRoom.coins[i] = false;
				app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration[i].gameObject.SetActive(false);
			}
		}

		app.view.reflectionProbe.RenderProbe();
		
		// Turns on a centred run of puzzle columns and rebuilds availableShit from it. With 7
		// columns, first is (7-3)/2 = 2 and last is 7-2-1 = 4, so columns 2 to 4 are active. With
		// 6 columns, first is 1 and last is 4, so four are active.
		var firstBlock = (short) ((app.view.shitView.shit.Count - 3) / 2);
		var lastBlock = (short) (app.view.shitView.shit.Count - firstBlock - 1);
		app.view.shitView.availableShit.Clear();
		for (var i=0; i<app.view.shitView.shit.Count; i++)
		{
			if (i >= firstBlock && i <= lastBlock)
			{
				app.view.shitView.shit[i].gameObject.SetActive(true);
				app.view.shitView.shit[i].Reset();
				app.view.shitView.availableShit.Add(app.view.shitView.shit[i]);
			}
			else
			{
				app.view.shitView.shit[i].gameObject.SetActive(false);
			}
		}
		
		// Every room starts with all six mana types at zero, and SetActiveSpells then re-marks
		// which spells are affordable.
		for (short i=0; i<6; i++)
		{
			app.model.mana[i] = 0;
		}
		SetActiveSpells();
		
		// The room hook runs before the round hook, so trinket effects for the room are in place
		// when the first round begins.
		StartRoomWithTrinkets();
		StartRoundWithTrinkets();

		app.model.spellModel.spellQueued = false;

		
		// Treasure and shop rooms run their setup only until they are cleared.
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure && !app.model.mapModel.currentRoom.cleared)
		{
			app.view.boxes.treasureRoom.GetComponent<TreasureRoom>().InitiateRoom();
		}
		else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Shop && !app.model.mapModel.currentRoom.cleared)
		{
			app.view.boxes.shopRoom.GetComponent<ShopRoomView>().shop.Init();
		}
		
	}
	
	public void Move()
	{
		
	}
	
	#region spells
	/// <summary>
	/// Removes a spell from the sheet, then walks the view slots from last to first. Slots at or
	/// past the new spell count are blanked the same way as ResetSpells, and the others are bound
	/// again so later spells shift down. For example, removing index 1 of four moves spells 2 and 3
	/// into slots 1 and 2 and blanks slot 3.
	/// </summary>
	public void RemoveSpell(int _index)
	{
		app.model.characterSheet.spells.RemoveAt(_index);
		for (var i=app.view.spells.Count-1; i>=0; i--)
		{
			if (i >= app.model.characterSheet.spells.Count)
			{
				app.view.spells[i].SpellObject = null;
				app.view.spells[i].spellContainer.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
				app.view.spells[i].spellIcon.SetActive(false);
				app.view.spells[i].spellName.gameObject.SetActive(false);
				app.view.spells[i].spellMana1.gameObject.SetActive(false);
				for (short j=0; j<app.view.spells[i].spellMana2.Length; j++)
				{
					app.view.spells[i].spellMana2[j].gameObject.SetActive(false);
				}
				for (short j=0; j<app.view.spells[i].spellMana3.Length; j++)
				{
					app.view.spells[i].spellMana3[j].gameObject.SetActive(false);
				}
				app.view.spells[i].spellTypeAttack.SetActive(false);
				app.view.spells[i].spellTypeDefense.SetActive(false);
				app.view.spells[i].spellTypeItem.SetActive(false);
				app.view.spells[i].spellTypePuzzle.SetActive(false);
				app.view.spells[i].spellTypeSpecial.SetActive(false);
			}
			else
			{
				SetSpell(i, app.model.characterSheet.spells[i]);
			}
		}
		app.controller.SetActiveSpells();
	}
	
	/// <summary>
	/// Blanks every spell slot. It clears the bound spell, resets the container texture offset to
	/// (0,0) and hides the icon, name, mana indicators and all five category markers.
	/// </summary>
	public void ResetSpells()
	{
		for (short i=0; i<app.view.spells.Count; i++)
		{
			app.view.spells[i].SpellObject = null;
			app.view.spells[i].spellContainer.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
			app.view.spells[i].spellIcon.SetActive(false);
			app.view.spells[i].spellName.gameObject.SetActive(false);
			app.view.spells[i].spellMana1.gameObject.SetActive(false);
			for (short j=0; j<app.view.spells[i].spellMana2.Length; j++)
			{
				app.view.spells[i].spellMana2[j].gameObject.SetActive(false);
			}
			for (short j=0; j<app.view.spells[i].spellMana3.Length; j++)
			{
				app.view.spells[i].spellMana3[j].gameObject.SetActive(false);
			}
			app.view.spells[i].spellTypeAttack.SetActive(false);
			app.view.spells[i].spellTypeDefense.SetActive(false);
			app.view.spells[i].spellTypeItem.SetActive(false);
			app.view.spells[i].spellTypePuzzle.SetActive(false);
			app.view.spells[i].spellTypeSpecial.SetActive(false);
		}
	}
	
	/// <summary>
	/// Works like SetSpellCost, but the cost is always a single chunk of 4 on one mana slot. Use
	/// spells and spells with setCost false are returned unchanged. The spell object passed in is
	/// changed and returned.
	/// </summary>
	public SpellElement SetSpellCostForTheDeadsAttackFly(SpellElement _spell, bool[] _ignore_mana = null)
	{
		if (_ignore_mana == null)
		{
			_ignore_mana = new bool[6];
		}
		if (_spell.Category != SpellElement.SpellCategory.Use && _spell.setCost)
		{
			// The candidates are bone, booger, pee, poop and tooth. Any candidate that is ignored
			// or that any spell on the sheet already costs is dropped. These drops happen only
			// inside the loop over the sheet's spells, so with no spells on the sheet, ignored
			// types remain candidates.
			var manaArray = new List<short>();
			manaArray.Add(4);
			var manaTypes = new List<ManaType>(new ManaType[] {
				ManaType.Bone,
				ManaType.Booger,
				ManaType.Pee,
				ManaType.Poop,
				ManaType.Tooth});
			for (var i=0; i<app.model.characterSheet.spells.Count; i++)
			{
				if (manaTypes.Count > 0)
				{
					for (var j=manaTypes.Count-1; j>=0; j--)
					{
						if (_ignore_mana[(int) manaTypes[j]])
						{
							manaTypes.RemoveAt(j);
						}
						else if (app.model.characterSheet.spells[i].Cost[(int) manaTypes[j]] != 0)
						{
							manaTypes.RemoveAt(j);
						}
					}
				}
			}
			var blockTypes = new List<ManaType>();
			_spell.Cost = new short[6];
			for (var i=0; i<manaArray.Count; i++)
			{
				// When no candidates are left, the list is refilled with every slot except slot 1
				// and except slots already used for this spell. The refill does not look at
				// _ignore_mana.
				if (manaTypes.Count == 0)
				{
					for (var j=0; j<6; j++)
					{
						if (j != 1 && blockTypes.IndexOf((ManaType) j) < 0)
						{
							manaTypes.Add((ManaType) j);
						}
					}
				}
				var index = Random.Range(0, manaTypes.Count);
				_spell.Cost[(int) manaTypes[index]] = manaArray[i];
				blockTypes.Add(manaTypes[index]);
				manaTypes.RemoveAt(index);
			}
		}
		return _spell;
	}
	
	/// <summary>
	/// Rolls a new random cost for a spell from its manaSize. The size picks a list of chunks, and
	/// each chunk goes on a different mana slot, preferring slots that no current spell uses. Use
	/// spells and spells with setCost false are returned unchanged. The passed spell is changed in
	/// place and returned.
	/// </summary>
	public SpellElement SetSpellCost(SpellElement _spell, bool[] _ignore_mana = null)
	{
		if (_ignore_mana == null)
		{
			_ignore_mana = new bool[6];
		}
		if (_spell.Category != SpellElement.SpellCategory.Use && _spell.setCost)
		{
			var manaArray = new List<short>();
			// Chunk lists by size: None [1], S [2], M [4] or [2,2], L [6], [3,3] or [2,2,2], XL
			// [4,4,2] or [5,5], XXL [5,5,6] or [8,8], and XXXL [7,7,6]. TheStout always gets the
			// fixed option, and other types choose evenly at random. A size with no case leaves
			// the list empty, which gives an all-zero cost.
			switch (_spell.manaSize)
			{
			case SpellElement.ManaSize.None:
				manaArray.Add(1);
				break;
			case SpellElement.ManaSize.S:
				manaArray.Add(2);
				break;
			case SpellElement.ManaSize.M:
				if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout)
				{
					manaArray = new List<short>() { 4 };
				}
				else
				{
					if (Random.Range(0, 2) == 0)
					{
						manaArray = new List<short>() { 4	};
					}
					else
					{
						manaArray = new List<short>() { 2, 2 };
					}
				}
				break;
			case SpellElement.ManaSize.L:
				if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout)
				{
					manaArray = new List<short>() { 6 };
				}
				else
				{
					var array = Random.Range(0, 3);
					if (array == 0)
					{
						manaArray = new List<short>() { 6 };
					}
					else if (array == 1)
					{
						manaArray = new List<short>() { 3, 3 };
					}
					else
					{
						manaArray = new List<short>() { 2, 2, 2 };
					}
				}
				break;
			case SpellElement.ManaSize.XL:
				if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout)
				{
					manaArray = new List<short>() { 5, 5 };
				}
				else
				{
					if (Random.Range(0, 2) == 0)
					{
						manaArray = new List<short>() { 4, 4, 2 };
					}
					else
					{
						manaArray = new List<short>() { 5, 5 };
					}
				}
				break;
			case SpellElement.ManaSize.XXL:
				if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout)
				{
					manaArray = new List<short>() { 8, 8	};
				}
				else
				{
					if (Random.Range(0, 2) == 0)
					{
						manaArray = new List<short>() { 5, 5, 6	};
					}
					else
					{
						manaArray = new List<short>() { 8, 8	};
					}
				}
				break;
			case SpellElement.ManaSize.XXXL:
				manaArray = new List<short>() { 7, 7, 6	};
				break;
			}
			var manaTypes = new List<ManaType>(new ManaType[] {
				ManaType.Bone,
				ManaType.Booger,
				ManaType.Pee,
				ManaType.Poop,
				ManaType.Tooth});
			// Removes a candidate if the caller ignores it or if any spell on the sheet already
			// has a nonzero cost in that slot. For example, if the sheet's spells cost bone and
			// tooth, booger, pee and poop remain.
			for (var i=0; i<app.model.characterSheet.spells.Count; i++)
			{
				if (manaTypes.Count > 0)
				{
					for (var j=manaTypes.Count-1; j>=0; j--)
					{
						if (_ignore_mana[(int) manaTypes[j]])
						{
							manaTypes.RemoveAt(j);
						}
						else if (app.model.characterSheet.spells[i].Cost[(int) manaTypes[j]] != 0)
						{
							manaTypes.RemoveAt(j);
						}
					}
				}
			}
			var blockTypes = new List<ManaType>();
			_spell.Cost = new short[6];
			// Each chunk takes a random remaining candidate and removes it, so no slot gets two
			// chunks. For example, L split as [3,3] with candidates booger, pee and poop puts 3 on
			// two of those three at random. Running out refills from every slot except 1 and the
			// slots this spell already uses.
			for (var i=0; i<manaArray.Count; i++)
			{
				if (manaTypes.Count == 0)
				{
					for (var j=0; j<6; j++)
					{
						if (j != 1 && blockTypes.IndexOf((ManaType) j) < 0)
						{
							manaTypes.Add((ManaType) j);
						}
					}
				}
				var index = Random.Range(0, manaTypes.Count);
				_spell.Cost[(int) manaTypes[index]] = manaArray[i];
				blockTypes.Add(manaTypes[index]);
				manaTypes.RemoveAt(index);
			}
		}
		return _spell;
	}
	
	/// <summary>
	/// Assigns the given array itself as the cost, without copying it.
	/// </summary>
	public SpellElement SetSpellCost(SpellElement _spell, short[] _cost)
	{
		_spell.Cost = _cost;
		return _spell;
	}
	
	/// <summary>
	/// Appends the spell and binds it to the matching slot, which assumes a view exists at the new
	/// last index.
	/// </summary>
	public void AddSpell(SpellElement _spell)
	{
		app.model.characterSheet.spells.Add(_spell);
		SetSpell(app.model.characterSheet.spells.Count - 1, app.model.characterSheet.spells[app.model.characterSheet.spells.Count - 1]);
	}
	
	/// <summary>
	/// Only attack spells show a number. A spell flagged mysteriousDamage shows "?" in place of its
	/// Damage() value.
	/// </summary>
	public void SetSpellDamage(int _spell_index)
	{
		if (app.model.characterSheet.spells[_spell_index].Category == SpellElement.SpellCategory.Attack)
		{
			if (app.model.characterSheet.spells[_spell_index].mysteriousDamage)
			{
				app.view.spells[_spell_index].attackPower.text = "?";
			}
			else
			{
				app.view.spells[_spell_index].attackPower.text = app.model.characterSheet.spells[_spell_index].Damage() + string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Binds a spell to a view slot. It sets the name, the attack number (blank for other
	/// categories), the icon material in its not-ready form and the icon texture offset, and turns
	/// on exactly one category marker. SetActiveSpells later switches the icon to the ready form
	/// when the spell is affordable.
	/// </summary>
	public void SetSpell(int _spell_index, SpellElement _spell)
	{
		app.view.spells[_spell_index].SpellObject = _spell;
		app.view.spells[_spell_index].spellName.gameObject.SetActive(true);
		app.view.spells[_spell_index].spellName.text = _spell.Name;
		if (_spell.Category == SpellElement.SpellCategory.Attack)
		{
			app.view.spells[_spell_index].attackPower.text = _spell.Damage() + string.Empty;
		}
		else
		{
			app.view.spells[_spell_index].attackPower.text = string.Empty;
		}
		app.view.spells[_spell_index].spellIcon.GetComponent<MeshRenderer>().material = app.model.spellModel.Icon(_spell.Category, false);
		app.view.spells[_spell_index].spellIcon.SetActive(true);
		app.view.spells[_spell_index].spellIcon.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", _spell.IconPosition);
		app.view.spells[_spell_index].spellTypeAttack.SetActive(_spell.Category == SpellElement.SpellCategory.Attack);
		app.view.spells[_spell_index].spellTypeDefense.SetActive(_spell.Category == SpellElement.SpellCategory.Defense);
		app.view.spells[_spell_index].spellTypePuzzle.SetActive(_spell.Category == SpellElement.SpellCategory.Puzzle);
		app.view.spells[_spell_index].spellTypeItem.SetActive(_spell.Category == SpellElement.SpellCategory.Use);
		app.view.spells[_spell_index].spellTypeSpecial.SetActive(_spell.Category == SpellElement.SpellCategory.Other);
		
		// On iOS the compact type marker for the slot is set too, and the navigation arrows are
		// moved to y = -0.2.
		if (app.model.iOS)
		{
			app.view.IOSSpellType[_spell_index].SetType(_spell.Category);
			app.view.navigation.transform.localPosition = new Vector3(app.view.navigation.transform.localPosition.x, -0.2f, app.view.navigation.transform.localPosition.z);
		}
		
		UpdateSpellManaText(_spell_index, _spell);
	}

	public void UpdateSpellDamage()
	{
		for (int i=0; i<app.model.characterSheet.spells.Count; i++)
		{
			SetSpellDamage(i);
		}
	}
	
	/// <summary>
	/// Hides every "spell ready" banner unless a SpellModifyDelayEvent or
	/// TrinketChosenToReplaceEvent is running. Because the banner tweens call this when they
	/// finish, banners stay up during those two events.
	/// </summary>
	public void HideAllSpellReady()
	{
		if (app.model.bumboEvent.GetType().ToString() != "SpellModifyDelayEvent"
		    && app.model.bumboEvent.GetType().ToString() != "TrinketChosenToReplaceEvent")
		{
			for (short i=0; i<app.view.spellReadyView.spellReady.Length; i++)
			{
				app.view.spellReadyView.spellReady[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// True as soon as any spell on the sheet reports IsReady, and false for an empty list.
	/// </summary>
	public bool SpellsAvailable()
	{
		for (short i=0; i<app.model.characterSheet.spells.Count; i++)
		{
			if (app.model.characterSheet.spells[i].IsReady())
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Shows the slide-in banner for each ready spell, but only while the current event is
	/// IdleEvent. spellJustNowReady makes the attack-ready sound play once, until SetActiveSpells
	/// sees the spell become not ready and clears the flag.
	/// </summary>
	public void ShowSpellReady(bool _hide = true)
	{
		for (short i=0; i<app.model.characterSheet.spells.Count; i++)
		{
			if (app.model.characterSheet.spells[i].IsReady() && app.model.bumboEvent.GetType().ToString() == "IdleEvent")
			{
				if (!app.model.spellJustNowReady[i])
				{
					app.model.spellJustNowReady[i] = true;
					if (app.model.characterSheet.spells[i].Category == SpellElement.SpellCategory.Attack)
					{
						app.view.soundsView.AttackSpellReady();
					}
				}
				app.view.spellReadyView.spellReady[i].SetActive(true);
				// Killing the tween with id "spellready"+i first stops an old animation for the
				// same slot from stacking. The banner starts at x 0.5, bounces to 0 over 1s, holds
				// for 0.5s, slides back over 0.5s, and then all banners are hidden.
				DOTween.Kill("spellready" + i, false);
				app.view.spellReadyView.spellReady[i].transform.localPosition =  new Vector3(0.5f, app.view.spellReadyView.spellReady[i].transform.localPosition.y, app.view.spellReadyView.spellReady[i].transform.localPosition.z);
				var seq = DOTween.Sequence();
				seq.SetId("spellready" + i);
				seq.Append(app.view.spellReadyView.spellReady[i].transform.DOLocalMove(new Vector3(0.0f, app.view.spellReadyView.spellReady[i].transform.localPosition.y, app.view.spellReadyView.spellReady[i].transform.localPosition.z), 1f).SetEase(Ease.OutBounce))
					.AppendInterval(0.5f)
					.Append(app.view.spellReadyView.spellReady[i].transform.DOLocalMove(new Vector3(0.5f, app.view.spellReadyView.spellReady[i].transform.localPosition.y, app.view.spellReadyView.spellReady[i].transform.localPosition.z), 0.5f).SetEase(Ease.InQuad))
					.OnComplete(() => HideAllSpellReady());
			}
		}
	}
	
	/// <summary>
	/// Clears each spell's temporary cost modifiers and redraws every mana label, so the shown cost
	/// goes back to the base cost.
	/// </summary>
	public void ResetSpellModifiers()
	{
		for (short i=0; i<app.model.characterSheet.spells.Count; i++)
		{
			app.model.characterSheet.spells[i].ResetModifiers();
		}
		UpdateSpellManaText();
	}
	
	public void UpdateSpellManaText()
	{
		for (int i=0; i<app.model.characterSheet.spells.Count; i++)
		{
			UpdateSpellManaText(i, app.model.characterSheet.spells[i]);
		}
	}
	
	/// <summary>
	/// For cost spells, the loop visits cost slots 0, 2, 3, 4 and 5 and skips slot 1. Icons are
	/// laid out left to right only for nonzero costs, starting at x -0.13 with a step of 0.085. For
	/// example, costs in slots 0 and 4 put icons at -0.13 and -0.045. Each icon shows Cost plus
	/// CostModifier.
	/// </summary>
	public void UpdateSpellManaText(int _spell_index, SpellElement _spell)
	{
		if (_spell.Category != SpellElement.SpellCategory.Use)
		{
			var iconCount = 0f;
			app.view.spells[_spell_index].spellMana1.SetActive(false);
			for (short i=0; i<5; i++)
			{
				var placeholder = i;
				if (i > 0)
				{
					placeholder++;
				}
				var manaIcon = app.view.spells[_spell_index].manaIconViews[placeholder];
				if (_spell.Cost[placeholder] > 0)
				{
					manaIcon.gameObject.transform.localPosition = new Vector3(-0.13f + 0.085f * iconCount, 0.02f, 0f);
					manaIcon.gameObject.SetActive(true);
					manaIcon.SetMana(_spell.Cost[placeholder] + _spell.CostModifier[placeholder]);
					iconCount++;
				}
				else
				{
					manaIcon.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			app.view.spells[_spell_index].spellMana1.SetActive(true);
			for (short i=0; i<5; i++)
			{
				var placeholder = i;
				if (i > 0)
				{
					placeholder++;
				}
				app.view.spells[_spell_index].manaIconViews[placeholder].gameObject.SetActive(false);
			}
			for (short i=0; i<app.view.spells[_spell_index].spellMana2.Length; i++)
			{
				app.view.spells[_spell_index].spellMana2[i].SetActive(false);
			}
			for (short i=0; i<app.view.spells[_spell_index].spellMana3.Length; i++)
			{
				app.view.spells[_spell_index].spellMana3[i].SetActive(false);
			}
			app.view.spells[_spell_index].spellMana1.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.255f));			
			app.view.spells[_spell_index].spellMana1.transform.GetChild(0).GetComponent<TextMeshPro>().text = _spell.charge + " / " + _spell.requiredCharge;
		}
	}
	
	/// <summary>
	/// First refreshes the charge text of Use spells. Then, for each slot, it sets the container,
	/// icon and category marker to their ready or not-ready look based on IsReady. Offset (0,0) on
	/// a marker is the ready look and (0.5,0) is the not-ready look.
	/// </summary>
	public void SetActiveSpells(bool _hide_spell_ready = true, bool _show_spell_ready = true)
	{
		for (short j=0; j<app.model.characterSheet.spells.Count; j++)
		{
			if (app.model.characterSheet.spells[j].Category == SpellElement.SpellCategory.Use)
			{
				app.view.spells[j].spellMana1.transform.GetChild(0).GetComponent<TextMeshPro>().text = app.model.characterSheet.spells[j].charge + " / " + app.model.characterSheet.spells[j].requiredCharge;
			}
		}
		for (short i=0; i<app.model.characterSheet.spells.Count; i++)
		{
			var active = app.model.characterSheet.spells[i].IsReady();
			if (active)
			{
				// The ready look is applied, and the banner started, only when the container
				// offset is not already (0,-0.5). Calling this again while a spell stays ready
				// therefore does not restart its banner.
				if (app.view.spells[i].spellContainer.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex") != new Vector2(0.0f, -0.5f))
				{
					app.view.spells[i].spellContainer.GetComponent<MeshRenderer>().material.SetTextureOffset(
						"_MainTex",
						new Vector2(0.0f, -0.5f));
					app.view.spellReadyView.spellReady[i].SetActive(true);
					DOTween.Kill("spellready" + i, false);
					app.view.spellReadyView.spellReady[i].transform.localPosition =  new Vector3(0.5f, app.view.spellReadyView.spellReady[i].transform.localPosition.y, app.view.spellReadyView.spellReady[i].transform.localPosition.z);
					var seq = DOTween.Sequence();
					seq.SetId("spellready" + i);
					seq.Append(app.view.spellReadyView.spellReady[i].transform.DOLocalMove(new Vector3(0.0f, app.view.spellReadyView.spellReady[i].transform.localPosition.y, app.view.spellReadyView.spellReady[i].transform.localPosition.z), 1f).SetEase(Ease.OutBounce))
						.AppendInterval(0.5f)
						.Append(app.view.spellReadyView.spellReady[i].transform.DOLocalMove(new Vector3(0.5f, app.view.spellReadyView.spellReady[i].transform.localPosition.y, app.view.spellReadyView.spellReady[i].transform.localPosition.z), 0.5f).SetEase(Ease.InQuad))
						.OnComplete(() => HideAllSpellReady());
				}
			}
			else
			{
				// A spell that is not ready clears its just-ready flag, so its ready sound plays
				// again the next time it becomes ready.
				app.model.spellJustNowReady[i] = false;
				app.view.spells[i].spellContainer.GetComponent<MeshRenderer>().material.SetTextureOffset(
					"_MainTex",
					new Vector2(0.0f, -0.25f));
			}
			// The icon material is taken from the bound view's spell, while the category switch
			// below reads the sheet's spell. SetSpell keeps the two the same.
			app.view.spells[i].spellIcon.GetComponent<MeshRenderer>().material = app.model.spellModel.Icon(app.view.spells[i].SpellObject.Category, active);
			app.view.spells[i].spellIcon.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", app.view.spells[i].SpellObject.IconPosition);
			switch (app.model.characterSheet.spells[i].Category)
			{
			case SpellElement.SpellCategory.Attack:
				if (!active)
				{
					app.view.spells[i].spellTypeAttack.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].attackObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				else
				{
					// Attack, defense and puzzle spells play their ready sound once each time they
					// become ready; Use and Other spells play none.
					if (!app.model.spellJustNowReady[i])
					{
						app.model.spellJustNowReady[i] = true;
						app.view.soundsView.AttackSpellReady();
					}
					app.view.spells[i].spellTypeAttack.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].attackObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
					}
				}
				break;
			case SpellElement.SpellCategory.Defense:
				if (!active)
				{
					app.view.spells[i].spellTypeDefense.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].defenseObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				else
				{
					if (!app.model.spellJustNowReady[i])
					{
						app.model.spellJustNowReady[i] = true;
						app.view.soundsView.DefenseSpellReady();
					}
					app.view.spells[i].spellTypeDefense.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].defenseObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
					}
				}
				break;
			case SpellElement.SpellCategory.Use:
				if (!active)
				{
					app.view.spells[i].spellTypeItem.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].itemObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				else
				{
					app.view.spells[i].spellTypeItem.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].itemObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				break;
			case SpellElement.SpellCategory.Puzzle:
				if (!active)
				{
					app.view.spells[i].spellTypePuzzle.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].puzzleObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				else
				{
					if (!app.model.spellJustNowReady[i])
					{
						app.model.spellJustNowReady[i] = true;
						app.view.soundsView.PuzzleSpellReady();
					}
					app.view.spells[i].spellTypePuzzle.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].puzzleObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				break;
			case SpellElement.SpellCategory.Other:
				if (!active)
				{
					app.view.spells[i].spellTypeSpecial.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].specialObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				else
				{
					app.view.spells[i].spellTypeSpecial.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
					if (app.model.iOS)
					{
						app.view.IOSSpellType[i].specialObject.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
					}
				}
				break;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Adds nothing, so the call only clamps mana to 0 to 9 and redraws the counters.
	/// </summary>
	public void UpdateMana(bool _update_spells = false)
	{
		UpdateMana(new short[6], _update_spells);
	}
	
	/// <summary>
	/// Adds a six-entry change to mana. Each positive gain is cut by the number of enemy entries
	/// named Sucker, but is never below 1. For example, a gain of 3 with 2 Suckers gives 1, and a
	/// gain of 1 with 2 Suckers also gives 1. Losses apply in full. Each total is then clamped to 0
	/// to 9 and drawn.
	/// </summary>
	public void UpdateMana(short[] _mana, bool _update_spells = false)
	{
		#region suckers
		// TotalEnemiesOfType counts every entry in the enemy list by name, dead ones included.
		short suckerCounter = (short) TotalEnemiesOfType(EnemyName.Sucker);
		for (short i=0; i<6; i++)
		{
			if (_mana[i] > 0)
			{
				app.model.mana[i] += (short) Mathf.Clamp(_mana[i] - suckerCounter, 1, 100);
			}
			else
			{
				app.model.mana[i] += _mana[i];
			}
			if (app.model.mana[i] > 9)
			{
				app.model.mana[i] = 9;
			}
			if (app.model.mana[i] < 0)
			{
				app.model.mana[i] = 0;
			}
			app.view.manaView.setManaText((ManaType) i, app.model.mana[i]);
		}

		if (_update_spells)
		{
			SetActiveSpells(false, false); 
		}
		#endregion
	}
	
	/// <summary>
	/// Lowers actionPointModifier, which ResetActionPoints adds at the start of the next turn, so
	/// the lost move shows up then. It also spawns a "Lose_Move" popup from the "Status Effects"
	/// pool near this object.
	/// </summary>
	public void ReduceActionPoints()
	{
		app.model.actionPointModifier--;
		float placeholder = 0.0f;
		var popup = PoolManager.Pools["Status Effects"].Spawn("Lose_Move", transform.position + new Vector3(0f, placeholder, -0.3f), Quaternion.Euler(new Vector3(270f, 0, 180f))).GetComponent<LoseMoveView>();
		popup.Appear();
		app.view.soundsView.MovementPointLost();
	}
	
	/// <summary>
	/// Counts bosses by their alive flag too, unlike EnemiesLeft, which checks boss health.
	/// </summary>
	public bool AnyEnemiesLeft()
	{
		for (short i=0; i<app.model.enemies.Count; i++)
		{
			if (app.model.enemies[i].alive)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shows one arrow for each door the room has. The doors lookup needs an entry for all four
	/// directions.
	/// </summary>
	public void showNavigation()
	{
		app.view.navigation.gameObject.SetActive(true);
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.N])
		{
			app.view.navigation.arrowNorth.gameObject.SetActive(true);
		}
		else
		{
			app.view.navigation.arrowNorth.gameObject.SetActive(false);
		}
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.E])
		{
			app.view.navigation.arrowEast.gameObject.SetActive(true);
		}
		else
		{
			app.view.navigation.arrowEast.gameObject.SetActive(false);
		}
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.S])
		{
			app.view.navigation.arrowSouth.gameObject.SetActive(true);
		}
		else
		{
			app.view.navigation.arrowSouth.gameObject.SetActive(false);
		}
		if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.W])
		{
			app.view.navigation.arrowWest.gameObject.SetActive(true);
		}
		else
		{
			app.view.navigation.arrowWest.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each popup is a new copy of a GUISide template, parented to the GUI camera.
	/// ShowActionPointGain uses a ComboPeeView; the others use ManaDrainView.HudAppear.
	/// </summary>
	public void ShowActionPointGain()
	{
		var popup = Instantiate(app.view.GUICamera.GetComponent<GUISide>().actionPointGain.gameObject, app.view.GUICamera.transform).GetComponent<ComboPeeView>();
		popup.Appear();
		app.view.soundsView.MovementPointGained();
	}
	
	public void ShowManaDrain()
	{
		var popup = Instantiate(app.view.GUICamera.GetComponent<GUISide>().manaDrainView.gameObject, app.view.GUICamera.transform).GetComponent<ManaDrainView>();
		popup.HudAppear();
	}
	
	public void ShowManaGain()
	{
		var popup = Instantiate(app.view.GUICamera.GetComponent<GUISide>().manaGainView.gameObject, app.view.GUICamera.transform).GetComponent<ManaDrainView>();
		popup.HudAppear();
	}
	
	public void ShowDamageUp()
	{
		var popup = Instantiate(app.view.GUICamera.GetComponent<GUISide>().damageUpView.gameObject, app.view.GUICamera.transform).GetComponent<ManaDrainView>();
		popup.HudAppear();
	}
	
	public void ShowLoseMove()
	{
		var popup = Instantiate(app.view.GUICamera.GetComponent<GUISide>().loseMoveView.gameObject, app.view.GUICamera.transform).GetComponent<ManaDrainView>();
		popup.HudAppear();
	}
	
	public void ShowDoomed()
	{
		var popup = Instantiate(app.view.GUICamera.GetComponent<GUISide>().doomedView.gameObject, app.view.GUICamera.transform).GetComponent<ManaDrainView>();
		popup.HudAppear();
	}

	
	/// <summary>
	/// Handles events by path string. These cover a missed attack, retry and exit after game over,
	/// coins for taking a hit, and picking a spell during a SpellModifyEvent.
	/// </summary>
	public override void OnNotification(string _event_path, object _target, params object[] _data)
	{
		switch (_event_path)
		{
		case "miss.attack":
			app.view.GUICamera.GetComponent<GUISide>().missView.Show();
			break;
		// Retry destroys the side GUI, the GUI camera and the character sheet, so
		// AddCharacterSheet creates a new run when the scene reloads. It makes a loading
		// controller if none is linked.
		case "gameover.retry":
			DOTween.KillAll(false);
			Destroy(app.view.sideGUI);
			if (app.controller.loadingController == null)
			{
				app.controller.loadingController = Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
			}
			Destroy(app.view.GUICamera.gameObject);
			Destroy(app.model.characterSheet.gameObject);
			app.controller.loadingController.gameObject.SetActive(true);
			app.controller.loadingController.loadScene("bumbo_proto3", true);
			break;
		// Destroys every GameObject in the scene except those named "Timer" or "[DOTween]" and
		// those tagged "Loading". It then loads the title scene through the loader that is kept
		// alive.
		case "gameover.exittomenu":
			DOTween.KillAll(false);
			LoadingController controller = null;
			if (app != null)
			{
				controller = app.controller.loadingController;
			}
			if (controller == null)
			{
				controller = Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
			}
			
			List<GameObject> loadings = new List<GameObject>();
			loadings.AddRange(GameObject.FindGameObjectsWithTag("Loading"));
			controller.gameObject.SetActive(true);
			
			var objects = FindObjectsOfType<GameObject>();
			for (var i=objects.Length-1; i>=0; i--)
			{
				if (objects[i].name != "Timer" && objects[i].name != "[DOTween]" && loadings.IndexOf(objects[i]) == -1)
				{
					Destroy(objects[i].gameObject);
				}
			}
			
			controller.loadScene("titlescreen2");
			break;
		// TakeDamage sends "bumbo.hurt" after every call that does not end the run, including hits
		// blocked down to zero, and each one gives a coin while coinForHurt is set.
		case "bumbo.hurt":
			if (app.model.characterSheet.bumboRoundModifiers.coinForHurt)
			{
				ModifyCoins(1);
			}
			break;
		// A spell click counts only during a SpellModifyEvent. The target must be a SpellView,
		// whose slot index goes to the gambling prick before the event ends.
		case "select.spell":
			if (app.model.bumboEvent.GetType().ToString() == "SpellModifyEvent")
			{
				app.model.gamblingModel.prick.UpdateSpell(((SpellView) _target).spellIndex);
				app.controller.eventsController.EndEvent();
			}
			break;
		}
	}
	
	/// <summary>
	/// Returns every non-null enemy to the "Enemies" pool and then empties the list in one step.
	/// </summary>
	public void RemoveEnemies()
	{
		for (short i=0; i<app.model.enemies.Count; i++)
		{
			if (app.model.enemies[i] != null)
			{
				PoolManager.Pools["Enemies"].Despawn(app.model.enemies[i].transform);
			}
		}
		
		app.model.enemies.Clear();
	}
	
	public void HideRewardBag()
	{
		for (short i=0; i<app.view.rewardBags.Count; i++)
		{
			app.view.rewardBags[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Adds a spell with the given cost to the sheet, creating the list if needed. No view slot is
	/// bound here.
	/// </summary>
	public void SetSpellObject(SpellElement _spell, short[] _cost)
	{
		if (app.model.characterSheet.spells == null)
		{
			app.model.characterSheet.spells = new List<SpellElement>();
		}
		_spell.Cost = _cost;
		app.model.characterSheet.spells.Add(_spell);
	}
	
	/// <summary>
	/// Decides whether a hit is cancelled and returns the damage left. Counter damage is summed
	/// first from a trinket roll, room and round modifiers and modifier objects (each rounded up,
	/// so 0.5 counts as 1), and any nonzero total sets dontGoToNextEnemyAttack. The checks run in
	/// order: block-and-counter, one consumable block object, round block, room block count, then a
	/// trinket roll. This runs for any amount, so a positive amount is zeroed the same way.
	/// </summary>
	public float BlockDamage(float _damage)
	{
		var counterAttackDamage = 0;
		counterAttackDamage += app.controller.trinketController.ChanceForCounterAttack();
		counterAttackDamage += app.model.characterSheet.bumboRoomModifiers.counterDamage;
		counterAttackDamage += app.model.characterSheet.bumboRoundModifiers.counterDamage;
		for (var i=0; i<app.model.characterSheet.bumboModifierObjects.Count; i++)
		{
			if (app.model.characterSheet.bumboModifierObjects[i].counterDamage != 0)
			{
				counterAttackDamage += Mathf.CeilToInt(app.model.characterSheet.bumboModifierObjects[i].counterDamage);
			}
		}
		if (counterAttackDamage != 0)
		{
			app.model.dontGoToNextEnemyAttack = true;
		}
		var blockAndCounter = false;
		for (int i=0; i<app.model.characterSheet.bumboModifierObjects.Count; i++)
		{
			if (app.model.characterSheet.bumboModifierObjects[i].blockAndCounter)
			{
				blockAndCounter = true;
				break;
			}
		}
		var blocked = false;
		// A block-and-counter effect takes priority and is not used up here; CounterDamage uses
		// it. Otherwise the first modifier object in list order with blockOnce or block is
		// destroyed and removed, so one hit uses up at most one such object.
		if (!blockAndCounter && app.model.characterSheet.bumboRoomModifiers.blockAndCounter == 0)
		{
			for (int i=0; i<app.model.characterSheet.bumboModifierObjects.Count; i++)
			{
				if (app.model.characterSheet.bumboModifierObjects[i].blockOnce)
				{
					blocked = true;
					app.model.characterSheet.bumboModifierObjects[i].DestroyMe();
					app.model.characterSheet.bumboModifierObjects.RemoveAt(i);
					break;
				}
				else if (app.model.characterSheet.bumboModifierObjects[i].block)
				{
					blocked = true;
					app.model.characterSheet.bumboModifierObjects[i].DestroyMe();
					app.model.characterSheet.bumboModifierObjects.RemoveAt(i);
					break;
				}
			}
		}
		if (blockAndCounter || app.model.characterSheet.bumboRoomModifiers.blockAndCounter > 0)
		{
			_damage = 0;
			app.model.dontGoToNextEnemyAttack = true;
		}
		else if (blocked || app.model.characterSheet.bumboRoundModifiers.block)
		{
			_damage = 0;
		}
		else if (app.model.characterSheet.bumboRoomModifiers.blocks > 0)
		{
			_damage = 0;
			app.model.characterSheet.bumboRoomModifiers.blocks--;
		}
		else if (app.controller.trinketController.BlockChance())
		{
			_damage = 0;
		}
		return _damage;
	}
	
	/// <summary>
	/// Applies a change to the player's hearts, where a negative value is harm. The damage is
	/// scaled by the room multiplier, zeroed by invulnerability, capped and blocked. Then champion
	/// effects, the death check, soul hearts and hit points are handled, and "bumbo.hurt" is sent.
	/// </summary>
	public void TakeDamage(float _damage, Enemy _enemy = null)
	{
		_damage *= app.model.characterSheet.bumboRoomModifiers.damageMultiplier;
		if (app.controller.trinketController.Invulnerable())
		{
			_damage = 0;
		}
		// While a WhiteBelt modifier object exists, any hit larger than one is reduced to one (for
		// example, -2 becomes -1), and the cursed and mana-drain champion effects are skipped.
		var goHeal = app.controller.ModifierObjectExists(SpellName.WhiteBelt);
		if (_damage < -1 && goHeal)
		{
			_damage = -1;
		}
		_damage = BlockDamage(_damage);
		if (_damage < 0)
		{
			if (!goHeal) {
				if (_enemy != null && _enemy.championType == Enemy.ChampionType.Cursed)
				{
					AddCurse(1);
				}
				if (_enemy != null && _enemy.championType == Enemy.ChampionType.ManaDrain)
				{
					_enemy.ManaDrain();
				}
			}
			for (short i=0; i<app.model.enemies.Count; i++)
			{
				app.model.enemies[i].BumboTookDamage();
			}
			// Any hit that gets through clears didntTakeDamage, which takes away the no-damage
			// coin in CalculateReward.
			app.model.didntTakeDamage = false;
		}
		var total = app.model.characterSheet.hitPoints + app.model.characterSheet.soulHearts;
		// A hit that would bring hit points plus soul hearts to zero or below either triggers a
		// trinket's InsteadOfDeath, which returns early with the hearts unchanged, or starts the
		// game over. In the game-over case the code continues and the hearts below are still
		// reduced.
		if (total + _damage <= 0)
		{
			app.view.soundsView.SmallImpact();
			if (app.controller.trinketController.InsteadOfDeath())
			{
				app.view.soundsView.BumboHurt();
				app.Notify ("bumbo.hurt", _enemy);
				return;
			}
			else
			{
				app.view.soundsView.BumboDies();
				app.Notify ("player.killed", this);
				app.controller.eventsController.SetEvent(new GameOverEvent());
			}
		}
		else if (_damage < 0)
		{
			app.view.soundsView.SmallImpact();
			app.view.soundsView.BumboHurt();
		}
		// On floor 0, once the total is at half a heart or less, the hearts are left unchanged.
		if (total > 0.5f || app.model.characterSheet.currentFloor > 0)
		{
			// Soul hearts take the hit first. For example, with 1 soul heart and a hit of -1.5,
			// remaining is -0.5, soul hearts become 0 and hit points lose 0.5. With 2 soul hearts
			// and a hit of -1, soul hearts drop to 1 and hit points are untouched.
			if (_damage < 0 && app.model.characterSheet.soulHearts > 0)
			{
				var remaining = _damage + app.model.characterSheet.soulHearts;
				app.model.characterSheet.soulHearts += _damage;
				if (app.model.characterSheet.soulHearts < 0)
				{
					app.model.characterSheet.soulHearts = 0;
				}
				if (remaining > 0)
				{
					_damage = 0;
				}
				else
				{
					_damage = remaining;
				}
			}
			app.model.characterSheet.hitPoints += _damage;
			app.view.hearts.GetComponent<HealthController>().UpdateHearts();
		}
		app.Notify ("bumbo.hurt", _enemy);
	}
	
	/// <summary>
	/// Works out the counter damage the same way as BlockDamage, plus item damage when a
	/// block-and-counter effect is used up. That can be the first such modifier object, or
	/// otherwise one room charge. It plays the throw and hurts the enemy if the total is positive.
	/// Every path ends the current event exactly once.
	/// </summary>
	public void CounterDamage(Enemy _enemy)
	{
		var damage = 0;
		damage += app.controller.trinketController.ChanceForCounterAttack();
		damage += app.model.characterSheet.bumboRoomModifiers.counterDamage;
		damage += app.model.characterSheet.bumboRoundModifiers.counterDamage;
		for (var i=0; i<app.model.characterSheet.bumboModifierObjects.Count; i++)
		{
			if (app.model.characterSheet.bumboModifierObjects[i].counterDamage != 0)
			{
				damage += Mathf.CeilToInt(app.model.characterSheet.bumboModifierObjects[i].counterDamage);
			}
		}
		var blockAndCounter = false;
		for (int i=0; i<app.model.characterSheet.bumboModifierObjects.Count; i++)
		{
			if (app.model.characterSheet.bumboModifierObjects[i].blockAndCounter)
			{
				app.model.characterSheet.bumboModifierObjects[i].DestroyMe();
				app.model.characterSheet.bumboModifierObjects.RemoveAt(i);
				blockAndCounter = true;
				break;
			}
		}
		if (blockAndCounter)
		{
			damage += app.model.characterSheet.getItemDamage();
		}
		else if (app.model.characterSheet.bumboRoomModifiers.blockAndCounter > 0)
		{
			app.model.characterSheet.bumboRoomModifiers.blockAndCounter--;
			damage += app.model.characterSheet.getItemDamage();
		}
		if (damage > 0)
		{
			// The throw figure takes the hurt figure's place at its x and z, at height 0.36 and
			// scale (2,2,1), and turns through three 0.2s rotations before the hit lands.
			app.view.bumboThrow.gameObject.SetActive(true);
			app.view.bumboThrow.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
			app.view.bumboHurt.gameObject.SetActive(false);
			app.view.bumboThrow.transform.position = new Vector3(app.view.bumboHurt.transform.position.x, 0.36f, app.view.bumboHurt.transform.position.z);
			app.view.bumboThrow.ChangeArm(Block.BlockType.Tutorial, app.model.characterSheet.bumboType);
			var seq = DOTween.Sequence();
			seq.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0, -42f, 0), 0.2f).SetEase(Ease.InOutQuad));
			seq.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0, -245.88f, 0), 0.2f).SetEase(Ease.InOutQuad));
			seq.Append(app.view.bumboThrow.transform.DORotate(new Vector3(0, -235.88f, 0), 0.2f).SetEase(Ease.InOutQuad));
			// The hit goes to the enemy's attackColumn when it overrides its column, and otherwise
			// to its grid x. The hurt figure is restored before EndEvent runs.
			if (_enemy.attackColumnOverride)
			{
				seq.AppendCallback(() => _enemy.Hurt(damage, Enemy.AttackImmunity.SuperAttack, null, _enemy.attackColumn));
			}
			else
			{
				seq.AppendCallback(() => _enemy.Hurt(damage, Enemy.AttackImmunity.SuperAttack, null, _enemy.position.x));
			}
			seq.AppendCallback(() => {app.view.bumboThrow.gameObject.SetActive(false);})
				.AppendCallback(() => {app.view.bumboHurt.gameObject.SetActive(true);})
				.OnComplete(() => app.controller.eventsController.EndEvent());
		}
		else
		{
			app.controller.eventsController.EndEvent();
		}
	}
	
	/// <summary>
	/// Builds the 3x3 battlefield and spawns enemies from two grids. Positions are added row by
	/// row, so battlefieldPositionIndex[x,y] is y*3+x; for example, (2,1) maps to 5.
	/// battlefieldEffects is kept parallel to the positions with one EmptyBFEffect per cell. Mirror
	/// enemies are paired at the end.
	/// </summary>
	public void CreateEnemies(EnemyName[,] _ground_enemies, EnemyName[,] _air_enemies)
	{
		app.model.aiModel.roomWidth = 3;
		app.model.aiModel.roomHeight = 3;
		app.model.aiModel.battlefieldPositionIndex = new int[app.model.aiModel.roomWidth, app.model.aiModel.roomHeight];
		app.model.aiModel.battlefieldPositions.Clear();
		app.model.aiModel.battlefieldEffects.Clear();
		for (var j=0; j<app.model.aiModel.roomHeight; j++)
		{
			for (var i=0; i<app.model.aiModel.roomWidth; i++)
			{
				app.model.aiModel.battlefieldPositions.Add(new BattlefieldPosition(i, j, app.model.aiModel.roomWidth, app.model.aiModel.roomHeight));
				app.model.aiModel.battlefieldEffects.Add(new EmptyBFEffect());
				app.model.aiModel.battlefieldPositionIndex[i, j] = app.model.aiModel.battlefieldPositions.Count - 1;
			}
		}
		
		for (short i=0; i<app.model.aiModel.roomWidth; i++)
		{
			for (short j=0; j<app.model.aiModel.roomHeight; j++)
			{
				// Grid [j,i] spawns at x = j, y = 2 - i, so entry [0,2] lands at (0,0). Ground and
				// air entries for the same cell can both spawn.
				if (_ground_enemies[j, i] != EnemyName.None)
				{
					app.model.enemies.Add(PoolManager.Pools["Enemies"].Spawn
						(_ground_enemies[j, i].ToString(), new Vector3(0.0f, 0.0f, 0.0f),
										Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))).GetComponent<Enemy>());
					app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(j, 2 - i, 3, 3, false);
					app.model.enemies[app.model.enemies.Count - 1].ChangeOwnership(j, 2 - i, app.model.enemies[app.model.enemies.Count - 1].gameObject);
					app.model.enemies[app.model.enemies.Count - 1].Init();
					// A nonzero health on the prefab, as set from enemyinfo.txt, replaces the
					// spawned enemy's health after Init.
					if (app.model.enemyModel.enemies[app.model.enemyModel.enemyNames[_ground_enemies[j, i].ToString()]].GetComponent<Enemy>().health != 0.0f)
					{
						app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().health = app.model.enemyModel.enemies[app.model.enemyModel.enemyNames[_ground_enemies[j, i].ToString()]].GetComponent<Enemy>().health;
					}
					app.model.enemies[app.model.enemies.Count - 1].enemyName = _ground_enemies[j, i];
				}
				if (_air_enemies[j, i] != EnemyName.None)
				{
					app.model.enemies.Add(PoolManager.Pools["Enemies"].Spawn
						(_air_enemies[j, i].ToString(), new Vector3(0.0f, 0.0f, 0.0f),
										Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))).GetComponent<Enemy>());
					app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(j, 2 - i, 3, 3, false);
					app.model.enemies[app.model.enemies.Count - 1].ChangeOwnership(j, 2 - i, app.model.enemies[app.model.enemies.Count - 1].gameObject);
					app.model.enemies[app.model.enemies.Count - 1].Init();
					if (app.model.enemyModel.enemies[app.model.enemyModel.enemyNames[_air_enemies[j, i].ToString()]].GetComponent<Enemy>().health != 0.0f)
					{
						app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().health = app.model.enemyModel.enemies[app.model.enemyModel.enemyNames[_air_enemies[j, i].ToString()]].GetComponent<Enemy>().health;
					}
					app.model.enemies[app.model.enemies.Count - 1].enemyName = _air_enemies[j, i];
				}
			}
		}
		
		PairMirrors();
	}
	
	/// <summary>
	/// Builds the same 3x3 battlefield, then fills it from the current room's layout, or with the
	/// boss for a boss room. With _load_from_current_layout set, the existing
	/// currentRoomEnemyLayout is reused as it is.
	/// </summary>
	public void CreateEnemies(bool _load_from_current_layout = false)
	{
		app.model.aiModel.roomWidth = 3;
		app.model.aiModel.roomHeight = 3;
		app.model.aiModel.battlefieldPositionIndex = new int[app.model.aiModel.roomWidth, app.model.aiModel.roomHeight];
		app.model.aiModel.battlefieldPositions.Clear();
		app.model.aiModel.battlefieldEffects.Clear();
		for (var j=0; j<app.model.aiModel.roomHeight; j++)
		{
			for (var i=0; i<app.model.aiModel.roomWidth; i++)
			{
				app.model.aiModel.battlefieldPositions.Add(new BattlefieldPosition(i, j, app.model.aiModel.roomWidth, app.model.aiModel.roomHeight));
				app.model.aiModel.battlefieldEffects.Add(new EmptyBFEffect());
				app.model.aiModel.battlefieldPositionIndex[i, j] = app.model.aiModel.battlefieldPositions.Count - 1;
			}
		}

		if (app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Boss)
		{
			if (!_load_from_current_layout)
			{
				// Only unvisited rooms roll a layout. Revisits reuse the stored enemyLayout id.
				if (!app.model.mapModel.currentRoom.visited)
				{
					var layout = 0;
					// Picks a layout list with fallbacks. Difficulty 0, or both normal and hard
					// empty, uses easy. Difficulty 1 with normal available, or any case with hard
					// empty, uses normal. The rest use hard. For example, difficulty 1 with normal
					// empty and hard filled draws from hard.
					if (app.model.mapModel.currentRoom.difficulty == 0 || (app.model.mapModel.layouts["normal"].Count == 0 && app.model.mapModel.layouts["hard"].Count == 0))
					{
						layout = app.model.mapModel.layouts["easy"][Random.Range(0, app.model.mapModel.layouts["easy"].Count)];
					}
					else if ((app.model.mapModel.currentRoom.difficulty == 1 && app.model.mapModel.layouts["normal"].Count > 0) || app.model.mapModel.layouts["hard"].Count == 0)
					{
						layout = app.model.mapModel.layouts["normal"][Random.Range(0, app.model.mapModel.layouts["normal"].Count)];
					}
					else
					{
						layout = app.model.mapModel.layouts["hard"][Random.Range(0, app.model.mapModel.layouts["hard"].Count)];
					}
					app.model.mapModel.currentRoom.enemyLayout = layout;
				}
				app.model.mapModel.currentRoomEnemyLayout = app.model.mapModel.roomData[app.model.mapModel.currentRoom.enemyLayout];
			}
			for (short i=0; i<3; i++)
			{
				for (short j=0; j<3; j++)
				{
					// Layout row i, column j spawns at x = j, y = 2 - i. An entry spawns only when
					// the enemy model's type matches its grid, ground or flying.
					if (app.model.mapModel.currentRoomEnemyLayout.groundEnemies[i][j] != EnemyName.None
					    && app.model.enemyModel.enemies[app.model.mapModel.currentRoomEnemyLayout.groundEnemies[i][j]].enemyType == Enemy.EnemyType.Ground)
					{
						app.model.enemies.Add(PoolManager.Pools["Enemies"].Spawn
							(app.model.mapModel.currentRoomEnemyLayout.groundEnemies[i][j].ToString(), new Vector3(0.0f, 0.0f, 0.0f),
											Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))).GetComponent<Enemy>());
						app.model.enemies[app.model.enemies.Count - 1].enemyName = app.model.mapModel.currentRoomEnemyLayout.groundEnemies[i][j];
						app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(j, 2 - i, 3, 3, false);
						app.model.enemies[app.model.enemies.Count - 1].ChangeOwnership(j, 2 - i, app.model.enemies[app.model.enemies.Count - 1].gameObject);
						app.model.enemies[app.model.enemies.Count - 1].Init();
					}
					if (app.model.mapModel.currentRoomEnemyLayout.airEnemies[i][j] != EnemyName.None
					    && app.model.enemyModel.enemies[app.model.mapModel.currentRoomEnemyLayout.airEnemies[i][j]].enemyType == Enemy.EnemyType.Flying)
					{
						app.model.enemies.Add(PoolManager.Pools["Enemies"].Spawn
							(app.model.mapModel.currentRoomEnemyLayout.airEnemies[i][j].ToString(), new Vector3(0.0f, 0.0f, 0.0f),
											Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))).GetComponent<Enemy>());
						app.model.enemies[app.model.enemies.Count - 1].enemyName = app.model.mapModel.currentRoomEnemyLayout.airEnemies[i][j];
						app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(j, 2 - i, 3, 3, false);
						app.model.enemies[app.model.enemies.Count - 1].ChangeOwnership(j, 2 - i, app.model.enemies[app.model.enemies.Count - 1].gameObject);
						app.model.enemies[app.model.enemies.Count - 1].Init();
					}
				}
			}
		}
		else if (app.view.bosses.Length > 0)
		{
			//debug stuff off the bat
			if (app.model.useDebugBoss)
			{
				app.model.bossName = app.model.debugBoss;
			}
			#region
			// The boss is the boss view whose name matches bossName; when several match, the last
			// one added is used.
			for (var i=0; i<app.view.bosses.Length; i++)
			{
				if (app.view.bosses[i].bossName == app.model.bossName)
				{
					app.model.enemies.Add(app.view.bosses[i]);
				}
			}
			#endregion
			app.model.enemies[app.model.enemies.Count - 1].gameObject.SetActive(true);
			short position = 0;
			// Gizzarda and Pyre sit one row back at (1,1), and a Stone enemy is placed in front of
			// them at (1,0). Other bosses sit at (1,0).
			if (app.model.bossName == BossName.Gizzarda || app.model.bossName == BossName.Pyre)
			{
				position = 1;
			}
			app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(1, position, 3, 3, false);
			app.model.enemies[app.model.enemies.Count - 1].GetComponent<Boss>().ChangeOwnership(1, position);
			app.model.enemies[app.model.enemies.Count - 1].SendMessage("Init");
			if (position != 0)
			{
				app.model.enemies.Add(PoolManager.Pools["Enemies"].Spawn("Stone", new Vector3(0.0f, 0.0f, 0.0f), 
						Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f))).GetComponent<Enemy>());
				app.model.enemies[app.model.enemies.Count - 1].enemyName = EnemyName.Stone;
				app.model.enemies[app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition(1, 0, 3, 3, false);
				app.model.enemies[app.model.enemies.Count - 1].ChangeOwnership(1, 0, app.model.enemies[app.model.enemies.Count - 1].gameObject);
				app.model.enemies[app.model.enemies.Count - 1].Init();
			}
		}
		
		PairMirrors();
	}
	
	/// <summary>
	/// Rolls whether one enemy becomes a champion. The chance is the floor's entry in {0, 0.05,
	/// 0.1, 0.15, 0.2} times a multiplier that each trinket's ChampionChance lowers. For example,
	/// floor 3 with one trinket giving 0.5 gives 0.075. Boss rooms never roll, and currentFloor
	/// must be from 0 to 4.
	/// </summary>
	public void MakeAChampion()
	{
		var levels = new float[5] {0f, 0.05f, 0.1f, 0.15f, 0.2f};
		var multiplier = 1.0f;

		for (int i=0; i<app.model.characterSheet.trinkets.Count; i++)
		{
			multiplier -= GetTrinket(i).ChampionChance();
		}
		
		if (app.model.mapModel.currentRoom.roomType != MapRoom.RoomType.Boss && Random.Range(0.0f, 1.0f) < levels[app.model.characterSheet.currentFloor] * multiplier)
		{
			var candidates = new List<Enemy>();
			for (short i=0; i<app.model.enemies.Count; i++)
			{
				if (app.model.enemies[i].alive && app.model.enemies[i].championType == Enemy.ChampionType.None)
				{
					candidates.Add(app.model.enemies[i]);
				}
			}
			if (candidates.Count > 0)
			{
				var i = Random.Range(0, candidates.Count);
				// The champion type is a random value from 1 to 9, because the upper bound is
				// exclusive, so value 0 (None) is never chosen. The enemy is then initialised
				// again.
				var type = (Enemy.ChampionType) Random.Range(1, 10);
				candidates[i].SetChampion(type);
				candidates[i].Init();
			}
		}
	}

	/// <summary>
	/// True on a random ambush. The chance is the floor's entry in {0, 0, 0.05, 0.10, 0.15} times a
	/// multiplier that each trinket's AmbushChance lowers, so floors 0 and 1 never ambush.
	/// </summary>
	public bool Ambush()
	{
		var levels = new float[5] { 0f, 0f, 0.05f, 0.10f, 0.15f };
		var multiplier = 1.0f;
		
		for (int i=0; i<app.model.characterSheet.trinkets.Count; i++)
		{
			multiplier -= GetTrinket(i).AmbushChance();
		}

		return (Random.Range(0.0f, 1.0f) < levels[app.model.characterSheet.currentFloor] * multiplier);
	}
	
	/// <summary>
	/// Pairs mirror enemies with opposite facing. The first one in the list is paired with a random
	/// match that faces the other way, a coin flip decides which of the two is real, and both leave
	/// the list. A mirror with no match is dropped unpaired. For example, facings L, L, R pair the
	/// first L with R and leave the second L alone.
	/// </summary>
	public void PairMirrors()
	{
		var mirrorList = new List<MirrorHauntEnemy>();
		mirrorList.AddRange(FindObjectsOfType<MirrorHauntEnemy>());
		while (mirrorList.Count > 1)
		{
			var matches = new List<int>();
			for (int i=1; i<mirrorList.Count; i++)
			{
				if (mirrorList[i].facing != mirrorList[0].facing)
				{
					matches.Add(i);
				}
			}
			if(matches.Count > 0)
			{
				var chosen = matches[Random.Range(0, matches.Count)];
				mirrorList[chosen].pair = mirrorList[0];
				mirrorList[0].pair = mirrorList[chosen];
				if (Random.Range(0.0f, 1.0f) < 0.5f)
				{
					mirrorList[0].real = true;
					mirrorList[chosen].real = false;
				}
				else
				{
					mirrorList[0].real = false;
					mirrorList[chosen].real = true;
				}
				mirrorList.RemoveAt(chosen);
			}
			mirrorList.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// Scans a column from the highest row down, so the first hit is the nearest row. At each cell
	/// the air occupant is checked before the ground one. Passthrough enemies are skipped, and
	/// alive is not checked.
	/// </summary>
	public Transform ClosestEnemy(int _column)
	{
		for (var i=app.model.aiModel.roomHeight - 1; i>=0; i--)
		{
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air != null
			    && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.GetComponent<Enemy>().passthrough)
			{
				return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.transform;
			}
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground != null
			    && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.GetComponent<Enemy>().passthrough)
			{
				return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.transform;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same test as ClosestEnemy, but on the highest row only.
	/// </summary>
	public Transform ClosestEnemyInFirstRow(int _column)
	{
		var i = app.model.aiModel.roomHeight - 1;
		if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air != null
		    && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.GetComponent<Enemy>().passthrough)
		{
			return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.transform;
		}
		if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground != null
		    && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.GetComponent<Enemy>().passthrough)
		{
			return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.transform;
		}
		return null;
	}
	
	/// <summary>
	/// Scans from row 0 upward for the first live, non-passthrough enemy. A ground occupant named
	/// Shit counts even when it is not alive.
	/// </summary>
	public Transform FurthestEnemy(int _column)
	{
		for (var i=0; i<=app.model.aiModel.roomHeight - 1; i++)
		{
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air != null && app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.GetComponent<Enemy>().alive
			    && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.GetComponent<Enemy>().passthrough)
			{
				return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.transform;
			}
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground != null)
			{
				if ((app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.GetComponent<Enemy>().alive || app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.GetComponent<Enemy>().enemyName == EnemyName.Shit)
				    && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.GetComponent<Enemy>().passthrough)
				{
					return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.transform;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Lists every non-passthrough occupant of a column from row 0 upward, air before ground in
	/// each cell, without checking alive.
	/// </summary>
	public Transform[] EnemyColumn(int _column)
	{
		var enemies = new List<Transform>();
		for (var i=0; i<=app.model.aiModel.roomHeight - 1; i++)
		{
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air != null && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.GetComponent<Enemy>().passthrough)
			{
				enemies.Add(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_air.transform);
			}
			if (app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground != null && !app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.GetComponent<Enemy>().passthrough)
			{
				enemies.Add(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_column, i]].owner_ground.transform);
			}
		}
		return enemies.ToArray();
	}
	
	/// <summary>
	/// Adds to the current action points. A positive gain gets one more if a trinket grants
	/// ExtraMoveOnGain, and the result is clamped to 0 to 9. For example, 8 + 2 with that trinket
	/// gives 11, clamped to 9.
	/// </summary>
	public void ModifyActionPoint(int _modifier)
	{
		app.model.actionPoints += (short) _modifier;
		if (_modifier > 0 && app.controller.trinketController.ExtraMoveOnGain())
		{
			app.model.actionPoints ++;
		}
		if (app.model.actionPoints < 0)
		{
			app.model.actionPoints = 0;
		}
		if (app.model.actionPoints > 9)
		{
			app.model.actionPoints = 9;
		}
		app.view.actionPoints.SetActionPoints(app.model.actionPoints);
		app.view.IOSActionPoints.GetComponent<TextMeshPro>().text = app.model.actionPoints + string.Empty;
	}
	
	/// <summary>
	/// Sets the turn's action points to dexterity plus trinket bonuses, round and room modifiers
	/// and the pending actionPointModifier. The modifier is used up here. Any total of zero or less
	/// becomes 1, and there is no upper clamp on this path. For example, dexterity 3 with one lost
	/// move gives 2.
	/// </summary>
	public void ResetActionPoints()
	{
		app.model.actionPoints = (short) app.model.characterSheet.getDex();
		for (short i=0; i<app.model.characterSheet.trinkets.Count; i++)
		{
			app.model.actionPoints += (short) GetTrinket(i).AddToDex();
		}
		app.model.actionPoints += (short) app.model.characterSheet.bumboRoundModifiers.actionPoints;
		app.model.actionPoints += (short) app.model.characterSheet.bumboRoomModifiers.actionPoints;
		app.model.actionPoints += app.model.actionPointModifier;
		app.model.actionPointModifier = 0;
		if (app.model.actionPoints <= 0)
		{
			app.model.actionPoints = 1;
		}
		app.view.actionPoints.SetActionPoints(app.model.actionPoints);
		if (app.model.iOS)
		{
			app.view.IOSActionPoints.GetComponent<TextMeshPro>().text = app.model.actionPoints + string.Empty;
		}
	}
	
	/// <summary>
	/// Slides the side GUI one unit right over 0.5s and deactivates it only when the slide
	/// finishes.
	/// </summary>
	public void HideGUI()
	{
		app.view.sideGUI.transform.DOLocalMove(app.model.sideGUIPosition + new Vector3(1.0f, 0.0f, 0.0f), 0.5f).OnComplete(() => app.view.sideGUI.SetActive(false));
		HideAllSpellReady();
	}
	
	/// <summary>
	/// If the panel is already showing, it refreshes right away: the end-turn sign with no action
	/// points left, otherwise spell readiness. If it is hidden, it slides the panel in first and
	/// refreshes afterwards, except during SpellModifyEvent, TrinketReplaceEvent and
	/// CupGameResultEvent.
	/// </summary>
	public void ShowGUI()
	{
		if (app.view.sideGUI.activeSelf)
		{
			if (app.model.actionPoints <= 0)
			{
				app.controller.ShowEndTurnSign();
			}
			else
			{
				app.controller.SetActiveSpells();
			}
		}
		else
		{
			app.view.sideGUI.SetActive(true);
			var seq = DOTween.Sequence();
			seq
				.Append(app.view.sideGUI.transform.DOLocalMove(app.model.sideGUIPosition, 0.5f));
			if (app.model.bumboEvent.GetType().ToString() != "SpellModifyEvent"
			    && app.model.bumboEvent.GetType().ToString() != "TrinketReplaceEvent"
			    && app.model.bumboEvent.GetType().ToString() != "CupGameResultEvent")
			{
				if (app.model.actionPoints <= 0)
				{
					seq.AppendCallback(() => app.controller.ShowEndTurnSign());
				}
				else
				{
					seq.AppendCallback(() => app.controller.SetActiveSpells());
				}
			}
		}
	}
	
	public void RemoveMapCoin(int _index)
	{
		app.model.mapModel.currentRoom.coins[_index] = false;
	}
	
	/// <summary>
	/// Coins for clearing a room. The base is 12 for a boss and 2 otherwise. A luck roll adds 1
	/// with chance luck times 0.1, and trinkets add extra coins. A no-damage room adds 1, and
	/// starting and ending at half a heart adds 1. Each reward multiplier step adds 1 to 3, a
	/// double-reward trinket adds 2, and unlock 7 takes 1 away. For example, a normal room with no
	/// damage taken and nothing else gives 3.
	/// </summary>
	public int CalculateReward()
	{
		var reward = app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss ? 12 : 2;
		var extra = app.model.characterSheet.getLuck() * 0.1f > Random.Range(0f, 1f) ? 1 : 0;
		extra += app.controller.trinketController.ExtraCoins();
			if (app.model.didntTakeDamage)
			{
				extra++;
			}
			if (app.model.startWithHalfHeart && app.model.endWithHalfHeart)
			{
				extra++;
			}
			var rewardMultiplier = app.model.characterSheet.bumboRoomModifiers.rewardMultiplier;
			for (var i=0; i<rewardMultiplier; i++)
			{
				extra += UnityEngine.Random.Range(1, 4);
			}
		var total = reward + extra + (app.controller.trinketController.DoubleReward() ? 2 : 0);
		if (app.model.progression.unlocks[7])
		{
			total--;
		}
		return total;
	}
	
	public void ShowReward(int _amount)
	{
		SpawnCoins(_amount);
	}
	
	/// <summary>
	/// Returns every reward to the "Pool" pool and empties the caller's list.
	/// </summary>
	public void RemoveRewards(List<GameObject> _rewards)
	{
		while (_rewards.Count > 0)
		{
			PoolManager.Pools["Pool"].Despawn(_rewards[0].transform);
			_rewards.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// Coins never drop below zero.
	/// </summary>
	public void ModifyCoins(int _amount)
	{
		app.model.characterSheet.coins += _amount;
		if (app.model.characterSheet.coins < 0)
		{
			app.model.characterSheet.coins = 0;
		}
		UpdateCoins();
	}
	
	/// <summary>
	/// Rebinds the coin counter from the GUI camera if the reference was lost, for example after a
	/// new GUI camera was created.
	/// </summary>
	public void UpdateCoins()
	{
		if (app.view.coinCount == null)
		{
			app.view.coinCount = app.view.GUICamera.GetComponent<GUISide>().moneyCount;
		}
		app.view.coinCount.GetComponent<TextMeshPro>().text = app.model.characterSheet.coins + string.Empty;
	}

	/// <summary>
	/// On iOS, showing spells shifts the camera to the offset view, turns blockBlock on and slides
	/// the return button 0.175 right. IOSHideGUI undoes each step.
	/// </summary>
	public void IOSShowGUI()
	{
		app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Offset);
		app.controller.ShowGUI();
		app.view.blockBlock.SetActive(true);
		app.view.sideGUIIOSReturn.transform.DOLocalMove(app.model.sideGUIReturnPosition + new Vector3(0.175f, 0, 0), 0.5f);
	}
	
	public void IOSHideGUI()
	{
		app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full);
		app.controller.HideGUI();
		app.view.blockBlock.SetActive(false);
		app.view.sideGUIIOSReturn.transform.DOLocalMove(app.model.sideGUIReturnPosition, 0.5f);
	}
	
	/// <summary>
	/// Clears the four fake-trinket slots, so GetTrinket reads the real trinkets until
	/// trinketIsFake is set again. In uncleared combat rooms (encounter, boss or start), each
	/// trinket then runs ChangeTrinket with its index before the GUI is redrawn.
	/// </summary>
	public void PrestartRoom()
	{
		print ("prestarting room");
		app.model.trinketIsFake = new bool[4];
		app.model.fakeTrinkets = new TrinketElement[4];
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start)
		{
			//change trinkets
			if (!app.model.mapModel.currentRoom.cleared)
			{
				for (short i=0; i<app.model.characterSheet.trinkets.Count; i++)
				{
					app.model.characterSheet.trinkets[i].ChangeTrinket(i);
				}
			}
		}
		app.controller.UpdateTrinkets();
	}
	
	/// <summary>
	/// In uncleared combat rooms, every trinket and the hidden trinket run their room-start hook,
	/// and mana is then redrawn and clamped by adding zero.
	/// </summary>
	public void StartRoomWithTrinkets()
	{
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start)
		{
			if (!app.model.mapModel.currentRoom.cleared)
			{
				for (short i=0; i<app.model.characterSheet.trinkets.Count; i++)
				{
					GetTrinket(i).StartRoom();
				}
				app.model.characterSheet.hiddenTrinket.StartRoom();
				UpdateMana(new short[6] { 0, 0, 0, 0, 0, 0 });
			}
		}
	}
	
	/// <summary>
	/// Same as the room hook, but the hidden trinket gets no round-start call here, while
	/// EndRoundWithTrinkets does call it.
	/// </summary>
	public void StartRoundWithTrinkets()
	{
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start)
		{
			if (!app.model.mapModel.currentRoom.cleared)
			{
				for (short i=0; i<app.model.characterSheet.trinkets.Count; i++)
				{
					GetTrinket(i).StartRound();
				}
				UpdateMana(new short[6] { 0, 0, 0, 0, 0, 0 });
			}
		}
	}
	
	public void EndRoundWithTrinkets()
	{
		if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss
		    || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start)
		{
			if (!app.model.mapModel.currentRoom.cleared)
			{
				for (short i=0; i<app.model.characterSheet.trinkets.Count; i++)
				{
					GetTrinket(i).EndRound();
				}
				app.model.characterSheet.hiddenTrinket.EndRound();
				UpdateMana(new short[6] { 0, 0, 0, 0, 0, 0 });
			}
		}
	}
	
	/// <summary>
	/// Fills the dictionary, then draws four GUI trinket slots. Each filled slot gets its own copy
	/// of the material for its category and texture page, its icon offset and, for Use trinkets, a
	/// uses count. Empty slots get page 0 of the None material. Stats are redrawn afterwards.
	/// </summary>
	public void UpdateTrinkets()
	{
		app.model.trinketModel.FillDictionary();
		for (var i=0; i<4; i++)
		{
			if (i < app.model.characterSheet.trinkets.Count)
			{
				var trinket = GetTrinket(i);
				app.view.GUICamera.GetComponent<GUISide>().trinkets[i].GetComponent<MeshRenderer>().material = new Material(app.model.trinketModel.trinketMaterial[trinket.Category][trinket.texturePage]);
				app.view.GUICamera.GetComponent<GUISide>().trinkets[i].GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", trinket.IconPosition);
				app.view.GUICamera.GetComponent<GUISide>().trinketUses[i].SetActive(app.model.characterSheet.trinkets[i].Category == TrinketElement.TrinketCategory.Use);
				if (app.model.characterSheet.trinkets[i].Category == TrinketElement.TrinketCategory.Use)
				{
					app.view.GUICamera.GetComponent<GUISide>().trinketUsesCount[i].text = app.model.characterSheet.trinkets[i].uses + string.Empty;
				}
			}
			else
			{
				app.view.GUICamera.GetComponent<GUISide>().trinkets[i].GetComponent<MeshRenderer>().material = new Material(app.model.trinketModel.trinketMaterial[TrinketElement.TrinketCategory.None][0]);
				app.view.GUICamera.GetComponent<GUISide>().trinketUses[i].SetActive(false);
			}
		}
		UpdateStats();
	}
	
	/// <summary>
	/// Returns the fake trinket when the slot is flagged fake, and otherwise the sheet's trinket.
	/// The index must be from 0 to 3 to fit the flag arrays.
	/// </summary>
	public TrinketElement GetTrinket(int _index)
	{
		return app.model.trinketIsFake[_index] ? app.model.fakeTrinkets[_index] : app.model.characterSheet.trinkets[_index];
	}

	public void UpdateStats()
	{
		app.view.statsView.SetLevels(
			app.model.characterSheet.getPuzzleDamage(),
			app.model.characterSheet.getItemDamage(),
			app.model.characterSheet.getDex(),
			app.model.characterSheet.getLuck());
	}
	
	/// <summary>
	/// Detaches a puzzle tile, resets its scale and wild uses and, unless it is a wild tile, sets
	/// the _Blend1 value of the first material on its first child to zero.
	/// </summary>
	public void ResetTile(GameObject _tile)
	{
		_tile.transform.SetParent(null);
		_tile.transform.localScale = Vector3.one;
		_tile.GetComponent<Block>().wildUses = 0;
		if (_tile.GetComponent<Block>().block_type != Block.BlockType.Wild)
		{
			_tile.transform.GetChild(0).GetComponent<MeshRenderer>().materials[0].SetFloat("_Blend1", 0.0f);
		}
	}

	/// <summary>
	/// Switches the room light to the end-turn scheme over 0.25s, shows the sign and refreshes
	/// spells. ShowSpellReady shows banners only during IdleEvent.
	/// </summary>
	public void ShowEndTurnSign()
	{
		app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.EndTurn, .25f);
		app.view.endTurnView.ShowSign();
		SetActiveSpells(false, false);
		ShowSpellReady(false);
	}
	
	public void HideEndTurnSign()
	{
		app.view.puzzle.SetBlocksActive(true);
		app.view.endTurnView.HideSign();
		HideAllSpellReady();
	}

	/// <summary>
	/// Boss pools are indexed by floor. Floors 1 to 3 each offer three bosses, floor 4 only Bygone,
	/// and floor 0's pool is empty. One boss is drawn at random from the current floor's pool.
	/// </summary>
	public void ChooseBoss()
	{
		var bossNames = new List<BossName[]>();
		bossNames.Add(new BossName[0]);
		bossNames.Add(new BossName[3] {BossName.Loaf, BossName.Duke, BossName.Peeper});
		bossNames.Add(new BossName[3] {BossName.Dusk, BossName.Gibs, BossName.ShyGal});
		bossNames.Add(new BossName[3] {BossName.Pyre, BossName.Gizzarda, BossName.Sangre});
		bossNames.Add(new BossName[1] {BossName.Bygone});
		
		app.model.availableBossName = bossNames[app.model.characterSheet.currentFloor];
		app.model.bossName = app.model.availableBossName[UnityEngine.Random.Range(0, app.model.availableBossName.Length)];
	}
	
	/// <summary>
	/// Links the CharacterSheet already in the scene, or creates a new run from the Resources
	/// prefab. The four fake-trinket slots are cleared either way.
	/// </summary>
	public void AddCharacterSheet()
	{
		app.model.trinketIsFake = new bool[4];
		app.model.fakeTrinkets = new TrinketElement[4];
		app.model.characterSheet = FindObjectOfType<CharacterSheet>();
		if (app.model.characterSheet == null)
		{
			app.model.characterSheet = ((GameObject) Instantiate(Resources.Load("Character Sheet"))).GetComponent<CharacterSheet>();
			// The bumbo type comes from the BUMBO_TYPE preference unless the sheet overrides it.
			// The tutorial preference wins over both: it forces floor 0 and TheBrave and clears
			// the preference, so it applies only once.
			if (!app.model.characterSheet.overrideBumbo)
			{
				app.model.characterSheet.bumboType = (CharacterSheet.BumboType) PlayerPrefs.GetInt("BUMBO_TYPE");							
			}
			if (PlayerPrefs.GetInt("BUMBO_TUTORIAL") == 1)
			{
				PlayerPrefs.SetInt("BUMBO_TUTORIAL", 0);
				app.model.characterSheet.currentFloor = 0;
				app.model.characterSheet.bumboType = CharacterSheet.BumboType.TheBrave;
			}
			else
			{
				app.model.characterSheet.currentFloor = 1;
				if (app.model.pax)
				{
					app.view.timerView.active = true;
					DontDestroyOnLoad(app.view.timerView.gameObject);
				}
			}
			app.model.characterSheet.bumboBaseInfo = new BumboObject(app.model.characterSheet.bumboList[(int) app.model.characterSheet.bumboType]);
			// Eden starts from fixed base stats and then gets four random points. Hit points plus
			// soul hearts are capped at 6, and each other stat at 5. A draw that hits a cap is
			// retried. For example, draws 0, 2, 2, 5 give 2 hit points, item damage 3 and
			// dexterity 3.
			if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
			{
				app.model.characterSheet.bumboBaseInfo.hitPoints = 1;
				app.model.characterSheet.bumboBaseInfo.soulHearts = 0;
				app.model.characterSheet.bumboBaseInfo.itemDamage = 1;
				app.model.characterSheet.bumboBaseInfo.luck = 0;
				app.model.characterSheet.bumboBaseInfo.puzzleDamage = 1;
				app.model.characterSheet.bumboBaseInfo.dexterity = 2;
				
				//get random stats totaling 4
				short count = 4;
				while (count > 0)
				{
					switch (Random.Range(0, 6))
					{
					case 0:
						if (app.model.characterSheet.bumboBaseInfo.hitPoints + app.model.characterSheet.bumboBaseInfo.soulHearts < 6)
						{
							app.model.characterSheet.bumboBaseInfo.hitPoints++;
							count--;
						}
						break;
					case 1:
						if (app.model.characterSheet.bumboBaseInfo.hitPoints + app.model.characterSheet.bumboBaseInfo.soulHearts < 6)
						{
							app.model.characterSheet.bumboBaseInfo.soulHearts++;
							count--;
						}
						break;
					case 2:
						if (app.model.characterSheet.bumboBaseInfo.itemDamage < 5)
						{
							app.model.characterSheet.bumboBaseInfo.itemDamage++;
							count--;
						}
						break;
					case 3:
						if (app.model.characterSheet.bumboBaseInfo.luck < 5)
						{
							app.model.characterSheet.bumboBaseInfo.luck++;
							count--;
						}
						break;
					case 4:
						if (app.model.characterSheet.bumboBaseInfo.puzzleDamage < 5)
						{
							app.model.characterSheet.bumboBaseInfo.puzzleDamage++;
							count--;
						}
						break;
					case 5:
						if (app.model.characterSheet.bumboBaseInfo.dexterity < 5)
						{
							app.model.characterSheet.bumboBaseInfo.dexterity++;
							count--;
						}
						break;
					}
				}
			}
			app.model.characterSheet.coins = 0;
			app.model.characterSheet.bumboRoomModifiers.Reset();
			app.model.characterSheet.bumboRoundModifiers.Reset();
			ResetRoundModifierObjects();
			ResetRoomModifierObjects();
			UpdateCoins();
			// getHitPoints is read before soul hearts are copied from the base info, and the value
			// is then stored as hit points.
			int placeholder = app.model.characterSheet.getHitPoints();
			app.model.characterSheet.soulHearts = app.model.characterSheet.bumboBaseInfo.soulHearts;
			app.model.characterSheet.hitPoints = (short) placeholder;
			print ("created new character sheet");
		}
		else
		{
			print ("had old character sheet");
		}
		app.view.deadBumboPicView.SetPic(app.model.characterSheet.bumboType);
		app.view.bumboHurt.TurnOnAnticipate();
	}
	
	/// <summary>
	/// Turns up to _amount random non-curse puzzle blocks into curse blocks, each at its own grid
	/// position. It stops early when fewer blocks are available.
	/// </summary>
	public void AddCurse(int _amount)
	{
		var available = new List<Block>();
		for(short i=0; i<app.view.puzzle.height; i++)
		{
			for(short j=0; j<app.view.puzzle.width; j++)
			{
				if (app.view.puzzle.blocks[j, i].GetComponent<Block>().block_type != Block.BlockType.Curse)
				{
					available.Add(app.view.puzzle.blocks[j, i].GetComponent<Block>());
				}
			}
		}
		while (available.Count > 0 && _amount > 0)
		{
			var i = Random.Range(0, available.Count);
			available[i].Despawn();
			app.view.puzzle.setBlock(Block.BlockType.Curse, (short) available[i].position.x, (short) available[i].position.y);
			available.RemoveAt(i);
			_amount--;
		}
	}
	
	/// <summary>
	/// Spreads the coin spawns over a quarter second, so 4 coins appear at 0, 0.0625, 0.125 and
	/// 0.1875s. The balance is credited with the full amount in one separate callback, whatever the
	/// number of visual coins.
	/// </summary>
	public void SpawnCoins(int _amount)
	{
		var part = 0.0f;
		for (var i=0; i<_amount; i++)
		{
			var seq = DOTween.Sequence();
				seq.AppendInterval(part)
					.AppendCallback(() => SpawnCoin());
				part += 0.25f / _amount;
		}
		
		Sequence creditSequence = DOTween.Sequence();
		creditSequence.AppendCallback(() => ModifyCoins(_amount));
	}
	
	public void SpawnCoin()
	{
		var coin = Instantiate(app.view.coinTemplateView.gameObject).GetComponent<CoinView>();
		coin.gameObject.SetActive(true);
		coin.Init();
	}
	
	/// <summary>
	/// Hides all six notification panels first, so only the panel for the given type is shown.
	/// </summary>
	public void GUINotification(string _text, GUINotificationView.NotifyType _type, SpellElement _spell, bool _hide = true)
	{
		HideNotifications();
		switch (_type)
		{
		case GUINotificationView.NotifyType.Enemies:
			app.view.GUICamera.GetComponent<GUISide>().enemyNotification.ShowNotification(_text, _spell, _hide);
			break;
		case GUINotificationView.NotifyType.General:
			app.view.GUICamera.GetComponent<GUISide>().generalNotification.ShowNotification(_text, _spell, _hide);
			break;
		case GUINotificationView.NotifyType.Puzzle:
			app.view.GUICamera.GetComponent<GUISide>().puzzleNotification.ShowNotification(_text, _spell, _hide);
			break;
		case GUINotificationView.NotifyType.Spell:
			app.view.GUICamera.GetComponent<GUISide>().spellNotification.ShowNotification(_text, _spell, _hide);
			break;
		case GUINotificationView.NotifyType.Stats:
			app.view.GUICamera.GetComponent<GUISide>().statsNotification.ShowNotification(_text, _spell, _hide);
			break;
		case GUINotificationView.NotifyType.Trinket:
			app.view.GUICamera.GetComponent<GUISide>().trinketNotification.ShowNotification(_text, _spell, _hide);
			break;
		}
	}
	
	public void HideNotifications(bool _animate = false)
	{
		app.view.GUICamera.GetComponent<GUISide>().enemyNotification.HideNotification(_animate);
		app.view.GUICamera.GetComponent<GUISide>().generalNotification.HideNotification(_animate);
		app.view.GUICamera.GetComponent<GUISide>().puzzleNotification.HideNotification(_animate);
		app.view.GUICamera.GetComponent<GUISide>().spellNotification.HideNotification(_animate);
		app.view.GUICamera.GetComponent<GUISide>().statsNotification.HideNotification(_animate);
		app.view.GUICamera.GetComponent<GUISide>().trinketNotification.HideNotification(_animate);
	}
	
	public void MadeCombo(Block.BlockType _block)
	{
		for (int i=0; i<app.model.enemies.Count; i++)
		{
			app.model.enemies[i].MadeCombo(_block);
		}
	}

	/// <summary>
	/// Disables one random spell whose disable marker is not active yet. The doomed popup and sound
	/// play even when every spell is already disabled.
	/// </summary>
	public void DisableSpell(bool _darken = true)
	{
		if (_darken)
		{
			app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().DarknessLight();
		}
		var enabledSpells = new List<int>();
		for (short i=0; i<app.model.characterSheet.spells.Count; i++)
		{
			if (!app.view.spells[i].disableObject.activeSelf)
			{
				enabledSpells.Add(i);
			}
		}
		if (enabledSpells.Count > 0)
		{
			var index = Random.Range(0, enabledSpells.Count);
			app.view.spells[enabledSpells[index]].DisableSpell();
		}
		ShowDoomed();
		app.view.soundsView.SpellDisabled();
	}
	
	/// <summary>
	/// Counts non-boss enemies by their alive flag and bosses by health above zero.
	/// </summary>
	public int EnemiesLeft()
	{
		var count = 0;
		for (short i=0; i<app.model.enemies.Count; i++)
		{
			if ((!app.model.enemies[i].boss && app.model.enemies[i].alive)
			    || (app.model.enemies[i].boss && app.model.enemies[i].getHealth() > 0))
			{
				count++;
			}
		}
		return count;
	}
	
	public void RemoveTint()
	{
		for (int i=0; i<app.model.enemies.Count; i++)
		{
			app.model.enemies[i].ShowTint(false);
		}
	}
	
	public void ShakeCamera(float _amount, float _duration)
	{
		app.view.mainCamera.GetComponent<CameraShake>().ShakeCamera(_amount, _duration);
	}	
	/// <summary>
	/// Starts the board particles and shakes the camera with amount 0.2 for 1.25s.
	/// </summary>
	public void PlayPuzzleParticles()
	{
		Sequence seq = DOTween.Sequence();
		app.view.puzzle.PlayBoardParticles();
		ShakeCamera(0.2f, 1.25f);
	}	
	
	
	public int TotalEnemiesOfType(EnemyName _name)
	{
		int total = 0;
		for (int i=0; i<app.model.enemies.Count; i++)
		{
			if (app.model.enemies[i].enemyName == _name)
			{
				total++;
			}
		}
		return total;
	}
	
	/// <summary>
	/// Returns the occupant of the requested layer at a cell, or null.
	/// </summary>
	public Enemy EnemyAtPosition(int _x, int _y, Enemy.EnemyType _type)
	{
		if (_type == Enemy.EnemyType.Flying)
		{
			var enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_air;
			if (enemy != null)
			{
				return enemy.GetComponent<Enemy>();
			}
		}
		else
		{
			var enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_ground;
			if (enemy != null)
			{
				return enemy.GetComponent<Enemy>();
			}
		}
		return null;
	}
	
	/// <summary>
	/// Prefers the air occupant of a cell and falls back to the ground one, without checking alive.
	/// </summary>
	public Enemy VulnerableFromAbove(int _x, int _y)
	{
		var enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_air;
		if (enemy != null)
		{
			return enemy.GetComponent<Enemy>();
		}
		else
		{
			enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_ground;
			if (enemy != null && enemy.GetComponent<Enemy>())
			{
				return enemy.GetComponent<Enemy>();
			}
		}
		return null;
	}
	
	/// <summary>
	/// Collects one live target per cell, the air occupant if there is one and otherwise the ground
	/// one. A dead air occupant therefore hides a live ground enemy in the same cell. Returns a
	/// random pick, or null.
	/// </summary>
	public Enemy EnemyFromAbove()
	{
		var enemies = new List<Enemy>();
		for (var i=0; i<3; i++)
		{
			for (var j=0; j<3; j++)
			{
				var air = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, j]].owner_air;
				var ground = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, j]].owner_ground;
				if (air != null)
				{
					if (air.GetComponent<Enemy>().alive)
					{
						enemies.Add(air.GetComponent<Enemy>());
					}
				}
				else if (ground != null && ground.GetComponent<Enemy>().alive)
				{
					enemies.Add(ground.GetComponent<Enemy>());
				}
			}
		}
		if (enemies.Count == 0)
		{
			return null;
		}
		return enemies[Random.Range(0, enemies.Count)];
	}
	
	/// <summary>
	/// Creates two trinket pickups under the two boss reward anchors. The second is given the first
	/// pickup's trinket name in a list. Both are clickable.
	/// </summary>
	public void CreateBossRewards()
	{
		var bossTrinket = Instantiate(((GameObject) Resources.Load("Pickups/Trinket Pickup")));
		bossTrinket.GetComponent<TrinketPickupView>().SetTrinket(0);
		var bossName = bossTrinket.GetComponent<TrinketPickupView>().trinket.trinketName;
		bossTrinket.transform.parent = app.view.bossRewardParents[0].transform;
		bossTrinket.transform.localPosition = Vector3.zero;
		bossTrinket.transform.localRotation = Quaternion.Euler(Vector3.zero);
		bossTrinket.GetComponent<TrinketPickupView>().clickable = true;
		
		
		bossTrinket = Instantiate(((GameObject) Resources.Load("Pickups/Trinket Pickup")));
		TrinketPickupView tpview = bossTrinket.GetComponent<TrinketPickupView>();
		tpview.SetTrinket(new List<TrinketName>() { bossName }, 0);
		bossTrinket.transform.parent = app.view.bossRewardParents[1].transform;
		bossTrinket.transform.localPosition = Vector3.zero;
		bossTrinket.transform.localRotation = Quaternion.Euler(Vector3.zero);
		bossTrinket.GetComponent<TrinketPickupView>().clickable = true;
	}	
	
	/// <summary>
	/// Ends the cell's effect, then puts an EmptyBFEffect in its place, so the effect list stays
	/// parallel to the battlefield positions.
	/// </summary>
	public void RemoveBattlefieldEffect(int x, int y)
	{
		app.model.aiModel.battlefieldEffects[app.model.aiModel.battlefieldPositionIndex[x, y]].TimeToDie();
		app.model.aiModel.battlefieldEffects[app.model.aiModel.battlefieldPositionIndex[x, y]] = new EmptyBFEffect();
	}	
	
	public void ResetRoomLight()
	{
		app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, .2f);
	}
	
	/// <summary>
	/// The loop ends only if each Enemy.Despawn call shrinks app.model.enemies.
	/// </summary>
	public void DespawnEnemies()
	{
		while (app.model.enemies.Count > 0)
		{
			app.model.enemies[app.model.enemies.Count - 1].Despawn();
		}
	}
	
	/// <summary>
	/// Filters validSpells by category and keeps their order.
	/// </summary>
	public List<SpellName> SpellsFromCategory(SpellElement.SpellCategory _category)
	{
		var output = new List<SpellName>();
		for (int i=0; i<app.model.spellModel.validSpells.Count; i++)
		{
			var cat = app.model.spellModel.spells[app.model.spellModel.validSpells[i]].Category;
			if (cat == _category)
			{
				output.Add(app.model.spellModel.validSpells[i]);
			}
		}
		return output;
	}
	
	public void RemovePickups()
	{
		var pickups = FindObjectsOfType<SpellPickup>();
		for (int i=0; i<pickups.Length; i++)
		{
			pickups[i].HopAndDisappear();
		}
		var trinkets = FindObjectsOfType<TrinketPickupView>();
		for (int i=0; i<trinkets.Length; i++)
		{
			trinkets[i].HopAndDisappear();
		}
	}
	
	/// <summary>
	/// Iterates backwards so that RemoveAt does not skip the entry after a removed one.
	/// </summary>
	public void ResetRoundModifierObjects()
	{
		for (int i=app.model.characterSheet.bumboModifierObjects.Count-1; i>=0; i--)
		{
			if (app.model.characterSheet.bumboModifierObjects[i].modifierType == CharacterSheet.BumboModifierObject.ModifierType.Round)
			{
				app.model.characterSheet.bumboModifierObjects[i].DestroyMe();
				app.model.characterSheet.bumboModifierObjects.RemoveAt(i);
			}
		}
	}
	
	public void ResetRoomModifierObjects()
	{
		for (int i=app.model.characterSheet.bumboModifierObjects.Count-1; i>=0; i--)
		{
			if (app.model.characterSheet.bumboModifierObjects[i].modifierType == CharacterSheet.BumboModifierObject.ModifierType.Room)
			{
				app.model.characterSheet.bumboModifierObjects[i].DestroyMe();
				app.model.characterSheet.bumboModifierObjects.RemoveAt(i);
			}
		}
	}
	
	public bool ModifierObjectExists(SpellName _spell_name)
	{
		for (int i=0; i<app.model.characterSheet.bumboModifierObjects.Count; i++)
		{
			if (app.model.characterSheet.bumboModifierObjects[i].spellName == _spell_name)
			{
				return true;
			}
		}
		return false;
	}
	
	public GameObject GetDefenseSticker(SpellName _spell_name)
	{
		switch (_spell_name)
		{
		case SpellName.YellowBelt:
			return app.view.defStickerYellowBelt;
		case SpellName.BrownBelt:
			return app.view.defStickerBrownBelt;
		case SpellName.OrangeBelt:
			return app.view.defStickerOrangeBelt;
		case SpellName.WhiteBelt:
			return app.view.defStickerWhiteBelt;
		case SpellName.OldPillow:
			return app.view.defStickerOldPillow;
		case SpellName.SmokeMachine:
			return app.view.defStickerSmokeMachine;
		case SpellName.BarbedWire:
			return app.view.defStickerBarbedWire;
		case SpellName.TrashLid:
			return app.view.defStickerTrashcanLid;
		case SpellName.Euthanasia:
			return app.view.defStickerEuthanasia;
		default:
			return null;
		}
	}
	
	/// <summary>
	/// Sums the dodge chance of every modifier object, with no cap.
	/// </summary>
	public float DodgeChance()
	{
		float total = 0.0f;
		for (int i=0; i<app.model.characterSheet.bumboModifierObjects.Count; i++)
		{
			total += app.model.characterSheet.bumboModifierObjects[i].dodgeChance;
		}
		return total;
	}
	
	/// <summary>
	/// Clears only the layer matching the enemy's type at its current grid position.
	/// </summary>
	public void ClearOwner(Enemy _enemy)
	{
		if (_enemy.enemyType == Enemy.EnemyType.Ground)
		{
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_enemy.position.x, _enemy.position.y]].owner_ground = null;
		}
		else
		{
			app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_enemy.position.x, _enemy.position.y]].owner_air = null;
		}
	}
	
	public Enemy GetGroundEnemy(int _x, int _y)
	{
		return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_ground == null ? null : app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_ground.GetComponent<Enemy>();
	}
	
	public Enemy GetAirEnemy(int _x, int _y)
	{
		return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_air == null ? null : app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_air.GetComponent<Enemy>();
	}
	
	/// <summary>
	/// A fresh array of six false flags lets each spell play its ready sound again the next time it
	/// becomes ready.
	/// </summary>
	public void ResetSpellReadyAlerts()
	{
		app.model.spellJustNowReady = new bool[6];
	}
}
