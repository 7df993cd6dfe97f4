// "bumbo_proto3", the run: the object tagged "Application" with BumboApplication, its model, view
// and controller parts, the camera rig, the puzzle board, the room boxes, the bosses, the spawn
// pools and the blank views the code references. The game's starter sets the first event,
// FloorStartEvent, as the scene did.
using System;
using System.Linq;
using PathologicalGames;
using TMPro;
using UnityEngine;

static partial class Scenes
{
	static void Game()
	{
		Pools();
		GameObject root = Kit.Obj("Application");
		root.tag = "Application";
		BumboApplication app = Kit.Add<BumboApplication>(root);

		// The model and its parts.
		GameObject m = Kit.Obj("Model", root);
		BumboModel model = app.model = Kit.Add<BumboModel>(m);
		model.mapModel = Kit.Make<MapModel>("Map Model", m);
		model.mapModel.mapSize = new Vector2Int(5, 5);
		model.spellModel = Kit.Make<SpellModel>("Spell Model", m);
		model.spellModel.spellMaterial = Prefabs.SpellMaterials();
		model.aiModel = Kit.Make<AIModel>("AI Model", m);
		model.puzzleModel = Kit.Make<PuzzleModel>("Puzzle Model", m);
		model.trinketModel = Kit.Make<TrinketModel>("Trinket Model", m);
		model.trinketModel.materials = Prefabs.TrinketMaterials();
		model.enemyModel = Kit.Make<EnemyModel>("Enemy Model", m);
		model.boneGameModel = Kit.Make<BoneGameModel>("Bone Game Model", m);
		// A drag moves tiles as far as the pointer went: one tile's width, one tile.
		model.puzzleSensitivity = 1f;
		model.enemyHighlightColor = new Color(1f, 0.6f, 0.6f);
		model.spencersEnemyColor = new Color(1f, 0.3f, 0.3f);
		model.spencersCurseColor = new Color(0.6f, 0.2f, 0.8f);

		// The controllers.
		GameObject c = Kit.Obj("Controller", root);
		BumboController ctl = app.controller = Kit.Add<BumboController>(c);
		ctl.mapController = Kit.Make<MapController>("Map Controller", c);
		ctl.boxController = Kit.Make<BoxController>("Box Controller", c);
		ctl.eventsController = Kit.Make<EventsController>("Events Controller", c);
		ctl.mainCameraController = Kit.Make<MainCameraController>("Main Camera Controller", c);
		ctl.aiController = Kit.Make<AIController>("AI Controller", c);
		ctl.signController = Kit.Make<SignController>("Sign Controller", c);
		ctl.spellController = Kit.Make<SpellController>("Spell Controller", c);
		ctl.debugController = Kit.Make<DebugController>("Debug Controller", c);
		ctl.mapCreationController = Kit.Make<MapCreationController>("Map Creation Controller", c);
		ctl.needleController = Kit.Make<NeedleController>("Needle Controller", c);
		ctl.boneGameController = Kit.Make<BoneGameController>("Bone Game Controller", c);
		ctl.tutorialController = Kit.Make<TutorialController>("Tutorial Controller", c);
		ctl.trinketController = Kit.Make<TrinketController>("Trinket Controller", c);
		// loadingController stays unset: the code makes the loading screen from its prefab when it
		// leaves the scene.

		// The view: the camera rig (its parent moves, the camera shakes and sways).
		BumboView view = app.view = Kit.Make<BumboView>("View", root);
		GameObject rig = Kit.Obj("Camera Rig");
		rig.transform.position = new Vector3(0f, 2.15f, -5.5f);
		rig.transform.rotation = Quaternion.Euler(42.5f, 0f, 0f);
		GameObject cam = Kit.Obj("Main Camera", rig);
		cam.tag = "MainCamera";
		Kit.Add<Camera>(cam);
		Kit.Add<CameraShake>(cam);
		Kit.Add<CameraUnsteady>(cam);
		view.mainCamera = Kit.Add<CameraView>(cam);
		view.mainCameraView = rig;

		view.soundsView = Kit.Make<SoundsView>("Sounds", root);
		Kit.Add<AudioSource>(view.soundsView.gameObject);
		view.levelMusicView = Kit.Make<LevelMusicView>("Level Music", root);
		Kit.Add<AudioSource>(view.levelMusicView.gameObject);
		Kit.Fill(view.levelMusicView);
		// The demo timer: off until a run (not the tutorial) starts it.
		view.timerView = Kit.Make<TimerView>("Timer", null);
		view.timerView.active = false;
		NavigationView nav = view.navigation = Kit.Make<NavigationView>("Navigation", root);
		string[] arrows = { "arrowNorth", "arrowSouth", "arrowEast", "arrowWest" };
		for (int i = 0; i < 4; i++)
		{
			NavigationArrowView a = Kit.Make<NavigationArrowView>(arrows[i], nav.gameObject);
			a.direction = new[] { NavigationArrowView.Direction.Up, NavigationArrowView.Direction.Down, NavigationArrowView.Direction.Right, NavigationArrowView.Direction.Left }[i];
			Kit.Set(nav, arrows[i], a.gameObject);
		}
		view.puzzle = Puzzle();
		view.boxes = Boxes();
		view.bumboHurt = Kit.Make<BumboHurtView>("Bumbo Hurt", Kit.Obj("Bumbo"));
		Kit.Add<Animator>(Kit.Obj("Bumbo Sprite", view.bumboHurt.gameObject));
		Kit.Fill(view.bumboHurt);
		view.clickableColumnViews = new ClickableColumnView[3];
		GameObject columns = Kit.Obj("Clickable Columns");
		for (int i = 0; i < 3; i++)
		{
			view.clickableColumnViews[i] = Kit.Make<ClickableColumnView>("Column " + (i + 1), columns, false);
			view.clickableColumnViews[i].column = i;
			view.clickableColumnViews[i].transform.localPosition = new Vector3(i - 1f, 0.5f, 0f);
			Kit.Box(view.clickableColumnViews[i].gameObject, new Vector3(1f, 1f, 3f));
			Kit.Fill(view.clickableColumnViews[i]);
		}
		GameObject bags = Kit.Obj("Reward Bags");
		for (int i = 0; i < 3; i++)
		{
			GameObject bag = Kit.Obj("Reward Bag " + (i + 1), bags, false);
			Kit.Box(bag, new Vector3(0.5f, 0.5f, 0.5f));
			Kit.Add<Animator>(bag);
			view.rewardBags.Add(bag);
		}
		// The bags' spotlight, off until a reward.
		Kit.Add<RewardsView>(bags).rewardSpotlight = Kit.Make<Light>("Reward Spotlight", bags, false);
		ShitView shit = view.shitView = Kit.Make<ShitView>("Poop Barrier", root);
		for (int i = 0; i < 7; i++) shit.shit.Add(Kit.Fill(Kit.Make<ShitController>("Poop " + (i + 1), shit.gameObject)));
		view.castWhereSignView = Kit.Fill(Kit.Make<CastWhereView>("Cast Where Sign", root, false)).gameObject;
		view.bosses = Bosses();
		Kit.Arr(view, "boneCluesInRoom", 3);
		foreach (BoneClueView b in view.boneCluesInRoom) b.gameObject.SetActive(false);
		Kit.Arr(view, "cameraFrames", 4);
		Kit.Arr(view, "bossRewardParents", 2);
		// The bone game: its bones in a row, each with its index; hidden with its exit until a bone
		// game room shows them.
		Kit.Arr(view, "boneGames", 3);
		foreach (BoneGameView g in view.boneGames)
		{
			for (int i = 0; i < g.bones.Length; i++)
			{
				g.bones[i].boneIndex = i;
				g.bones[i].initialPosition = new Vector3(0.4f * i - 1f, 0.5f, -3.5f);
			}
			g.gameObject.SetActive(false);
		}
		model.boneGameModel.boneCount = view.boneGames[0].bones.Length;
		view.boneGameExitButton = Kit.Make<ExitButtonView>("Bone Game Exit", root, false);
		view.menuView = PauseMenu(root);
		BumboDeadView dead = view.bumboDeadView = Kit.Make<BumboDeadView>("Bumbo Dead", root, false);
		Kit.Make<GameOverButtonView>("Retry", dead.gameObject).type = GameOverButtonView.GameOverButtonType.Retry;
		Kit.Make<GameOverButtonView>("Exit To Menu", dead.gameObject).type = GameOverButtonView.GameOverButtonType.ExitToMenu;
		Kit.Fill(dead);
		// The combo queue's icon templates (one per combo level), each drawn by its first child.
		foreach (string q in new[] { "boneQueueIconViews", "boogerQueueIconViews", "poopQueueIconViews", "toothQueueIconViews" })
			for (int i = 0; i < 3; i++) ((System.Collections.Generic.List<ComboQueueIconView>)Kit.Get(view, q)).Add(Icon(q + i, root));
		view.flickQueueIconView = Icon("flickQueueIconView", root);
		view.spellQueueIconView = Icon("spellQueueIconView", root);
		// The mega combo views show themselves when they play.
		view.comboBoneMegaView = Kit.Make<ComboBoneMegaView>("Combo Bone Mega", root, false);
		// Three bones, one per end position, each spinning its first child.
		Kit.Arr(view.comboBoneMegaView, "bones", 3);
		foreach (GameObject b in view.comboBoneMegaView.bones) Kit.Obj("Bone", b);
		Kit.Fill(view.comboBoneMegaView);
		view.comboToothMegaView = Kit.Fill(Kit.Make<ComboToothMegaView>("Combo Tooth Mega", root, false));
		view.comboBoogerMegaView = Kit.Fill(Kit.Make<ComboBoogerMegaView>("Combo Booger Mega", root, false));
		foreach (GameObject b in view.comboBoogerMegaView.bgBoogerObjects) Kit.Obj("Wave", b);
		view.comboPeeMegaView = Kit.Fill(Kit.Make<ComboPeeMegaView>("Combo Pee Mega", root, false));
		view.comboHeartMegaView = Kit.Fill(Kit.Make<ComboHeartMegaView>("Combo Heart Mega", root, false));
		view.comboGunkView = Kit.Obj("Combo Gunk", root, false);
		Kit.Add<MeshRenderer>(Kit.Obj("Gunk", view.comboGunkView));
		MapView map = view.mapView = Kit.Make<MapView>("Map", root);
		map.mapRoomViewTemplate = Kit.Fill(Kit.Make<MapRoomView>("Map Room Template", map.gameObject, false));
		Kit.Fill(map);
		DebugViews(app, root);
		Kit.Fill(view, "GUICamera", "monsterTurn", "ambushWarning", "primeWarning", "berserkWarning", "hearts", "combos", "actionPoints",
			"manaView", "sideGUI", "tmpBoss", "coinCount", "blockBlock", "sideGUIIOSReturn", "IOSActionPoints", "statsView", "spellReadyView",
			"bossDebug", "gamblingView", "coinTemplateView", "menuView", "spells");
		view.coinTemplateView = Kit.Fill(Kit.Make<CoinView>("Coin Template", root, false));
		view.bowlingArrowView.faster = new bool[3];
		// The spell wand's default object (SpellName.None), shown for any attack spell.
		view.spellWand.spellWandObjects = new[] { new SpellWandObject { spellName = SpellName.None, spellObject = Kit.Obj("Wand", view.spellWand.gameObject) } };
		// The boss sign: one picture per floor, boss and character, two tips per boss.
		Kit.Arr(view.bossSignView, "floors", 5);
		Kit.Arr(view.bossSignView, "bosses", 10);
		for (int i = 0; i < 10; i++) Kit.Add<TextMeshPro>(view.bossSignView.bosses[i]).text = ((BossName)i).ToString();
		Kit.Arr(view.bossSignView, "tips", 20);
		// The sign is seen through its own camera, on while it shows: its pictures show with it.
		view.bossSignView.camera = Kit.Make<Camera>("Boss Sign Camera", view.bossSignView.gameObject, false);
		foreach (GameObject pic in view.bossSignView.floors.Concat(view.bossSignView.bosses).Concat(view.bossSignView.bumbos).Concat(view.bossSignView.tips).ToArray())
			pic.transform.SetParent(view.bossSignView.camera.transform, false);
		view.manaDebrisView.debris.Add(Kit.Make<MeshRenderer>("Debris", view.manaDebrisView.gameObject).gameObject);

		foreach (Component part in new Component[] { ctl.mapController, ctl.boxController, ctl.mainCameraController, ctl.aiController, ctl.signController,
			ctl.spellController, ctl.debugController, ctl.needleController, ctl.boneGameController, ctl.tutorialController, ctl.trinketController })
			Kit.Fill(part);

		// The scene's start: the first event.
		Kit.Add<FloorStarter>(Kit.Obj("Floor Start"));
	}

