// The prefabs the game's code instantiates or loads through Resources.Load ("Loading", "Character
// Sheet", "Heart & Map Camera", "Prime", "MapRoom", "Pickups/...", "Trinkets/Trinket ...",
// "Enemies/<name>"), and the prefabs the spawn pools hold. Made once, as assets.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

static class Prefabs
{
	// Enemy prefab name -> its component; the "Enemies" pool spawns them by name and
	// Resources.Load("Enemies/<name>") gives the same assets.
	public static readonly Dictionary<string, Type> Enemies = new Dictionary<string, Type>
	{
		{"Arsemouth", typeof(ArsemouthEnemy)}, {"Blib", typeof(Enemy)}, {"BlueBoney", typeof(BlueBoneyEnemy)},
		{"Butthead", typeof(ButtheadEnemy)}, {"DigDig", typeof(DigDigEnemy)}, {"Dip", typeof(DipEnemy)},
		{"Fly", typeof(FlyEnemy)}, {"Hopper", typeof(HopperEnemy)}, {"Imposter", typeof(ImposterEnemy)},
		{"Longit", typeof(LongitEnemy)}, {"MaskedImposter", typeof(MaskedImposterEnemy)}, {"Pooter", typeof(PooterEnemy)},
		{"PurpleBoney", typeof(PurpleBoneyEnemy)}, {"Shit", typeof(ShitEnemy)}, {"Stone", typeof(StoneEnemy)},
		{"Tado", typeof(TadoEnemy)}, {"WillOWisp", typeof(WilloWispEnemy)}, {"GreenBlib", typeof(Enemy)},
		{"Horney", typeof(HorneyEnemy)}, {"Host", typeof(HostEnemy)}, {"BoomFly", typeof(BoomFlyEnemy)},
		{"Larry", typeof(LarryEnemy)}, {"Tader", typeof(TaderEnemy)}, {"Burfer", typeof(BurferEnemy)},
		{"GreenBlobby", typeof(GreenBlobbyEnemy)}, {"CornyDip", typeof(DipEnemy)}, {"PeepEye", typeof(PeepEyeEnemy)},
		{"Screecher", typeof(ScreecherEnemy)}, {"Sucker", typeof(SuckerEnemy)}, {"Stony", typeof(StonyEnemy)},
		{"Curser", typeof(CurserEnemy)}, {"Poofer", typeof(PooferEnemy)}, {"MegaPoofer", typeof(MegaPooferEnemy)},
		{"RedBlobby", typeof(RedBlobbyEnemy)}, {"BlackBlobby", typeof(BlackBlobbyEnemy)}, {"Spookie", typeof(SpookieEnemy)},
		{"MirrorHauntLeft", typeof(MirrorHauntEnemy)}, {"MirrorHauntRight", typeof(MirrorHauntEnemy)}, {"Hanger", typeof(HangerEnemy)},
		{"Isaacs", typeof(IsaacsEnemy)}, {"MeatGolem", typeof(MeatGolemEnemy)}, {"FloatingCultist", typeof(FloatingCultistEnemy)},
		{"WalkingCultist", typeof(WalkingCultistEnemy)}, {"Tutorial", typeof(TutorialEnemy)}, {"Leechling", typeof(LeecherEnemy)},
		{"Greedling", typeof(GreedlingEnemy)}, {"RedCultist", typeof(RedCultistEnemy)}, {"Flipper", typeof(FlipperEnemy)},
		{"Shy Gal Mimic", typeof(ShyGalBoss)},
	};

	// The enemies that fly (their layouts put them in the air grid).
	static readonly string[] flying = { "Fly", "BoomFly", "Pooter", "WillOWisp", "Tutorial", "FloatingCultist", "RedCultist",
		"Hanger", "Spookie", "MirrorHauntLeft", "MirrorHauntRight", "PeepEye", "Screecher" };

	public static readonly List<Transform> EnemyPool = new List<Transform>(), BlockPool = new List<Transform>(),
		StatusPool = new List<Transform>(), BulletPool = new List<Transform>(), MiscPool = new List<Transform>(), LinePool = new List<Transform>(),
		SpellPool = new List<Transform>();

