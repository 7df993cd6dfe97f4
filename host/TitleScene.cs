// "titlescreen2" (and "titlescreen"): the title box, the menus (UI buttons wired to
// TitleController) and the character carousel with its arrows, signs and chapter intro.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static partial class Scenes
{
	static void Title()
	{
		// The choose screen's scripts go first, so the title's references find them.
		GameObject choose = Kit.Obj("Choose Your Bumbo");
		SoundsView sounds = Kit.Make<SoundsView>("Sounds", choose);
		Kit.Add<AudioSource>(sounds.gameObject);
		LevelMusicView music = Kit.Make<LevelMusicView>("Level Music", choose);
		Kit.Add<AudioSource>(music.gameObject);
		ChooseYourBumbo cyb = Kit.Make<ChooseYourBumbo>("Choose Controller", choose);
		// The starting spells on show come from the characters' data.
		CharacterSheet sheet = ((GameObject)Resources.Load("Character Sheet")).GetComponent<CharacterSheet>();

		SelectCharacterView carousel = Kit.Make<SelectCharacterView>("Characters", choose);
		GameObject templates = Kit.Obj("Character Templates", choose, false);
		string[] names = { "brave", "stout", "nimble", "weird", "dead", "empty" };
		for (int i = 0; i < 6; i++) Kit.Set(carousel, names[i], Character((CharacterSheet.BumboType)i, templates, sheet));
		WinSignView wins = Kit.Make<WinSignView>("Win Sign", choose);
		Kit.Arr(wins, "signs", 2);
		// The win signs carry their faces; the stickers their names.
		for (int i = 0; i < 2; i++) { Kit.Add<TextMeshPro>(wins.signs[i]).text = i == 0 ? "1 win" : "2 wins"; Kit.Add<SignFace>(wins.signs[i]); }
		carousel.winSignView = wins;
		Kit.Arr(carousel, "unlockStickerObject", 10);
		Kit.Fill(carousel);
		foreach (GameObject s in new[] { carousel.terribleStickerObject, carousel.basementStickerObject, carousel.completeStickerObject })
			Kit.Add<TextMeshPro>(s).text = s.name.Replace("StickerObject", " sticker");
		foreach (GameObject s in carousel.unlockStickerObject) Kit.Add<TextMeshPro>(s).text = s.name.Replace("StickerObject", " sticker ");
		CharDescView desc = Kit.Make<CharDescView>("Character Description", choose);
		desc.text = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			desc.text[i] = Kit.Obj(((CharacterSheet.BumboType)i).ToString(), desc.gameObject, i == 0);
			Kit.Add<TextMeshPro>(desc.text[i]).text = ((CharacterSheet.BumboType)i).ToString();
		}
		Kit.Fill(desc);
		Kit.Fill(wins);

		GameObject introCam = Kit.Obj("Intro Camera", choose);
		IntrosView intros = Kit.Make<IntrosView>("Chapter Intros", choose);
		intros.introCamera = Kit.Add<Camera>(introCam);
		intros.controller = cyb;
		intros.chapterIntroViews = new ChapterIntroView[4];
		for (int i = 0; i < 4; i++) intros.chapterIntroViews[i] = Kit.Fill(Kit.Make<ChapterIntroView>("Chapter " + (i + 1) + " Intro", intros.gameObject, false));
		Kit.Fill(intros, "bumbo");
		Kit.Fill(cyb, "loadingController");

		GameObject hit = Kit.Obj("Choose Bumbo", choose);
		Kit.Box(hit, new Vector3(2f, 2f, 1f));
		ChooseBumbo cb = Kit.Add<ChooseBumbo>(hit);
		GameObject title = Kit.Obj("Choose Your Bum-bo", choose);
		Kit.Add<Animator>(title);
		cb.chooseYourBumbo = title;
		cb.navigationArrows = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject arrow = Kit.Obj(i == 0 ? "Rotate Left" : "Rotate Right", choose);
			arrow.transform.localPosition = new Vector3(i == 0 ? -2f : 2f, 0f, 0f);
			Kit.Box(arrow, new Vector3(0.5f, 0.5f, 0.5f));
			Kit.Add<Rigidbody>(arrow).isKinematic = true;
			RotateCharacters rc = Kit.Add<RotateCharacters>(arrow);
			rc.characters = carousel.transform;
			rc.direction = i == 0 ? -1 : 1;
			rc.hitBox = hit.transform;
			Kit.Fill(rc);
			cb.navigationArrows[i] = arrow;
		}
		GameObject chooseCam = Kit.Obj("Choose Camera", choose, false);
		chooseCam.tag = "MainCamera";
		cb.mainCamera = Kit.Add<Camera>(chooseCam);
		Kit.Fill(cb);

		// The title: camera, lights, box and logo, the controller and its menus.
		GameObject root = Kit.Obj("Title");
		GameObject titleCam = Kit.Obj("Title Camera", root);
		titleCam.tag = "MainCamera";
		Kit.Add<Camera>(titleCam);
		Kit.Add<Animator>(Kit.Obj("title_box", root));
		Kit.Obj("Logo", root);
		TitleController tc = Kit.Make<TitleController>("Title Controller", root);
		tc.titleCamera = titleCam;
		tc.chooseCamera = chooseCam;
		tc.keyLight = Kit.Make<Light>("Key Light", root).gameObject;
		tc.fillLight = Kit.Make<Light>("Fill Light", root).gameObject;
		tc.keyLight.GetComponent<Light>().intensity = 1.2f;
		tc.fillLight.GetComponent<Light>().intensity = 0.6f;
		tc.selectCharacterView = carousel;
		tc.menuObject = Kit.Obj("Menu", root, false);
		tc.mainMenu = Menu("Main Menu", tc.menuObject, true, ("Start Game", tc.StartGame), ("Tutorial", tc.StartTutorial),
			("Progress", tc.OpenProgressMenu), ("Debug", tc.OpenDebugMenu), ("Exit", tc.ExitGame));
		tc.progressMenu = Menu("Progress Menu", tc.menuObject, false, ("Delete Progress", tc.DeleteProgress), ("Back", tc.CloseProgressMenu));
		tc.debugMenu = Menu("Debug Menu", tc.menuObject, false, ("Unlock All Characters", tc.UnlockAllCharacters),
			("Cutscenes", tc.OpenCutsceneMenu), ("Back", tc.CloseDebugMenu));
		tc.cutsceneMenu = Menu("Cutscene Menu", tc.menuObject, false, ("Credits Roll", tc.PlayCreditsRoll), ("Mini Credits", tc.PlayMiniCreditsRoll),
			("Ending Basement", tc.PlayEndingBasement), ("Ending Mom", tc.PlayEndingMom), ("Ending Final", tc.PlayEndingFinal),
			("Ending Nimble", tc.PlayEndingNimble), ("Ending Stout", tc.PlayEndingStout), ("Ending Weird", tc.PlayEndingWeird), ("Back", tc.CloseCutsceneMenu));
		Kit.Add<Music>(Kit.Obj("Music"));
		Kit.Fill(tc, "box");
	}

	// A menu of UI buttons, each with its label and the method its onClick calls.
	static GameObject Menu(string name, GameObject parent, bool active, params (string label, UnityAction action)[] buttons)
	{
		GameObject menu = Kit.Obj(name, parent, active);
		foreach ((string label, UnityAction action) in buttons)
		{
			GameObject b = Kit.Obj(label, menu);
			Kit.Add<Image>(b);
			Kit.Add<Button>(b).onClick.AddListener(action);
			Kit.Add<Text>(Kit.Obj("Text", b)).text = label;
		}
		return menu;
	}

	// A character of the carousel, cloned into it: its select pose (with the poses IntrosView
	// switches), the signs thrown off when chosen, its starting spells and stats.
	static GameObject Character(CharacterSheet.BumboType type, GameObject parent, CharacterSheet sheet)
	{
		GameObject c = Kit.Obj(type.ToString(), parent);
		BumboSelectView v = Kit.Add<BumboSelectView>(c);
		v.bumboType = type;
		// The Brave is always playable; the others follow the saved progression.
		v.isUnlocked = type == CharacterSheet.BumboType.TheBrave;
		v.bumboSelect = Kit.Obj("Bumbo Select", Kit.Obj("Stand", c));
		Kit.Add<Animator>(v.bumboSelect);
		Kit.Fill(Kit.Add<SelectBumboAnimation>(v.bumboSelect), "bumboSelect").bumboSelect = v.bumboSelect;
		Kit.Arr(v, "makeNotKinetic", 2);
		foreach (GameObject s in v.makeNotKinetic) Kit.Add<Rigidbody>(s).isKinematic = true;
		v.spells = Kit.Obj("Spells", c);
		for (int i = 0; i < 2; i++)
		{
			BumboSelectSpellView sv = Kit.Make<BumboSelectSpellView>("Starting Spell " + (i + 1), v.spells);
			sv.bumboType = type;
			sv.spellIndex = i;
			sv.characterSheet = sheet;
			sv.spellModel = Kit.Shared<SpellModel>() ?? Kit.Make<SpellModel>("Spell Model", parent);
			sv.spellModel.spellMaterial = Prefabs.SpellMaterials();
		}
		v.activeObjectRender = Kit.Make<MeshRenderer>("Body", c);
		v.inactiveMaterial = new Material { name = "inactive" };
		v.lockedObject = Kit.Obj("Locked", c);
		Kit.Add<TextMeshPro>(v.lockedObject).text = "Locked";
		Kit.Fill(v);
		return c;
	}
}

// Art: a win sign is seen while it hangs down in the frame (at 0 or above); lowered (to -1.2) it
// is out of view.
public class SignFace : MonoBehaviour
{
	void LateUpdate() { GetComponent<TextMeshPro>().enabled = transform.localPosition.y > -0.6f; }
}
