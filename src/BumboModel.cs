/*
 * Holds the game's shared state in one component: settings, sub-models, the live enemy list, mana,
 * health, camera positions and per-turn flags that controllers read and write through app.model.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Attributes;

[DisallowMultipleComponent, AddComponentMenu("BumboModel")]

public class BumboModel : BumboElement 
{
    public bool skipTutorial;
    [System.Attributes.Default(false)]
    public bool pax = true; //sound
    [System.Attributes.Default(false)]
    public bool music = true;

    public float puzzleAnimationSpeed = 1;
    public float enemyAnimationSpeed = 1;
    public float puzzleSensitivity = 1.5f;

    public bool useDebugBoss = false;
    public BossName debugBoss;

    public int totalTrinkets;

    public MapModel mapModel;
    public SpellModel spellModel;
    public AIModel aiModel;
    public PuzzleModel puzzleModel;
    public TrinketModel trinketModel;

    /// <summary>
    /// AIController walks this list in every enemy phase, and DeleteEnemy removes entries from it.
    /// </summary>
    public List<Enemy> enemies = new List<Enemy>();
    public BumboEvent bumboEvent;

    public BumboState gameState;
    public EnemyModel enemyModel;
    public BoneGameModel boneGameModel;

    /// <summary>
    /// Six counters, one per index; spellJustNowReady has the same length.
    /// </summary>
    public short[] mana = new short[6];
    /// <summary>
    /// Its currentFloor chooses the prime cap in AIController.UnderPrimeLimit.
    /// </summary>
    public CharacterSheet characterSheet;

    /// <summary>
    /// Each int key maps to a list of transforms.
    /// </summary>
    public Dictionary<int, List<TransformProperties>> rewardPositions = new Dictionary<int, List<TransformProperties>>();
    
    public TransformProperties cameraNavigationPosition;
    public TransformProperties cameraPuzzlePosition;
    public TransformProperties cameraEnemyTurnPosition;
    

    public short actionPoints;
    public short actionPointModifier;

    public float hitPoints;
    public float soulHearts;

    public float enemyAttackSpeed = 1;
    public float bumboAttackSpeed = 1;

    public int wildTiles;

    public int attackColumn;

    public List<Combo> combos = new List<Combo>();

    public Vector3 bumboHurtOrigin;

    public bool iOS;
    
    public Vector3 sideGUIPosition;
    public Vector3 sideGUIReturnPosition;

    public int numberOfMatches;

    public bool firstTurn;

    public BossName bossName;
    public BossName[] availableBossName;

    public int needleSpellUses;
    /// <summary>
    /// Maps each needle appearance to its use.
    /// </summary>
    public Dictionary<NeedleController.Appearance, NeedleController.Use> needleUses = new Dictionary<NeedleController.Appearance, NeedleController.Use>();
    public List<int> needlePositionIndex = new List<int>();

    public int enemyTurnsGoneUnused;

    public bool showTileParticles = true;

    public GamblingModel gamblingModel;

    public Color enemyHighlightColor;
    public Color spencersEnemyColor;
    public Color spencersCurseColor;

    public SpellElement treasureSpellBuffer;

    public Block.BlockType puzzleFlickType; 

    public bool defaultLightOn;

    public bool[] trinketIsFake;
    public TrinketElement[] fakeTrinkets;

    /// <summary>
    /// isEnemyCountering and counteringEnemy are separate fields, so code that sets one has to keep
    /// the other in step.
    /// </summary>
    public Enemy counteringEnemy;
    public bool isEnemyCountering;
    public List<FogEffectView> counteringFog = new List<FogEffectView>();
    public bool isFogCountering;

    /// <summary>
    /// ActEnemies raises this to the largest override of any acting enemy and never lowers it.
    /// </summary>
    public float actTimeOverride;

    public bool didntTakeDamage = true;
    public bool startWithHalfHeart;
    public bool endWithHalfHeart;

    /// <summary>
    /// Its unlocks flags 0 and 7 change the prime cap used by AIController.
    /// </summary>
    public Progression progression;
    public TrinketName trinketReward;
    /// <summary>
    /// Six flags, matching the six mana entries.
    /// </summary>
    public bool[] spellJustNowReady = new bool[6];
    public bool dontGoToNextEnemyAttack = false;

    public bool poopHit;
    public int bumboHappy;

    public int combosMade;

    public bool checkPuzzleAfterAttack;
    public bool waitTilAttackIsFinished;
}