	public static void Make()
	{
		Loading();
		CharacterSheetPrefab();
		GuiCamera();
		Kit.Add<Animator>(Kit.Prefab("Prime", "Prime"));
		Kit.Prefab("MapRoom", "MapRoom");
		Pickups();
		foreach (TrinketName t in Enum.GetValues(typeof(TrinketName)))
			Kit.Prefab("Trinket " + t, "Trinkets/Trinket " + t);
		foreach (KeyValuePair<string, Type> e in Enemies) EnemyPool.Add(EnemyPrefab(e.Key, e.Value).transform);
		Resources.Register("Enemies/Digdig", Resources.Load("Enemies/DigDig"));
		PoolPrefabs();
	}

	// The icon materials per spell category, as SpellModel has them set.
	public static SpellMaterial[] SpellMaterials()
	{
		return Enum.GetValues(typeof(SpellElement.SpellCategory)).Cast<SpellElement.SpellCategory>()
			.Select(c => new SpellMaterial { category = c, active = new Material { name = c + " active" }, inactive = new Material { name = c + " inactive" } }).ToArray();
	}

	// The trinket materials per category, two texture pages each.
	public static TrinketMaterial[] TrinketMaterials()
	{
		return Enum.GetValues(typeof(TrinketElement.TrinketCategory)).Cast<TrinketElement.TrinketCategory>()
			.Select(c => new TrinketMaterial { category = c, material = new List<Material> { new Material { name = c + " 0" }, new Material { name = c + " 1" } } }).ToArray();
	}

	static void Loading()
	{
		GameObject p = Kit.Prefab("Loading", "Loading");
		p.tag = "Loading";
		LoadingController lc = Kit.Add<LoadingController>(p);
		// The scene ChooseYourBumbo's loadScene() goes to.
		lc.scene = "bumbo_proto3";
		Kit.Arr(lc, "loadingImages", 1);
	}

	// The characters, in BumboType order: stats, starting spells (with their costs) and the hidden
	// trinket each one carries.
	static void CharacterSheetPrefab()
	{
		GameObject p = Kit.Prefab("Character Sheet", "Character Sheet");
		CharacterSheet cs = Kit.Add<CharacterSheet>(p);
		cs.bumboList = new List<BumboObject>
		{
			Bumbo(CharacterSheet.BumboType.TheBrave, 3, 0, 1, 1, 1, 3, TrinketName.BraveHiddenTrinket, Spell(SpellName.LilRock, tooth: 2), Spell(SpellName.Pliers, bone: 4)),
			Bumbo(CharacterSheet.BumboType.TheStout, 4, 0, 2, 0, 2, 2, TrinketName.StoutHiddenTrinket, Spell(SpellName.Rock, poop: 4), Spell(SpellName.Lemon, pee: 4)),
			Bumbo(CharacterSheet.BumboType.TheNimble, 2, 0, 1, 1, 1, 4, TrinketName.NimbleHiddenTrinket, Spell(SpellName.FishHook, pee: 2), Spell(SpellName.TinyDice, booger: 3)),
			Bumbo(CharacterSheet.BumboType.TheWeird, 2, 1, 1, 2, 1, 3, TrinketName.WeirdHiddenTrinket, Spell(SpellName.BeeButt, booger: 4), Spell(SpellName.Toothpick, bone: 2)),
			Bumbo(CharacterSheet.BumboType.TheDead, 1, 2, 2, 1, 1, 3, TrinketName.DeadHiddenTrinket, Spell(SpellName.RubberBat, bone: 3), Spell(SpellName.Stick, tooth: 3)),
			Bumbo(CharacterSheet.BumboType.Eden, 1, 0, 1, 0, 1, 2, TrinketName.EmptyHiddenTrinket, Spell(SpellName.LilRock, bone: 2), Spell(SpellName.Rock, poop: 3)),
		};
	}

	static BumboObject Bumbo(CharacterSheet.BumboType type, int hp, int soul, int item, int luck, int puzzle, int dex, TrinketName hidden, params StartingSpell[] spells)
	{
		return new BumboObject { bumboType = type, hitPoints = hp, soulHearts = soul, itemDamage = item, luck = luck, puzzleDamage = puzzle,
			dexterity = dex, startingSpells = spells, startingTrinkets = new TrinketName[0], hiddenTrinket = hidden };
	}

	static StartingSpell Spell(SpellName s, int bone = 0, int booger = 0, int heart = 0, int pee = 0, int poop = 0, int tooth = 0)
	{
		return new StartingSpell { spell = s, boneCost = bone, boogerCost = booger, heartCost = heart, peeCost = pee, poopCost = poop, toothCost = tooth };
	}

