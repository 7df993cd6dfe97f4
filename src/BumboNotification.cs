/// <summary>
/// Holds the string keys used as notification names, such as the value
/// BumboUnlockApplication.Notify passes to a controller's OnNotification as the event path. Senders
/// and receivers compare these strings, so each value has to stay distinct, and a receiver reacts
/// to the value rather than to the constant's name. Because the fields are const, their values are
/// copied into the code that uses them at compile time.
/// </summary>
public class BumboNotification
{
    /// <summary>
    /// Keys are lowercase words joined by dots, and the first word groups related keys, as with
    /// acquire, spell and debug.
    /// </summary>
    public const string AcquireSpell        = "acquire.spell";
    public const string AcquireNeedle       = "acquire.needle";
    public const string CastSpell           = "spell.cast";
    /// <summary>
    /// The value starts with the debug prefix even though the constant sits among the gameplay
    /// keys, so handlers have to match this exact string.
    /// </summary>
    public const string DoneShopping        = "debug.done.shopping";
    public const string EndTurn             = "end.turn";
    public const string GameOverExitToMenu  = "gameover.exittomenu";
    public const string GameOverRetry       = "gameover.retry";
    public const string NavigationMove      = "navigation.move";
    /// <summary>
    /// The value starts with bonegame rather than bone, so it can never equal the value of
    /// AttackBone.
    /// </summary>
    public const string SelectBoneInGame    = "bonegame.select";
    // Combat notifications
    public const string AttackBone          = "attack.bone";        // attack bumbo does with bone
    public const string AttackTooth         = "attack.tooth";       // attack bumbo does with tooth
    public const string AttackBooger        = "attack.booger";      // attack bumbo does with booger
    public const string PuzzleHeal          = "puzzle.heal";        // special heal notification for HUD
    public const string EnemyHurt           = "enemy.hurt";         // MonsterController notifies this when Model.monster changes
    public const string EnemyTurn           = "enemy.turn";         // MonsterController begins a turn
    public const string NextDialog          = "next.dialog";        // iterate to next dialog interaction
    public const string ComboEvent          = "combo.event";        // Event called on completion of combo
    public const string IdleEvent           = "idle.event";         // Event called when mouse is idle
    public const string ResetCamera         = "reset.camera";       // Return camera to default orientation
    public const string EnemyAttack         = "enemy.attack";
    public const string MissAttack          = "miss.attack";
    public const string NoActionPoints      = "no.action.points";
    public const string EnemyAttackBlocked  = "enemy.attack.blocked";
    // Event for Bumbo's death
    public const string PlayerKilled        = "player.killed";      // Bumbo is no more!
    public const string BumboHurt           = "bumbo.hurt";
    public const string EnemiesMove         = "enemies.move";
    //Player notifications
    public const string SelectSpell         = "select.spell";
    /// <summary>
    /// Selecting a spell and cancelling that selection are sent as two separate keys, SelectSpell
    /// and this one.
    /// </summary>
    public const string CancelSpell         = "cancel.spell"; 
    //Scene notifications
    public const string LoadScene           = "load.scene";
    // DEBUG notifications
    public const string DebugAddRandomSpell = "debug.add.random.spell";
    public const string DebugAddRandomStat  = "debug.add.random.stat";
    public const string DebugApply          = "debug.apply";
    public const string DebugBoneGame       = "debug.go.to.bonegame";
    public const string DebugCasino         = "debug.go.to.casino";
    public const string DebugChangeFloor    = "debug.change.floor";
    public const string DebugChangeRoomDifficulty = "debug.change.room.difficulty";
    public const string DebugClearRoom      = "debug.clear.room";
    public const string DebugBoss           = "debug.go.to.boss";   
    public const string DebugDeleteCurrentRoom = "debug.delete.current.room";
    public const string DebugDeleteRoom     = "debug.delete.room";
    public const string DebugDone           = "debug.done";
    /// <summary>
    /// The value is debug.edit.spell in the singular, while the trinket key uses the plural, so a
    /// receiver must compare against these exact strings.
    /// </summary>
    public const string DebugEditCurrentSpells = "debug.edit.spell";
    public const string DebugEditCurrentTrinkets = "debug.edit.trinkets";
    public const string DebugEditRoom       = "debug.edit.room";
    public const string DebugExit           = "debug.exit";
    public const string DebugEyeDrop        = "debug.eye.drop";
    public const string DebugLoadRoom       = "debug.load.room";
    public const string DebugMaxOutMana     = "debug.max.out.mana";
    public const string DebugSaveRoom       = "debug.save.room";
    /// <summary>
    /// The value is debug.new.room and does not contain the word save that appears in the
    /// constant's name.
    /// </summary>
    public const string DebugSaveNewRoom    = "debug.new.room";
    public const string DebugSelectEnemy    = "debug.select.enemy";
    public const string DebugSelectRoom     = "debug.select.room";
    public const string DebugSelectSpell    = "debug.select.spell";
    public const string DebugSelectTrinket  = "debug.select.trinket";
    public const string DebugShop           = "debug.go.to.shop";
    public const string DebugSuicide        = "debug.commit.suicide";
    public const string DebugTreasure       = "debug.go.to.treasure";
    public const string DebugSelectBoss     = "debug.select.boss";
    //  Debug Combo notifications
    public const string DebugMakeAChampion  = "debug.make.a.champion";
    public const string DebugBoneCombo      = "debug.bone.combo";
    public const string DebugBoogerCombo    = "debug.booger.combo";
    public const string DebugHeartCombo     = "debug.heart.combo";
    public const string DebugPeeCombo       = "debug.pee.combo";
    public const string DebugPooCombo       = "debug.poo.combo";
    public const string DebugToothCombo     = "debug.tooth.combo";

    /// <summary>
    /// It comes after the combo keys but belongs to the debug group through its prefix.
    /// </summary>
    public const string DebugMaxCoin        = "debug.max.coins";
}
