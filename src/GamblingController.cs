/*
 * Runs the betting scene between floors: it sets up the six-slice prize wheel, the coin and stat
 * displays, the intro camera move and a snapshot of the shop's items. Start either registers this
 * controller and its views with the shared app object, or, when there is no app, uses the
 * character sheet placed in the scene. UpdateStats and UpdateCoins refresh the displays from the
 * character sheet. SaveShopState clones the four shop pickups into the model, and RestoreShopState
 * uses those clones to put back any pickup missing from its slot, then takes a fresh snapshot.
 * LoadScene stops all tweens and hands control to the loading controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;



public class GamblingController : GamblingElement {
	public CharacterSheet characterSheet;
	public HealthController healthController;
	public GamblingCameraView gamblingCameraView;
	public CameraView GUICamera;
	public StatsView statsView;
	public List<SpellView> spellViews;
	public GameObject sideGUI;
	public CupGamble cupGamble;
	public Shop shop;
	public LevelMusicView levelMusicView;

	public bool navigationEnabled = true;

	void Start()
	{
		// With an app present, this scene's camera, GUI, spells and model are written into the
		// app's shared controller, model and view, so other controllers reach them through the app
		// rather than through this object.
		if(app != null)
		{
			app.controller.loadingController = GameObject.FindObjectOfType<LoadingController>();
			if(app.controller.loadingController == null)
			{
				app.controller.loadingController = Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
			}
			// The loading controller is found in the scene, or created from the "Loading"
			// resource, and kept hidden until LoadScene turns it on.
			app.controller.loadingController.gameObject.SetActive(false);
			app.controller.gamblingController = this;
			app.model.bumboEvent = new GamblingEvent();
			model.characterSheet = app.model.characterSheet;
			InitWheel();
			app.view.sideGUI = sideGUI;
			app.view.spells = spellViews;
			app.view.mainCamera = gamblingCameraView.GetComponent<CameraView>();
			view.gamblingCameraView = gamblingCameraView;
			app.view.GUICamera = GUICamera;
			healthController = app.view.GUICamera.GetComponent<GUISide>().heartsView.GetComponent<HealthController>();
			healthController.Init();
			app.controller.ResetSpells();
			app.model.gamblingModel = model;
			app.view.gamblingView = view;
			GameObject music = GameObject.Find("Music");
			for (int i = 0; i < app.model.characterSheet.spells.Count; i++ )
			{
				app.controller.SetSpell(i, app.model.characterSheet.spells[i]);
			}
			app.view.menuView = view.menuView;
			app.view.statsView = GameObject.FindObjectOfType<StatsView>();
		}
		else
		{
			characterSheet.gameObject.SetActive(true);
			model.characterSheet = characterSheet;
			// The base info is copied from the entry of bumboList at the index equal to the
			// bumboType enum value, so the list order must match the enum.
			model.characterSheet.bumboBaseInfo = new BumboObject(characterSheet.bumboList[(int)characterSheet.bumboType]);
		}
		healthController.Init();
		UpdateStats();
		UpdateCoins();
		shop.UpdatePrices();
		app.controller.UpdateTrinkets();
	}

	public void InitWheel()
	{
		// Each character type swaps one slot of the default layout. For TheStout, slot 0 becomes
		// Health, giving Health, Dexterity, PuzzleDamage, Luck, ItemDamage, Health, so the wheel
		// holds two Health slices.
		WheelView.WheelSlices[] slices = new WheelView.WheelSlices[6]{	WheelView.WheelSlices.Coin20,
																				WheelView.WheelSlices.Dexterity,
																				WheelView.WheelSlices.PuzzleDamage,
																				WheelView.WheelSlices.Luck,
																				WheelView.WheelSlices.ItemDamage,
																				WheelView.WheelSlices.Health
																			};
		switch(model.characterSheet.bumboType)
		{
			case CharacterSheet.BumboType.TheStout:
				slices[0] = WheelView.WheelSlices.Health;
				break;
			case CharacterSheet.BumboType.TheNimble:
				slices[4] = WheelView.WheelSlices.Luck;
				break;
			case CharacterSheet.BumboType.TheWeird:
				slices[3] = WheelView.WheelSlices.ItemDamage;
				break;
			case CharacterSheet.BumboType.TheDead:
				slices[1] = WheelView.WheelSlices.PuzzleDamage;
				break;
			default:
				break;
		}
		model.wheelSlices = slices;
		for(int i = 0; i < 6; i++)
		{
			Material material;
			// Slices whose enum value is above 4 use the stat strip and the rest use the coin
			// strip. The horizontal texture offset moves 0.2 per enum step: a value of 2 gives
			// 0.4, and a value of 6 gives 0.2*6-4 = -2.8.
			if(((int)slices[i]) > 4)
			{
				material = view.wheelView.statSlices[i].GetComponent<MeshRenderer>().materials[0];    //create a new one from the old one
				view.wheelView.statSlices[i].SetActive(true);
				material.SetTextureOffset("_MainTex", new Vector2(0.2f*((int)slices[i]) - 4f, 0f));      //modify the material
				view.wheelView.statSlices[i].GetComponent<MeshRenderer>().materials[0] = material; 
			}
			else
			{
				material = view.wheelView.coinSlices[i].GetComponent<MeshRenderer>().materials[0];    //create a new one from the old one
				view.wheelView.coinSlices[i].SetActive(true);
				material.SetTextureOffset("_MainTex", new Vector2(0.2f*((int)slices[i]), 0f));      //modify the material
				view.wheelView.coinSlices[i].GetComponent<MeshRenderer>().materials[0] = material; 
			}
		}
	}

	public void UpdateCoins()
	{
		Debug.Log("updating coins to " + app.model.characterSheet.coins);
		view.coinCount.GetComponent<TextMeshPro>().text = app.model.characterSheet.coins.ToString();
	}
	
	public void UpdateStats()
	{
		statsView.SetLevels(model.characterSheet.getPuzzleDamage(), model.characterSheet.getItemDamage(), model.characterSheet.getDex(), model.characterSheet.getLuck());
		for (int i = 0; i < model.characterSheet.spells.Count; i++ )
		{
			app.controller.SetSpellDamage(i);
		}
	}

	public void StartChapterIntro(bool _facing_left)
	{
		levelMusicView.PlayLevelIntroMusic();
		view.gamblingCameraView.transform.position = new Vector3(-26.21f, 0.42f, -19.62f);
		if(_facing_left) view.gamblingCameraView.transform.rotation = Quaternion.Euler(0f, -180f, 0f);
		else view.gamblingCameraView.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		view.introsView.TurnOnFloor(model.characterSheet.currentFloor);
		// The intro sequence hides the GUI at once, turns the camera to -90 degrees on Y over 0.5
		// seconds, waits 0.25 seconds, and then starts the floor's intro animation, about 0.75
		// seconds after the call.
		Sequence introSequence = DOTween.Sequence();
		
		introSequence.AppendCallback (delegate() {
			HideGUI();
		});
		introSequence.Append(view.gamblingCameraView.transform.DORotate(new Vector3(0f, -90f, 0f), 0.5f, RotateMode.Fast).SetEase(Ease.OutQuad)).AppendInterval(0.25f).AppendCallback (delegate() {
			view.introsView.Animate(model.characterSheet.currentFloor);
		});
	}

	public void ModifyCoins(int _coins)
	{
		// A negative amount subtracts coins, and nothing here bounds the result.
		model.characterSheet.coins += _coins;
		view.coinCount.GetComponent<TextMeshPro>().text = model.characterSheet.coins.ToString();
	}

	public void HideGUI()
	{
		view.heartsView.gameObject.SetActive(false);
		view.statsView.gameObject.SetActive(false);
		view.moneyCountView.gameObject.SetActive(false);
		app.view.sideGUI.gameObject.SetActive(false);
		view.keyLight.gameObject.SetActive(false);
		view.fillLight.gameObject.SetActive(false);
	}

	public void LoadScene()
	{
		// Tweens are killed before any object is destroyed so that no running sequence touches a
		// destroyed transform. The scene time is added to the sheet before the app object is
		// destroyed.
		DOTween.KillAll();
		Destroy(view.sideGUI.gameObject);
		app.model.characterSheet.timesincestart += Time.timeSinceLevelLoad;
		app.controller.loadingController.gameObject.SetActive(true);
		app.controller.loadingController.loadScene("bumbo_proto3", true);
		Destroy(app.gameObject);
	}

	public void SaveShopState()
	{
		// Clones from the previous snapshot are destroyed from the end of the list, so the list is
		// empty before the new snapshot is built.
		while(model.lastShopState.Count > 0)
		{
			Destroy(model.lastShopState[model.lastShopState.Count-1]);
			model.lastShopState.RemoveAt(model.lastShopState.Count-1);
		}

		for(int i = 0; i < 4; i++)
		{
			// Slots 0 to 2 hold trinket pickups and slot 3 holds a heart pickup. An empty slot
			// stores null, which keeps each list index equal to its shop slot.
			if(model.lastShopState.Count-1 < i)
			{
				GameObject tempPickup = view.shop.GetPickup(i);
				if(tempPickup != null)
				{
					GameObject saved = Instantiate(tempPickup);
					if(i < 3)
					{
						saved.GetComponent<TrinketPickupView>().trinket = tempPickup.GetComponent<TrinketPickupView>().trinket;
						saved.GetComponent<TrinketPickupView>().price = tempPickup.GetComponent<TrinketPickupView>().price;
						saved.GetComponent<TrinketPickupView>().discount = tempPickup.GetComponent<TrinketPickupView>().discount;
					}
					else
					{
						saved.GetComponent<HeartPickupView>().price = tempPickup.GetComponent<HeartPickupView>().price;
						saved.GetComponent<HeartPickupView>().discount = tempPickup.GetComponent<HeartPickupView>().discount;
					}
	            	saved.transform.position = tempPickup.transform.position;
	            	saved.transform.rotation = tempPickup.transform.rotation;
	            	// The clone is deactivated so that it stays hidden until RestoreShopState
	            	// places it back in the shop.
	            	saved.SetActive(false);
					model.lastShopState.Add(saved);
				}
				else
				{
					model.lastShopState.Add(null);
				}
			}
			else
			{
				if(view.shop.GetPickup(i) == null)
				{
					model.lastShopState[i] = null;
				}
			}
		}
	}

	public void RestoreShopState()
	{
		for(int i = 0; i < 4; i++)
		{
			// A pickup is put back only when the snapshot holds one for this slot and the shop
			// slot is now empty.
			if(model.lastShopState.Count > i && model.lastShopState[i] != null && view.shop.GetPickup(i) == null)
			{
				if(i < 3)
				{
					int price = model.lastShopState[i].GetComponent<TrinketPickupView>().price;
					int discount = model.lastShopState[i].GetComponent<TrinketPickupView>().discount;
					// The coins returned are the price minus the discount. Price 5 with discount 2
					// gives 3. Price 3 with discount 5 gives -2, which is raised to 1 because both
					// values are above zero.
					int modifyAmount = price - discount;
					if(price > 0 && discount > 0 && modifyAmount <= 0)
					{
						modifyAmount = 1;
					}
					app.controller.ModifyCoins(modifyAmount);
					
				}
				else
				{
					
					int price = model.lastShopState[i].GetComponent<HeartPickupView>().price;
					int discount = model.lastShopState[i].GetComponent<HeartPickupView>().discount;
					int modifyAmount = price - discount;
					if(price > 0 && discount > 0 && modifyAmount <= 0)
					{
						modifyAmount = 1;
					}
					app.controller.ModifyCoins(modifyAmount);
				}
				view.shop.SetPickup(model.lastShopState[i], i);
				model.lastShopState[i].SetActive(true);
				// The entry is cleared before SaveShopState runs, so that method does not destroy
				// the object now live in the shop; it then snapshots it again as a fresh clone.
				model.lastShopState[i] = null;
				
			}
		}	
		SaveShopState();
	}
}