	// The side HUD on its own camera: child 0 holds "SideGUI" with the six spell cards (top
	// first), the mana counters, the action points and the spell-ready banners.
	static void GuiCamera()
	{
		GameObject p = Kit.Prefab("Heart & Map Camera", "Heart & Map Camera");
		Kit.Add<Camera>(p);
		Kit.Add<CameraView>(p);
		GUISide gui = Kit.Add<GUISide>(p);
		GameObject side = Kit.Obj("SideGUI", Kit.Obj("GUI", p));
		for (int i = 0; i < 6; i++)
		{
			SpellView sv = Kit.Make<SpellView>("Spell " + (i + 1), side);
			sv.spellIndex = i;
			sv.transform.localPosition = new Vector3(0f, 2.5f - i, 0f);
			Kit.Box(sv.gameObject, new Vector3(1f, 0.8f, 0.1f));
			sv.spellMana1 = Kit.Obj("spellMana1", sv.gameObject);
			Kit.Add<MeshRenderer>(sv.spellMana1);
			Kit.Add<TextMeshPro>(Kit.Obj("Charge", sv.spellMana1));
			Kit.Arr(sv, "manaIconViews", 6);
			// Each cost icon shows its own number, named by its mana colour.
			for (int j = 0; j < 6; j++) { sv.manaIconViews[j].name = ((ManaType)j).ToString(); sv.manaIconViews[j].amount = Kit.Add<TextMeshPro>(sv.manaIconViews[j].gameObject); }
			Kit.Arr(sv, "spellMana2", 2);
			Kit.Arr(sv, "spellMana3", 3);
			Kit.Fill(sv);
			// The card's darkening (a disabled spell) is hidden until a spell is disabled.
			sv.disableObject.SetActive(false);
		}
		ManaCountObject mana = Kit.Make<ManaCountObject>("Mana", p);
		mana.mana_objects = Enum.GetNames(typeof(ManaType)).Select(n => Kit.Make<TextMeshPro>(n, mana.gameObject).gameObject).ToArray();
		ActionPointObject ap = Kit.Make<ActionPointObject>("Action Points", side);
		Kit.Add<Animator>(ap.gameObject);
		Kit.Arr(ap, "action_point_objects", 9);
		foreach (GameObject o in ap.action_point_objects) Kit.Add<MeshRenderer>(o);
		Kit.Arr(ap, "action_point_dust", 9);
		Kit.Fill(ap);
		Kit.Make<Combos>("Combos", side);
		Kit.Arr(Kit.Make<SpellReadyView>("Spell Ready", side), "spellReady", 6);

		HeartsView hearts = Kit.Make<HeartsView>("Hearts", p);
		Kit.Add<HealthController>(hearts.gameObject);
		hearts.heart = new GameObject[6];
		for (int i = 0; i < 6; i++) hearts.heart[i] = Heart("Heart " + (i + 1), hearts.gameObject);
		gui.heartsView = hearts;
		gui.moneyCount = Kit.Obj("Money Count", p);
		Kit.Add<TextMeshPro>(gui.moneyCount);
		Kit.Arr(gui, "hudChapterDecor", 4);
		Kit.Arr(gui, "trinkets", 4);
		for (int i = 0; i < 4; i++)
		{
			Kit.Add<MeshRenderer>(gui.trinkets[i]);
			Kit.Add<TrinketView>(gui.trinkets[i]).trinketIndex = i;
			Kit.Box(gui.trinkets[i], new Vector3(0.5f, 0.5f, 0.1f));
		}
		Kit.Arr(gui, "trinketUses", 4);
		Kit.Arr(gui, "trinketUsesCount", 4);
		// A slot's uses count sits on its uses badge and hides with it.
		for (int i = 0; i < 4; i++) gui.trinketUsesCount[i].transform.SetParent(gui.trinketUses[i].transform, false);
		foreach (string n in new[] { "enemyNotification", "generalNotification", "puzzleNotification", "spellNotification", "statsNotification", "trinketNotification" })
		{
			// Each notification shows its own text.
			GUINotificationView nv = Kit.Make<GUINotificationView>(n, p);
			nv.text = Kit.Make<TextMeshPro>("text", nv.gameObject);
			Kit.Set(gui, n, Kit.Fill(nv));
		}
		gui.actionPointGain = Kit.Fill(Kit.Make<ComboPeeView>("actionPointGain", p, false)).gameObject;
		foreach (string n in new[] { "manaDrainView", "manaGainView", "damageUpView", "loseMoveView", "doomedView" })
			Kit.Set(gui, n, Kit.Make<ManaDrainView>(n, p, false).gameObject);
		GameObject ios = Kit.Obj("iOS", p);
		gui.IOSActionPointCount = Kit.Obj("IOSActionPointCount", ios);
		Kit.Add<TextMeshPro>(gui.IOSActionPointCount);
		gui.iOSHideSpellsButton = Kit.Make<IOSSpellsButtonView>("iOSHideSpellsButton", ios).gameObject;
		gui.IOSOpenSpells = Kit.Obj("IOSOpenSpells", ios);
		Kit.Fill(gui);
	}

