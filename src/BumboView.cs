/*
 * Gathers public references to scene objects and components in one place: cameras, warnings, GUI
 * pieces, projectile and particle views, combo views, debug canvases, bosses and more. It has no
 * behaviour, so other code reads these fields directly. Nothing here sets, checks or orders them.
 * Each reference stays null until it is assigned in the inspector or by other code. Only spells
 * and bossesDict have initializers, so they start out empty rather than null.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;



// Тут собраны все ссылки на объекты, разбросанные по уровню
public class BumboView : BumboElement
{
    public EventsView eventsView;

    public CameraView mainCamera;
    public GameObject mainCameraView;
    public CameraView GUICamera;

    public GameObject monsterTurn;
    public GameObject ambushWarning;
    public GameObject primeWarning;
    public GameObject berserkWarning;

    public TextMeshPro tileManaCountView;
    public ManaDebrisView manaDebrisView;
    public GameObject comboGunkView;
    public NavigationView navigation;

    public BoxView boxes;

    public SignView signView;

    public ComboQueueView comboQueueView;

    public ShitView shitView;

    public ClickableColumnView[] clickableColumnViews;
    public GameObject castWhereSignView;

    public List<GameObject> rewardBags;

    public List<SpellView> spells = new List<SpellView>();
    public ReflectionProbe reflectionProbe;
    public HeartsView hearts;
    public MapView mapView;

    public Combos combos;
    public ActionPointObject actionPoints;
    public ManaCountObject manaView;
    public TrinketView trinkets;

    public GameObject sideGUI;

    public Puzzle puzzle;

    public BumboHurtView bumboHurt;

    public Boss tmpBoss;

    public GameObject coinCount;
    public SoundsView soundsView;

    /// <summary>
    /// Keyed by BossName, so each name maps to at most one Boss; Add with an existing key throws,
    /// while assigning through the indexer replaces the old entry.
    /// </summary>
    public Dictionary<BossName, Boss> bossesDict = new Dictionary<BossName, Boss>();

    public GameObject menuDebugView;
    public DebugRoomCanvasView roomDebugView;
    public DebugAddSpellCanvasView addSpellDebugView;
    public DebugAddTrinketCanvasView addTrinketDebugView;
    public DebugLoadRoomCanvasView loadRoomDebugView;
    public ChooseBossDebugCanvasView chooseBossDebugCanvasView;

    public GameObject blockBlock;

    public IOSMenuButtonView IOSMenuBUttonView;

    public IOSSpellsButtonView sideGUIIOSReturn;
    public GameObject spellCountIOS;
    public GameObject IOSActionPoints;
    public GameObject IOSSpellButton;

    public StatsView statsView;

    // Handles throwing Bumbo's limbs
    public BumboThrowView bumboThrow;

    public ProjectileView bumboProjectileBone;
    public ProjectileView bumboProjectileBooger;
    public ProjectileView bumboProjectileTooth;
    public ProjectileView bumboProjectileHeart;
    public ProjectileView bumboProjectilePoop;
    public ProjectileView bumboProjectilePee;
    public ProjectileView bumboProjectileCurse;
    public ProjectileView bumboProjectileWild;

    // IOS Stuff
    public List<IOSSpellTypeView> IOSSpellType;

    public SpellWandView spellWand;

    public BumboDeadView bumboDeadView;
    public Light bumboDeadLightView;

    public Boss[] bosses;

    public SpellReadyView spellReadyView;

    public BoneGameView[] boneGames;

    public ExitButtonView boneGameExitButton;
    public BoneClueView[] boneCluesInRoom;

    public StolenManaView stolenManaView;

    public GibsView gibsView;

    public DecorationView decorationView;

    public MapLightView mapLightView;

    public GameObject[] cameraFrames;

    public Boss bossDebug;

    public PuzzlePlacementView puzzlePlacement;

    public MissView missView;

    public BossSignView bossSignView;

    public CoinView coinTemplateView;

    public FartView fartParticles;

    public HitParticleView hitParticles;
    public HitParticleView bloodParticles;

    public ComboBoneMegaView comboBoneMegaView;

    public ComboToothMegaView comboToothMegaView;
    public ComboBoogerMegaView comboBoogerMegaView;
    public ComboPeeMegaView comboPeeMegaView;
    public ComboHeartMegaView comboHeartMegaView;

    public GamblingView gamblingView;

    public List<ComboQueueIconView> boneQueueIconViews;

    public List<ComboQueueIconView> boogerQueueIconViews;
    public List<ComboQueueIconView> poopQueueIconViews;
    public List<ComboQueueIconView> toothQueueIconViews;
    public ComboQueueIconView flickQueueIconView;
    public ComboQueueIconView spellQueueIconView;

    public LevelMusicView levelMusicView;

    public BowlingArrowView bowlingArrowView;

    public EndTurnView endTurnView;
    public LightFlashView healthFlashView;
    public LightFlashView movesFlashView;

    public GameObject blockPool;

    public GameObject menuView;
    public TimerView timerView;
    public PeeParticleView peeParticleView;

    public SpellAttackView spellAttackView;

    public DeadBumboPicView deadBumboPicView;

    public GameObject[] bossRewardParents;

    public GameObject defStickerYellowBelt;
    public GameObject defStickerBrownBelt;
    public GameObject defStickerOrangeBelt;
    public GameObject defStickerWhiteBelt;
    public GameObject defStickerOldPillow;
    public GameObject defStickerSmokeMachine;
    public GameObject defStickerBarbedWire;
    public GameObject defStickerTrashcanLid;
    public GameObject defStickerEuthanasia;
}
