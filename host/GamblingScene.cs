// "gambling": the stop between floors, reached with the run's Application (kept through the
// load): the camera with its two navigation arrows, the cup game, the wheel, the shop, the side
// HUD (a "Heart & Map Camera") and the chapter intro that leads to the next floor.
using System.Linq;
using TMPro;
using UnityEngine;

static partial class Scenes
{
	static void Gambling()
	{
		GameObject root = Kit.Obj("Gambling");
		Kit.Add<GamblingApplication>(root);
		GamblingModel model = Kit.Make<GamblingModel>("Gambling Model", root);
		GamblingView view = Kit.Make<GamblingView>("Gambling View", root);
		GamblingController ctl = Kit.Make<GamblingController>("Gambling Controller", root);

		// The side HUD and the spell cards, as the run shows them.
		GameObject hud = (GameObject)Object.Instantiate(Resources.Load("Heart & Map Camera"));
		hud.SetActive(false);
		GUISide gui = hud.GetComponent<GUISide>();
		ctl.GUICamera = hud.GetComponent<CameraView>();
		ctl.sideGUI = view.sideGUI = hud.transform.GetChild(0).Find("SideGUI").gameObject;
		ctl.spellViews = hud.GetComponentsInChildren<SpellView>(true).OrderBy(s => s.spellIndex).ToList();
		ctl.statsView = view.statsView = gui.statsView;
		view.heartsView = gui.heartsView;
		view.coinCount = view.moneyCountView = gui.moneyCount;
		ctl.healthController = gui.heartsView.GetComponent<HealthController>();

		// The camera stands at station 1 (the wheel) between its two arrows.
		GameObject rig = Kit.Obj("Gambling Camera", root);
		rig.transform.position = new Vector3(0f, 1f, -5.68f);
		rig.tag = "MainCamera";
		Kit.Add<Camera>(rig);
		Kit.Add<CameraView>(rig);
		GamblingCameraView gcv = ctl.gamblingCameraView = view.gamblingCameraView = Kit.Add<GamblingCameraView>(rig);
		gcv.leftArrow = Arrow("Left Arrow", rig, -1);
		gcv.rightArrow = Arrow("Right Arrow", rig, 1);

		CupGamble cups = ctl.cupGamble = Kit.Make<CupGamble>("Cup Game", root);
		cups.cups = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			SkullCup cup = Kit.Make<SkullCup>("Cup " + (i + 1), cups.gameObject);
			cup.cupIndex = i;
			cup.transform.localPosition = new Vector3(i - 1f, 0f, 0f);
			GameObject cap = Kit.Obj("Skull Cap", cup.gameObject);
			cap.tag = "Skull Cap";
			Kit.Fill(cup);
			cups.cups[i] = cup.gameObject;
		}
		Kit.Fill(cups);
		WheelView wheel = view.wheelView = Kit.Make<WheelView>("Wheel", root);
		Kit.Arr(wheel, "statSlices", 6);
		Kit.Arr(wheel, "coinSlices", 6);
		foreach (GameObject s in wheel.statSlices.Concat(wheel.coinSlices)) Kit.Add<MeshRenderer>(s);
		wheel.gamblingController = ctl;
		Kit.Fill(wheel);
		Kit.Fill(Kit.Make<WheelSpin>("Wheel Spin", wheel.gameObject)).wheelView = wheel;

		Shop shop = ctl.shop = view.shop = Kit.Make<Shop>("Shop", root);
		foreach (int i in new[] { 1, 2, 3, 4 })
		{
			Kit.Set(shop, "item" + i, Kit.Obj("Item " + i, shop.gameObject));
			ItemPriceView price = Kit.Make<ItemPriceView>("Item " + i + " Price", shop.gameObject);
			price.priceText = Kit.Add<TextMeshPro>(price.gameObject);
			Kit.Set(shop, "item" + i + "Price", price);
		}
		// The exit sign the right arrow shows at the shop end.
		gcv.rightArrow.exit.name = "Shop Exit";
		Kit.Add<ShopExitView>(gcv.rightArrow.exit);

		IntrosView intros = view.introsView = Kit.Make<IntrosView>("Chapter Intros", root);
		intros.introCamera = rig.GetComponent<Camera>();
		intros.controller = ctl;
		intros.chapterIntroViews = new ChapterIntroView[4];
		for (int i = 0; i < 4; i++) intros.chapterIntroViews[i] = Kit.Fill(Kit.Make<ChapterIntroView>("Chapter " + (i + 1) + " Intro", intros.gameObject, false));
		Kit.Fill(intros, "bumbo");
		view.bumbos = new SelectBumboAnimation[6];
		for (int i = 0; i < 6; i++)
		{
			SelectBumboAnimation b = Kit.Make<SelectBumboAnimation>(((CharacterSheet.BumboType)i).ToString(), root, false);
			b.bumboSelect = b.gameObject;
			view.bumbos[i] = Kit.Fill(b);
		}
		view.menuView = PauseMenu(root);
		Kit.Fill(view);
		Kit.Fill(ctl, "characterSheet");
		Kit.Fill(model, "characterSheet", "prick");
		Kit.Add<Music>(Kit.Obj("Music"));
		hud.SetActive(true);
	}

	// A navigation arrow (tag "Navigation") on the camera, with the exit marker it shows at an end.
	static GamblingNavigation Arrow(string name, GameObject rig, short direction)
	{
		GameObject a = Kit.Obj(name, rig);
		a.tag = "Navigation";
		a.transform.localPosition = new Vector3(direction * 2f, 0f, 2f);
		GamblingNavigation nav = Kit.Add<GamblingNavigation>(a);
		nav.direction = direction;
		Kit.Fill(nav);
		return nav;
	}
}