	// The pause menu (its buttons call PauseButtonView) and the button that opens it.
	static GameObject PauseMenu(GameObject root)
	{
		Kit.Make<MenuButtonView>("Menu Button", root);
		GameObject menu = Kit.Obj("Pause Menu", root, false);
		PauseButtonView pause = Kit.Add<PauseButtonView>(menu);
		Menu("Pause Buttons", menu, true, ("New Game", pause.NewGame), ("Continue", pause.Continue), ("Exit", pause.ExitGame));
		return menu;
	}

	static ComboQueueIconView Icon(string name, GameObject parent)
	{
		ComboQueueIconView icon = Kit.Make<ComboQueueIconView>(name, parent, false);
		Kit.Add<MeshRenderer>(Kit.Obj("Icon", icon.gameObject));
		return Kit.Fill(icon);
	}

	// The board: 9 columns of 4 tiles on a plate tilted toward the camera (so its rows stand apart
	// on the screen) and drawn out in depth (so a row is as deep as a column is wide, as on a flat
	// board), with the box collider its drag reads (on only while a tile is dragged).
	static Puzzle Puzzle()
	{
		GameObject p = Kit.Obj("Puzzle");
		p.transform.position = new Vector3(0f, 0.6f, -3.9f);
		p.transform.rotation = Quaternion.Euler(-45f, 0f, 0f);
		p.transform.localScale = new Vector3(1f, 1f, (float)System.Math.Sqrt(2));
		Puzzle puzzle = Kit.Add<Puzzle>(p);
		puzzle.width = 9;
		puzzle.height = 4;
		puzzle.puzzlePlateSize = new Vector2(4.5f, 2f);
		puzzle.heartFrequency = 12;
		puzzle.heartVariation = 0.5f;
		BoxCollider box = Kit.Box(p, new Vector3(4.5f, 0.084f, 2f));
		box.enabled = false;
		Kit.Fill(puzzle, "selected_block");
		return puzzle;
	}

