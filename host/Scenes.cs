// The scenes the game loads, by name, and the small ones: the intro (the first scene), the
// cutscenes, "End of Pax" and the room-data tool.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

static partial class Scenes
{
	static bool prefabsMade;

	public static void Build(string name)
	{
		if (!prefabsMade) { prefabsMade = true; Prefabs.Make(); }
		Kit.Begin();
		if (name == "intro") Intro();
		else if (name == "titlescreen2" || name == "titlescreen") Title();
		else if (name == "bumbo_proto3") Game();
		else if (name == "gambling") Gambling();
		else if (name.StartsWith("cutscene_")) Cutscene(name);
		else if (name == "End of Pax") EndOfPax();
		else if (name == "roomdata") RoomDataTool();
		else Console.Error.WriteLine("no scene " + name);
		Kit.End();
	}

	// The intro video with its camera moves; a click or the video's end leaves it.
	static void Intro()
	{
		GameObject root = Kit.Obj("Intro Application");
		BumboIntroApplication app = Kit.Add<BumboIntroApplication>(root);
		app.model = Kit.Make<BumboIntroModel>("Model", root);
		app.view = Kit.Make<BumboIntroView>("View", root);
		app.controller = Kit.Make<BumboIntroController>("Controller", root);
		GameObject cam = Kit.Obj("Intro Camera");
		cam.tag = "MainCamera";
		Kit.Add<Camera>(cam);
		app.view.introCameraView = cam;
		app.view.introBumboView = Kit.Obj("Intro Bumbo");
		GameObject paper = Kit.Obj("Intro Paper");
		IntroPaperView pv = Kit.Add<IntroPaperView>(paper);
		pv.video = Kit.Add<VideoPlayer>(paper);
		// The shots run to frame 1236 at 24 frames a second; the last one ends the video itself.
		pv.video.clip = new VideoClip { name = "intro", length = 1260 / 24.0, frameRate = 24 };
		Kit.Fill(pv);
		app.view.introPaperView = pv;
	}

	// An unlock or ending cutscene: its video on the paper under the moving camera, then the
	// unlock papers, one per click, then the title.
	static void Cutscene(string name)
	{
		GameObject root = Kit.Obj("Cutscene Application");
		BumboUnlockApplication app = Kit.Add<BumboUnlockApplication>(root);
		GameObject cam = Kit.Obj("Cutscene Camera");
		cam.tag = "MainCamera";
		Kit.Add<Camera>(cam);
		BumboUnlockView view = name.EndsWith("_unlock") ? Kit.Make<BumboUnlockView>("View", root) : Kit.Make<BumboCutsceneView>("View", root);
		app.view = view;
		view.unlockCameraView = cam;
		GameObject paper = Kit.Obj("Cutscene Paper");
		view.introPaperView = Kit.Add<IntroPaperView>(paper);
		view.introPaperView.video = Kit.Add<VideoPlayer>(paper);
		view.introPaperView.video.clip = new VideoClip { name = name, length = 20, frameRate = 24 };
		Kit.Fill(view.introPaperView);
		view.badUnlock = new VideoClip { name = name + " bad", length = 20, frameRate = 24 };
		UnlockImageView image = view.unlockImageView = Kit.Make<UnlockImageView>("Unlock Paper", root);
		Kit.Arr(image, "cutsceneLights", 2);
		Kit.Fill(image);
		view.cursorView = Kit.Obj("Cursor", root, false);
		Kit.Fill(view);
		app.controller = Kit.Make<BumboUnlockController>("Controller", root);
	}

	static void EndOfPax()
	{
		GameObject cam = Kit.Obj("End of Pax Camera");
		cam.tag = "MainCamera";
		Kit.Add<Camera>(cam);
		Kit.Obj("End of Pax", cam);
		// The demo's end screen: its menu starts a new game, goes back to the title or quits.
		MenuController mc = Kit.Make<MenuController>("Menu Controller", cam);
		Menu("End Menu", cam, true, ("Start Game", mc.startGame), ("Main Menu", mc.menuScreen), ("Quit", mc.quitGame));
	}

	// The room-data tool with its RoomDataModel settings: whatToDo, import and export file names.
	static string[] roomDataSettings = new string[0];

	public static string RoomData(string[] settings)
	{
		roomDataSettings = settings;
		return "roomdata";
	}

	static void RoomDataTool()
	{
		GameObject root = Kit.Obj("Room Data Application");
		RoomDataToCSVApplication app = Kit.Add<RoomDataToCSVApplication>(root);
		app.model = Kit.Make<RoomDataModel>("Model", root);
		RoomDataTemplateModel templates = Kit.Add<RoomDataTemplateModel>(app.model.gameObject);
		// Its enemy lists (which the tool joins): the enemies of its key by kind, but Shit and Stone,
		// which a template places itself (p, s).
		for (EnemyName n = EnemyName.Arsemouth; n <= EnemyName.WillOWisp; n++)
			if (n != EnemyName.Shit && n != EnemyName.Stone)
				(((GameObject)Resources.Load("Enemies/" + n)).GetComponent<Enemy>().enemyType == Enemy.EnemyType.Flying ? templates.easyAirEnemies : templates.easyGroundEnemies).Add(n);
		app.view = Kit.Make<RoomDataView>("View", root);
		app.controller = Kit.Make<RoomDataController>("Controller", root);
		app.view.onScreenText = Kit.Make<Text>("Log", root);
		if (roomDataSettings.Length > 0) Enum.TryParse(roomDataSettings[0], true, out app.model.whatToDo);
		if (roomDataSettings.Length > 1) app.model.importFileName = roomDataSettings[1];
		if (roomDataSettings.Length > 2) app.model.exportFileName = roomDataSettings[2];
	}
}
