// The run's debug panels, DebugController's views: the command menu (DebugButtonView buttons and
// the floor changers), the room editor (its 3x3 ground and air squares and the enemy palette), the
// room list (load / delete), the spell and trinket editors, the boss list, and the fake cursor
// (MouseView) the panels take the focus from. The scene ticks the debug switch
// (debugButtonEnabled): P during a fight opens the menu (Puzzle).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void DebugViews(BumboApplication app, GameObject root)
	{
		BumboView view = app.view;
		app.controller.debugController.debugButtonEnabled = true;
		Kit.Make<MouseView>("Mouse", root).cam = view.mainCamera.GetComponent<Camera>();

		GameObject menu = view.menuDebugView = Kit.Obj("Debug Menu", root, false);
		DebugButtonView b = Kit.Add<DebugButtonView>(menu);
		Menu("Debug Commands", menu, true, ("Max Out Coins", b.MaxOutCoins), ("Edit Room", b.EditRoom), ("Load Room", b.LoadRoom),
			("Save Room", b.SaveRoom), ("Save New Room", b.SaveNewRoom), ("Delete Current Room", b.DeleteCurrentRoom), ("Delete Room", b.DeleteRoom),
			("Edit Spells", b.EditCurrentSpells), ("Edit Trinkets", b.EditCurrentTrinkets), ("Add Random Spell", b.AddRandomSpell),
			("Add Random Stat", b.AddRandomStat), ("Finish Floor", b.FinishFloor), ("Go To Boss", b.GoToBoss), ("Go To Treasure", b.GoToTreasure),
			("Go To Shop", b.GoToShop), ("Go To Bone Game", b.GoToBoneGame), ("Commit Suicide", b.CommitSuicide), ("Clear Room", b.ClearRoom),
			("Max Out Mana", b.MaxOutMana), ("Make A Champion", b.MakeAChampion), ("Bone Combo", b.MakeBoneCombo), ("Booger Combo", b.MakeBoogerCombo),
			("Heart Combo", b.MakeHeartCombo), ("Pee Combo", b.MakePeeCombo), ("Poo Combo", b.MakePooCombo), ("Tooth Combo", b.MakeToothCombo), ("Exit Debug", b.Exit));
		for (int i = 1; i <= 4; i++)
		{
			DebugChangeFloor f = Kit.Make<DebugChangeFloor>("Floor " + i, menu);
			f.floor = i;
			Button(f.gameObject, "Floor " + i).onClick.AddListener(f.UpdateFloor);
		}

		DebugRoomCanvasView room = view.roomDebugView = Kit.Make<DebugRoomCanvasView>("Debug Room", root, false);
		room.groundLabel = Label("Ground", room.gameObject, "Ground").gameObject;
		room.airLabel = Label("Air", room.gameObject, "Air").gameObject;
		room.doneButton = Panel("Done", room.gameObject);
		room.applyButton = Panel("Apply", room.gameObject);
		room.exitButton = Panel("Exit", room.gameObject);
		for (int t = 0; t < 2; t++)
			for (int y = 0; y < 3; y++)
				for (int x = 0; x < 3; x++)
				{
					DebugRoomSquareView s = Kit.Make<DebugRoomSquareView>((t == 0 ? "Ground " : "Air ") + x + "," + y, room.gameObject);
					s.x = x;
					s.y = y;
					s.type = t == 0 ? Enemy.EnemyType.Ground : Enemy.EnemyType.Flying;
					Kit.Add<Image>(s.gameObject);
				}
		// The palette: one entry per enemy, named as the enemy (the editor keys its icons so).
		GameObject palette = Kit.Obj("Enemies", room.gameObject);
		foreach (EnemyName n in app.model.enemyModel.enemies.Keys)
		{
			DebugEnemyView e = Kit.Make<DebugEnemyView>(n.ToString(), palette);
			e.enemyName = n;
			e.icon = Label("Icon", e.gameObject, n.ToString()).gameObject;
			Button(e.gameObject, null).onClick.AddListener(e.Select);
		}
		Kit.Add<Dropdown>(Kit.Make<DebugDifficultyView>("Difficulty", room.gameObject).gameObject);
		Kit.Fill(room);

		DebugLoadRoomCanvasView list = view.loadRoomDebugView = Kit.Make<DebugLoadRoomCanvasView>("Debug Room List", root, false);
		list.roomList = Kit.Obj("Rooms", list.gameObject).transform;
		DebugRoomDetailsView row = list.roomDetailsTemplate = Kit.Make<DebugRoomDetailsView>("Room Row", list.gameObject, false);
		row.roomLabel = Label("Label", row.gameObject, "");
		row.roomContents = Label("Contents", row.gameObject, "");
		ClickCall.On(row, "SelectRoom");
		Panel("Exit", list.gameObject);

		DebugAddSpellCanvasView spells = view.addSpellDebugView = Kit.Make<DebugAddSpellCanvasView>("Debug Spells", root, false);
		spells.spellContainers = new DebugSpellContainerView[6];
		for (int i = 0; i < 6; i++)
		{
			DebugSpellContainerView c = spells.spellContainers[i] = Kit.Make<DebugSpellContainerView>("Spell Slot " + (i + 1), spells.gameObject);
			c.spellNameLabel = Label("Name", c.gameObject, "None");
			Kit.Fill(c);
			Button(c.gameObject, null).onClick.AddListener(c.Fill);
		}
		DebugSpellView sv = spells.spellViewTemplate = Kit.Make<DebugSpellView>("Spell", spells.gameObject, false);
		sv.text = Label("Name", sv.gameObject, "");
		ClickCall.On(Kit.Fill(sv), "Select");
		spells.spellsParent = Kit.Obj("Spells", spells.gameObject).transform;
		spells.doneButton = Panel("Done", spells.gameObject);
		spells.applyButton = Panel("Apply", spells.gameObject);
		spells.exitButton = Panel("Exit", spells.gameObject);
		Kit.Fill(spells);

		DebugAddTrinketCanvasView trinkets = view.addTrinketDebugView = Kit.Make<DebugAddTrinketCanvasView>("Debug Trinkets", root, false);
		trinkets.trinketContainers = new DebugTrinketContainerView[4];
		for (int i = 0; i < 4; i++)
		{
			DebugTrinketContainerView c = trinkets.trinketContainers[i] = Kit.Make<DebugTrinketContainerView>("Trinket Slot " + (i + 1), trinkets.gameObject);
			c.trinketNameLabel = Label("Name", c.gameObject, "None");
			Kit.Fill(c);
			Button(c.gameObject, null).onClick.AddListener(c.Fill);
		}
		DebugTrinketView tv = trinkets.trinketViewTemplate = Kit.Make<DebugTrinketView>("Trinket", trinkets.gameObject, false);
		tv.text = Label("Name", tv.gameObject, "");
		ClickCall.On(Kit.Fill(tv), "Select");
		trinkets.trinketsParent = Kit.Obj("Trinkets", trinkets.gameObject).transform;
		trinkets.doneButton = Panel("Done", trinkets.gameObject);
		trinkets.applyButton = Panel("Apply", trinkets.gameObject);
		trinkets.exitButton = Panel("Exit", trinkets.gameObject);
		Kit.Fill(trinkets);

		ChooseBossDebugCanvasView boss = view.chooseBossDebugCanvasView = Kit.Make<ChooseBossDebugCanvasView>("Debug Bosses", root, false);
		boss.bossNameParent = Kit.Obj("Bosses", boss.gameObject).transform;
		boss.bossNameTemplate = Kit.Make<DebugBossNameView>("Boss", boss.gameObject, false);
		boss.bossNameTemplate.text = Label("Name", boss.bossNameTemplate.gameObject, "");
		ClickCall.On(boss.bossNameTemplate, "Select");
		boss.exitButton = Panel("Exit", boss.gameObject);
	}

	// A UI button on the object, with its label.
	static Button Button(GameObject go, string label)
	{
		Kit.Add<Image>(go);
		if (label != null) Kit.Add<Text>(Kit.Obj("Text", go)).text = label;
		return Kit.Add<Button>(go);
	}

	static TextMeshProUGUI Label(string name, GameObject parent, string text)
	{
		TextMeshProUGUI t = Kit.Make<TextMeshProUGUI>(name, parent);
		t.text = text;
		return t;
	}

	// A panel's Done / Apply / Exit button.
	static DebugButtonView Panel(string name, GameObject parent)
	{
		DebugButtonView d = Kit.Make<DebugButtonView>(name, parent);
		Button(d.gameObject, name).onClick.AddListener(name == "Done" ? d.Done : name == "Apply" ? (UnityEngine.Events.UnityAction)d.Apply : d.Exit);
		return d;
	}
}

/// <summary>
/// A UI button's persistent onClick on a template the game clones: it names a method of a
/// component, and a clone calls it on the clone's own component (Instantiate remaps the reference).
/// </summary>
public class ClickCall : MonoBehaviour
{
	public Component target;
	public string method;

	public static void On(Component target, string method)
	{
		ClickCall c = target.gameObject.AddComponent<ClickCall>();
		c.target = target;
		c.method = method;
		Kit.Box(target.gameObject, new Vector3(0.5f, 0.5f, 0.5f));
	}

	void OnMouseDown()
	{
		target.SendMessage(method);
	}
}