	// The room boxes: one enemy room per floor (levels), the treasure room and the shop.
	static BoxView Boxes()
	{
		BoxView boxes = Kit.Make<BoxView>("Boxes", null);
		boxes.levels = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			EnemyRoomView room = Kit.Make<EnemyRoomView>("Enemy Room Floor " + i, boxes.gameObject);
			Kit.Arr(room, "coinDecoration", 3);
			for (int c = 0; c < 3; c++)
			{
				room.coinDecoration[c].coinIndex = c;
				Kit.Box(room.coinDecoration[c].gameObject, new Vector3(0.3f, 0.3f, 0.3f));
			}
			Kit.Fill(room);
			boxes.levels[i] = room.gameObject;
		}
		boxes.enemyRoom3x3 = boxes.levels[1];
		TreasureRoom treasure = Kit.Make<TreasureRoom>("Treasure Room", boxes.gameObject, false);
		Kit.Fill(treasure);
		boxes.treasureRoom = treasure.gameObject;
		// A needle for sale on its stand between the pedestals (priced as the shop's mana prick).
		NeedleView needle = Kit.Make<NeedleView>("Needle", treasure.gameObject);
		needle.transform.position = new Vector3(0.1f, 0.5f, -3.3f);
		needle.price = 5;
		Kit.Fill(needle);
		ShopRoomView shop = Kit.Make<ShopRoomView>("Shop Room", boxes.gameObject, false);
		Kit.Fill(shop);
		boxes.shopRoom = shop.gameObject;
		Kit.Fill(boxes);
		return boxes;
	}

	// The bosses wait in the scene, one per BossName, until their room.
	static Boss[] Bosses()
	{
		GameObject holder = Kit.Obj("Bosses");
		var types = new (BossName, Type)[] { (BossName.Loaf, typeof(LoafBoss)), (BossName.Duke, typeof(DukeBoss)), (BossName.Peeper, typeof(PeepsBoss)),
			(BossName.Dusk, typeof(DuskBoss)), (BossName.Gibs, typeof(GibsBoss)), (BossName.ShyGal, typeof(ShyGalBoss)), (BossName.Pyre, typeof(PyreBoss)),
			(BossName.Gizzarda, typeof(GizzardaBoss)), (BossName.Sangre, typeof(CaddyBoss)), (BossName.Bygone, typeof(BygoneBoss)) };
		return types.Select(t =>
		{
			GameObject go = Kit.Obj(t.Item1.ToString(), holder, false);
			Boss b = (Boss)Kit.Add(go, t.Item2);
			b.bossName = t.Item1;
			b.boss = true;
			// The wide bosses hold their whole row from the start (their Init sets it after they are placed).
			b.enemyWidth = b is LoafBoss || b is DukeBoss || b is GibsBoss ? 3 : 1;
			b.health = 20f;
			b.enemySprites = Kit.Obj("Sprites", go);
			Kit.Add<Animator>(b.enemySprites);
			b.bulletOrigin = Kit.Obj("Bullet Origin", go).transform;
			Kit.Box(go, new Vector3(1f, 1.5f, 1f));
			// Bygone passes the fight on to its ghost, a boss of its own waiting hidden beside it.
			if (b is BygoneBoss) ((BygoneBoss)b).BygoneGhost = Ghost(holder);
			Kit.Fill(b);
			return b;
		}).ToArray();
	}

	static BygoneGhostBoss Ghost(GameObject holder)
	{
		BygoneGhostBoss g = Kit.Make<BygoneGhostBoss>("Bygone Ghost", holder, false);
		g.bossName = BossName.Bygone;
		g.boss = true;
		g.health = 5f;
		g.enemyType = Enemy.EnemyType.Flying;
		g.enemySprites = Kit.Obj("Sprites", g.gameObject);
		Kit.Add<Animator>(g.enemySprites);
		g.bulletOrigin = Kit.Obj("Bullet Origin", g.gameObject).transform;
		Kit.Box(g.gameObject, new Vector3(1f, 1.5f, 1f));
		return Kit.Fill(g);
	}

	// The spawn pools of the run, holding the prefabs by name.
	static void Pools()
	{
		GameObject holder = Kit.Obj("Pools");
		foreach ((string name, System.Collections.Generic.List<Transform> prefabs) in new[] { ("Enemies", Prefabs.EnemyPool), ("Blocks", Prefabs.BlockPool),
			("Status Effects", Prefabs.StatusPool), ("Bullets", Prefabs.BulletPool), ("Pool", Prefabs.MiscPool), ("PuzzleLines", Prefabs.LinePool), ("Combos", new System.Collections.Generic.List<Transform>()), ("Spells", Prefabs.SpellPool) })
		{
			SpawnPool pool = Kit.Make<SpawnPool>(name + " Pool", holder);
			pool.poolName = name;
			pool.prefabs = prefabs;
		}
	}
}