	// A heart: children 2 and 3 are the half and full pieces, each of two rendered parts.
	static GameObject Heart(string name, GameObject parent)
	{
		GameObject h = Kit.Obj(name, parent);
		HeartController hc = Kit.Add<HeartController>(h);
		for (int i = 0; i < 4; i++)
		{
			GameObject c = Kit.Obj(new[] { "Back", "Outline", "Half", "Full" }[i], h);
			if (i >= 2) for (int j = 0; j < 2; j++) Kit.Add<MeshRenderer>(Kit.Obj("Piece " + j, c));
		}
		for (int i = 0; i < 8; i++) hc.materials.Add(new Material { name = "heart " + i });
		Kit.Fill(hc);
		return h;
	}

	static void Pickups()
	{
		// The treasure room spawns it from the "Spells" pool.
		GameObject sp = Kit.Prefab("Spell Pickup", "Pickups/Spell Pickup");
		SpellPool.Add(sp.transform);
		SpellPickup s = Kit.Add<SpellPickup>(sp);
		Kit.Box(sp, new Vector3(0.5f, 0.7f, 0.1f));
		Kit.Add<Animator>(sp);
		s.spellNameObject = Kit.Make<TextMeshPro>("Spell Name", sp).gameObject;
		s.spellDescriptionObject = Kit.Make<TextMeshPro>("Spell Description", sp).gameObject;
		s.spellHolderObject = Kit.Make<MeshRenderer>("Spell Holder", sp).gameObject;
		s.manaCost1 = Kit.Obj("Mana Cost 1", sp);
		Kit.Arr(s, "manaCost2", 2);
		Kit.Arr(s, "manaCost3", 3);
		// Each cost shows its number on its first child, its mana type on its own texture.
		foreach (GameObject m in s.manaCost2.Concat(s.manaCost3).Prepend(s.manaCost1))
		{
			Kit.Add<TextMeshPro>(Kit.Obj("Amount", m));
			Kit.Add<MeshRenderer>(m);
		}
		Kit.Arr(s, "manaIconViews", 6);
		Kit.Fill(s);

		GameObject tp = Kit.Prefab("Trinket Pickup", "Pickups/Trinket Pickup");
		Kit.Box(tp, new Vector3(0.5f, 0.5f, 0.1f));
		Kit.Add<Animator>(tp);
		Kit.Fill(Kit.Add<TrinketPickupView>(tp));

		foreach (string n in new[] { "Heart Pickup", "Soul Heart Pickup", "Pickup Soul Heart" })
		{
			GameObject hp = Kit.Prefab(n, "Pickups/" + n);
			Kit.Box(hp, new Vector3(0.5f, 0.5f, 0.1f));
			Kit.Add<Animator>(hp);
			Kit.Fill(Kit.Add<HeartPickupView>(hp));
		}
	}

	// An enemy: its sprites object (with an animator, as the enemy scripts drive), the bullet
	// origin bosses look up, and what the enemy script references.
	public static GameObject EnemyPrefab(string name, Type type)
	{
		GameObject p = Kit.Prefab(name, type == typeof(ShyGalBoss) ? null : "Enemies/" + name);
		Enemy e = (Enemy)Kit.Add(p, type);
		Kit.Box(p, new Vector3(0.5f, 0.8f, 0.5f));
		e.enemySprites = Kit.Obj("Sprites", p);
		Kit.Add<Animator>(e.enemySprites);
		Kit.Add<MeshRenderer>(e.enemySprites);
		e.bulletOrigin = Kit.Obj("Bullet Origin", p).transform;
		e.enemyType = flying.Contains(name) ? Enemy.EnemyType.Flying : Enemy.EnemyType.Ground;
		if (Enum.TryParse(name, out EnemyName en)) e.enemyName = en;
		// Larry, Tader and Burfer, out of enemyinfo.txt's reach, start as a Tado and a DigDig do.
		e.health = e is LarryEnemy || e is TaderEnemy ? 4f : e is BurferEnemy ? 3f : 1f;
		// A poop pile is a target but not a living enemy.
		e.isPoop = name == "Shit";
		if (e is FloatingCultistEnemy)
		{
			((FloatingCultistEnemy)e).spawnGroundEnemies = new[] { EnemyName.Dip, EnemyName.Tado };
			((FloatingCultistEnemy)e).spawnFlyingEnemies = new[] { EnemyName.Fly, EnemyName.Pooter };
		}
		// The poop pile's three looks, one per health point.
		if (e is ShitEnemy) ((ShitEnemy)e).shitStates = Enumerable.Range(1, 3).Select(i => new Enemy.EnemySprite { spriteObject = Kit.Obj("State " + i, e.enemySprites) }).ToArray();
		Kit.Fill(e);
		return p;
	}

	// What the spawn pools hold: puzzle blocks and tiles, status pop-ups, bullets, columns, lines.
	static void PoolPrefabs()
	{
		GameObject block = Kit.Prefab("Block");
		Block b = Kit.Add<Block>(block);
		b.goo = Kit.Fill(Kit.Make<SplatView>("Goo", block, false));
		b.darkness = Kit.Fill(Kit.Make<SplatView>("Darkness", block, false));
		Kit.Add<MeshRenderer>(b.goo.gameObject);
		Kit.Box(block, new Vector3(0.4f, 0.4f, 0.1f));
		Kit.Fill(b, "blockObject");
		BlockPool.Add(block.transform);
		foreach (Block.BlockType t in Enum.GetValues(typeof(Block.BlockType)))
		{
			string[] names = t == Block.BlockType.Wild || t == Block.BlockType.Curse ? new[] { "Tile " + t } : Enumerable.Range(1, 4).Select(i => "Tile " + t + " " + i).ToArray();
			foreach (string n in names.Concat(new[] { "Inactive Tile " + t + " 1" }))
			{
				GameObject tile = Kit.Prefab(n);
				Kit.Add<MeshRenderer>(tile);
				if (t == Block.BlockType.Wild) Kit.Arr(Kit.Add<TileWildView>(tile), "wild", 3);
				if (t == Block.BlockType.Curse) Kit.Fill(Kit.Add<TileCurseView>(tile));
				BlockPool.Add(tile.transform);
			}
		}
		foreach (string n in new[] { "Block Dust", "Curse Dust" })
		{
			BlockDustView dust = Kit.Add<BlockDustView>(Kit.Prefab(n));
			dust.despawnOnComplete = true;
			BlockPool.Add(dust.transform);
		}
		StatusPool.Add(Kit.Fill(Kit.Add<BoomView>(Kit.Prefab("Boom"))).transform);
		StatusPool.Add(Kit.Fill(Kit.Add<LoseMoveView>(Kit.Prefab("Lose_Move"))).transform);
		GameObject fog = Kit.Prefab("Fog");
		Kit.Add<MeshRenderer>(Kit.Obj("Cloud", fog));
		StatusPool.Add(Kit.Fill(Kit.Add<FogEffectView>(fog)).transform);
		StatusPool.Add(Kit.Fill(Kit.Add<BloodShieldEffectView>(Kit.Prefab("Blood Shield"))).transform);
		foreach (string n in new[] { "Bullets Red", "Corn_Bullet" }) BulletPool.Add(Kit.Prefab(n).transform);
		GameObject col = Kit.Prefab("Clickable Column");
		Kit.Box(col, new Vector3(1f, 3f, 1f));
		MiscPool.Add(Kit.Fill(Kit.Add<ClickableColumnView>(col)).transform);
		LinePool.Add(Kit.Fill(Kit.Add<PuzzleLinesView>(Kit.Prefab("Puzzle Lines"))).transform);
	}
}
