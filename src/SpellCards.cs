/*
 * Defines the "Use" and "Defense" spell cards, each of which overrides CastSpell and acts directly
 * on the shared app model, view and controller. Most casts follow one pattern: pass the
 * base.CastSpell gate, clear spellModel.currentSpell and spellQueued, change the model, show a
 * notification, then hand control back through an event, usually IdleEvent. QuakeSpell is the one
 * timed chain: CastSpell fills a target list and DOTween callbacks drain it one rock at a time
 * before FinishedAttack sets the closing event. CraftPaperSpell works in two steps: CastSpell
 * opens a spell-picking event, and AlterSpell finishes the cast once a spell index is chosen. The
 * defense spells mostly add one modifier object per spell name to the character sheet and never
 * stack it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// A charged Use spell. Its hit damage comes from the number of Stone and Shit enemies it destroys
/// on cast, and one rock then drops on each target in turn.
/// </summary>
public class QuakeSpell : UseSpell {
    
    /// <summary>
    /// Set by CastSpell to the number of Stone/Shit enemies destroyed. It starts at 1 only so that
    /// Damage() has a value before the first cast.
    /// </summary>
    private int calculatedDamage;
    /// <summary>
    /// A queue of targets that CastSpell fills and DropRock drains from the front. DropRock reads
    /// it, so it must not run before CastSpell has set it.
    /// </summary>
    private List<Enemy> enemies_to_hit;

    public QuakeSpell(){
        Name = "破坏石头/便便 + 伤害敌人";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(5, 2);
        spellName = SpellName.Quake;
        charge = 2;
        requiredCharge = 2;

        mysteriousDamage = true;
        calculatedDamage = 1;
    }

    /// <summary>
    /// Per-hit damage is the destroyed-rock count plus the shared spell damage modifier. For
    /// example, 2 stones and 1 poop destroyed with a modifier of 1 gives 3 + 1 = 4 on every target.
    /// </summary>
    public override int Damage() {
        return calculatedDamage + SpellDamageModifier();
    }

    /// <summary>
    /// Returns false without side effects only when charge is short or the base gate refuses. After
    /// that the cast always returns true, even when nothing is hit, because the charge has already
    /// been spent.
    /// </summary>
    public override bool CastSpell() {
        if (charge < requiredCharge) {
            return false;
        }

        if (!base.CastSpell()) {
            return false;
        }

        charge = 0;

        calculatedDamage = 0;
        // The loop walks backward so that, if timeToDie takes an enemy out of app.model.enemies,
        // the indexes still to be visited stay valid. Each Stone or Shit adds one to the damage.
        for (int i = app.model.enemies.Count - 1; i >= 0; i--) {
            if (app.model.enemies[i].enemyName == EnemyName.Stone || app.model.enemies[i].enemyName == EnemyName.Shit) {
                calculatedDamage++;
                app.model.enemies[i].timeToDie();
            }
        }

        enemies_to_hit = new List<Enemy>();
        // Scans the 3x3 grid cell by cell, column first. A cell counts only if the controller
        // reports an enemy hittable from above and that enemy is alive or is a poop.
        for (int c = 0; c < 3; c++) {
            for (int r = 0; r < 3; r++) {
                Enemy enemy = app.controller.VulnerableFromAbove(c, r);
                if (enemy != null) {
                    if (enemy.GetComponent<Enemy>().alive || enemy.GetComponent<Enemy>().isPoop) {
                        enemies_to_hit.Add(enemy);
                    }
                }
            }
        }

        // With no targets, or with zero damage because no rock or poop was destroyed, the cast
        // ends at once. Control goes straight back to idle and the queued spell is cleared, so no
        // rocks fall.
        if (enemies_to_hit.Count == 0 || calculatedDamage == 0) {
            app.controller.eventsController.SetEvent(new IdleEvent());
            app.model.spellModel.currentSpell = null;
            app.model.spellModel.spellQueued = false;
        } else {
            // BumboEvent holds the turn while the rock chain plays. The chain's end,
            // FinishedAttack, sets the next event.
            app.controller.eventsController.SetEvent(new BumboEvent());

            // Both camera tweens run over 0.35 seconds. The 0.4-second wait before the first rock
            // lets the camera settle first.
            app.view.mainCameraView.transform.DOMove(new Vector3(0f, 2.0f, -4.6f), 0.35f);
            app.view.mainCameraView.transform.DORotate(new Vector3(20f, 0f, 0f), 0.35f, RotateMode.Fast);

            app.controller.HideGUI();
            app.view.puzzle.Hide();

            // The perspective switch is skipped when app.model.iOS is set. The camera move and GUI
            // hiding still happen.
            if (!app.model.iOS) {
                app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.33f);
            }

            Sequence emote = DOTween.Sequence();
            emote.AppendInterval(0.4f);
            emote.AppendCallback(delegate() {
                DropRock();
            });
        }

        return true;
    }

    /// <summary>
    /// Drops one rock per call and calls itself again from the tween's final callback. Targets are
    /// therefore hit strictly one after another, about 0.5 seconds apart (0.375 s fall plus 0.125 s
    /// pause). For 3 targets the chain takes about 1.5 seconds before the empty-list call runs
    /// FinishedAttack.
    /// </summary>
    public void DropRock() {
        if (enemies_to_hit.Count == 0) {
            FinishedAttack();
            return;
        }

        GameObject rock_friend = MonoBehaviour.Instantiate(app.view.spellAttackView.rockFriend);
        rock_friend.SetActive(true);

        // Taking index 0 and removing it keeps the hit order the same as the grid scan order in
        // CastSpell.
        Enemy enemy_to_hit = enemies_to_hit[0];
        enemies_to_hit.RemoveAt(0);

        // The rock spawns 3 units up, directly over the target, with z set 0.2 in front of it.
        rock_friend.transform.position = new Vector3(enemy_to_hit.transform.position.x, 3f, enemy_to_hit.transform.position.z - 0.2f);

        // Flying enemies are hit at height 1.25 rather than 0.25, so the rock stops where the body
        // is.
        float yLevel = 0.25f;
        if (enemy_to_hit.enemyType == Enemy.EnemyType.Flying) {
            yLevel = 1.25f;
        }

        Sequence rockDrop = DOTween.Sequence();
        rockDrop.Append(rock_friend.transform.DOMoveY(yLevel, 0.375f).SetEase(Ease.InQuad));
        rockDrop.AppendCallback(delegate() {
            // Damage() is read when the rock lands, not when it was queued. It therefore uses the
            // current calculatedDamage and modifier.
            enemy_to_hit.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, new StatusEffect(), enemy_to_hit.position.x);
        });
        rockDrop.AppendCallback(delegate() {
            // Each rock is its own instance and is destroyed right after its hit, so rocks never
            // pile up across the chain.
            MonoBehaviour.Destroy(rock_friend);
        });
        rockDrop.AppendInterval(0.125f);
        rockDrop.AppendCallback(delegate() {
            DropRock();
        });
    }

    private void FinishedAttack() {
        // A counter event, when one is pending, wraps a camera reset that runs after the counter.
        // Otherwise the camera is reset directly.
        if (app.model.isEnemyCountering || app.model.isFogCountering) {
            app.controller.eventsController.SetEvent(new MonsterCounterEvent(new ResetCameraEvent()));
        }
        else {
            app.controller.eventsController.SetEvent(new ResetCameraEvent());
        }
    }

}

/// <summary>
/// Gives one action point. Unlike the charged spells in this file, its override makes no charge
/// check and does not reset charge itself.
/// </summary>
public class WatchBatterySpell : UseSpell {
    
    public WatchBatterySpell(){
        Name = "+1 行动";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(1, 1);
        spellName = SpellName.WatchBattery;
        charge = 1;
        requiredCharge = 1;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        // currentSpell points at this spell only while ModifyActionPoint runs. It is cleared right
        // after, before the idle event is set.
        app.model.spellModel.currentSpell = this;
        
        app.controller.ModifyActionPoint(1);

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.controller.eventsController.SetEvent(new IdleEvent());

        app.controller.ShowActionPointGain();

        return true;
    }
}

/// <summary>
/// Same flow as WatchBatterySpell, but it grants two action points and shows a text notification
/// instead of the action-point gain display.
/// </summary>
public class LithiumBatterySpell : UseSpell {
    
    public LithiumBatterySpell(){
        Name = "+2 行动";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(2, 1);
        spellName = SpellName.LithiumBattery;
        charge = 2;
        requiredCharge = 2;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = this;
        
        app.controller.ModifyActionPoint(2);

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.controller.eventsController.SetEvent(new IdleEvent());

        app.controller.GUINotification("Move Morer!", GUINotificationView.NotifyType.General, this, true);

        return true;
    }
}

/// <summary>
/// Grants three action points, then adds up to three mana units in random colours on top of the
/// current mana. Each colour is capped at 9.
/// </summary>
public class MegaBatterySpell : UseSpell {
    
    public MegaBatterySpell(){
        Name = "+3 行动 + 随机魔力";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(3, 1);
        spellName = SpellName.MegaBattery;
        charge = 3;
        requiredCharge = 3;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = this;

        app.controller.ModifyActionPoint(3);

        // manaGain starts as a copy of the current mana, and the model mana is zeroed. Passing
        // manaGain to UpdateMana then restores the old totals plus the new random units in a
        // single call.
        short[] manaGain = new short[6];
        int ran = 3;
        List<int> manaChoices = new List<int>(){0, 1, 2, 3, 4, 5};
        for (short i = 0; i < 6; i++){
            manaGain[i] = app.model.mana[i];
            app.model.mana[i] = 0;
        }
        short j = 0;
        // Drops colours already at 9 so that no pick can push one past the cap. j advances only
        // when nothing is removed, because RemoveAt shifts the next colour into slot j.
        while (j < manaChoices.Count) {
            if (manaGain[manaChoices[j]] == 9) {
                manaChoices.RemoveAt(j);
            }
            else {
                j++;
            }
        }
        // Each pass adds one unit to a random open colour. A colour is removed once it reaches 9.
        // For example, with mana {8,9,9,9,9,9}, the first pick fills colour 0 to 9, the list
        // empties, and the other two units are not given.
        while (ran > 0 && manaChoices.Count > 0) {
            int ind = UnityEngine.Random.Range(0, manaChoices.Count);

            manaGain[manaChoices[ind]]++;
            ran--;
            if (manaGain[manaChoices[ind]] == 9) {
                manaChoices.RemoveAt(ind);
            }
        }

        app.controller.UpdateMana(manaGain);
        app.controller.ShowManaGain();

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.controller.eventsController.SetEvent(new IdleEvent());

        app.controller.GUINotification("Move Morer\nAnd Get\nMana!", GUINotificationView.NotifyType.General, this, true);

        return true;
    }
}

/// <summary>
/// Raises the room damage modifier by one and heals half a heart. It makes no charge check of its
/// own.
/// </summary>
public class MushroomSpell : UseSpell {
    
    public MushroomSpell(){
        Name = "+1 Damage and Life Gain";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(5, 1);
        spellName = SpellName.Mushroom;
        charge = 3;
        requiredCharge = 3;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        // bumboRoomModifiers is changed and UpdateStats is then called, so the displayed stats
        // reflect the new damage.
        app.model.characterSheet.bumboRoomModifiers.damage++;
        app.controller.UpdateStats();

        app.view.hearts.GetComponent<HealthController>().modifyHealth(0.5f, 0);

        app.controller.GUINotification("Heal and\nHit Harder!", GUINotificationView.NotifyType.Stats, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());
        
        return true;
    }
}

/// <summary>
/// Sets no charge values in its constructor. It is marked to recharge every round and starts unused
/// for the round.
/// </summary>
public class LooseChangeSpell : UseSpell {
    
    public LooseChangeSpell(){
        Name = "Gain Coins = to Next Damage Taken";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(0, 2);
        spellName = SpellName.LooseChange;
        chargeEveryRound = true;
        usedInRound = false;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        // Only sets a round-scoped flag on the character sheet. The coin payout itself happens
        // wherever coinForHurt is read.
        app.model.characterSheet.bumboRoundModifiers.coinForHurt = true;

        app.controller.GUINotification("Get Coin\nFor Pain\nNext Wave!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Lowers the mana cost of every non-Use spell and recharges every Use spell in the character
/// sheet's spell list.
/// </summary>
public class GoldenTickSpell : UseSpell {
    
    public GoldenTickSpell(){
        Name = "降低法术的消耗";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(1, 2);
        spellName = SpellName.GoldenTick;
        charge = 2;
        requiredCharge = 2;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        for (int i = 0; i < app.model.characterSheet.spells.Count; i++) {
            SpellElement spell = app.model.characterSheet.spells[i];
            if (spell.Category != SpellElement.SpellCategory.Use) {
                // Indexes are collected before any change, so each colour whose effective cost
                // (Cost + CostModifier) is above 2 loses exactly one. For example, effective costs
                // {4,0,2,3,0,1} become {3,0,2,2,0,1}. Costs of 2 or less never drop, and each cast
                // lowers a colour by at most one.
                List<int> decreaseCost = new List<int>();
                for (int j = 0; j < 6; j++) {
                    if (spell.Cost[j] + spell.CostModifier[j] > 2) {
                        decreaseCost.Add(j);
                    }
                }

                for (int j = 0; j < decreaseCost.Count; j++) {
                    spell.CostModifier[decreaseCost[j]]--;
                }
            }
            else {
                // Use spells, possibly including this one if it sits in the list, are charged
                // rather than made cheaper.
                spell.ChargeSpell();
            }
        }

        // Resetting charge after the loop leaves this spell empty even if the loop charged it.
        charge = 0;

        app.controller.UpdateSpellManaText();
        // The mana text and active-spell state are refreshed after all cost modifiers change, so
        // the UI reflects the new costs together.
        app.controller.SetActiveSpells(true, true);

        app.controller.GUINotification("法术\n更容易\n施放！", GUINotificationView.NotifyType.Spell, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Gives three mana units, each of a different colour, chosen at random from five colours.
/// </summary>
public class DarkLotusSpell : UseSpell {
    
    public DarkLotusSpell(){
        Name = "获得3随机魔力";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(2, 2);
        spellName = SpellName.DarkLotus;
        charge = 1;
        requiredCharge = 1;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = this;

        // Only five mana types are candidates, while the gain array has six slots indexed by the
        // ManaType value. The slot of any type not listed here stays 0.
        List<ManaType> manaChoices = new List<ManaType>{ManaType.Bone, ManaType.Booger, ManaType.Pee, ManaType.Poop, ManaType.Tooth};
        short[] manaGain = new short[6];

        // Random removal until three remain leaves three distinct colours. Each then gets exactly
        // one unit. This path applies no cap at 9.
        while (manaChoices.Count > 3) {
            int ind = UnityEngine.Random.Range(0, manaChoices.Count);
            manaChoices.RemoveAt(ind);
        }

        for (int i = 0; i < manaChoices.Count; i++) {
            manaGain[(int)manaChoices[i]]++;
        }

        app.controller.UpdateMana(manaGain);
        app.controller.ShowManaGain();

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.controller.eventsController.SetEvent(new IdleEvent());

        app.controller.GUINotification("获得\n随机魔力！", GUINotificationView.NotifyType.Spell, this, true);

        return true;
    }
}

/// <summary>
/// Knocks back one enemy per contiguous group of occupied cells in each column, on the ground layer
/// and then on the air layer.
/// </summary>
public class ButterBeanSpell : UseSpell {
    
    public ButterBeanSpell(){
        Name = "击退所有敌人";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(3, 2);
        spellName = SpellName.ButterBean;
        charge = 1;
        requiredCharge = 1;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.view.fartParticles.Play();

        List<Enemy> knockEnemies = new List<Enemy>();
        Enemy nextEnemy = null;

        for (int i = 0; i < 3; i++) {
            // Within column i, j runs from 2 down to 0. The first enemy met in a run of occupied
            // cells is remembered until an empty cell ends the run.
            for (int j = 2; j >= 0; j--) {
                GameObject enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, j]].owner_ground;
                if (enemy != null) {
                    if (nextEnemy == null) {
                        nextEnemy = enemy.GetComponent<Enemy>();
                    }
                }
                else if (nextEnemy != null) {
                    knockEnemies.Add(nextEnemy);
                    nextEnemy = null;
                }
            }
            // A run that reaches the end of the column has no empty cell to close it, so it is
            // added here. This also resets nextEnemy for the next column.
            if (nextEnemy != null) {
                knockEnemies.Add(nextEnemy);
                nextEnemy = null;
            }
        }

        nextEnemy = null;

        // The same run logic applied to owner_air. Ground and air enemies in one cell are judged
        // separately.
        for (int i = 0; i < 3; i++) {
            for (int j = 2; j >= 0; j--) {
                GameObject enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[i, j]].owner_air;
                if (enemy != null) {
                    if (nextEnemy == null) {
                        nextEnemy = enemy.GetComponent<Enemy>();
                    }
                }
                else if (nextEnemy != null) {
                    knockEnemies.Add(nextEnemy);
                    nextEnemy = null;
                }
            }
            if (nextEnemy != null) {
                knockEnemies.Add(nextEnemy);
                nextEnemy = null;
            }
        }

        // Knockback is called only after both scans finish, so knocking one enemy back cannot
        // change which cells the scans saw as occupied.
        for (int i = 0; i < knockEnemies.Count; i++) {
            knockEnemies[i].Knockback();
            MonoBehaviour.print("Knocking " + knockEnemies[i].gameObject.name + " back");
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.controller.eventsController.SetEvent(new IdleEvent());

        app.controller.GUINotification("先发制人！\n后面待着吧！", GUINotificationView.NotifyType.Enemies, this, true);

        return true;
    }
}

/// <summary>
/// Spends its charge to add a small poop combo, then sets ClearPuzzleEvent rather than IdleEvent.
/// The added combo is handled through that event flow.
/// </summary>
public class ThePoopSpell : UseSpell {
    
    public ThePoopSpell(){
        Name = "Make a Poop Shield";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(0, 4);
        spellName = SpellName.ThePoop;
        charge = 1;
        requiredCharge = 1;
    }

    public override bool CastSpell() {
        if (charge < requiredCharge) {
            return false;
        }

        if (!base.CastSpell()) {
            return false;
        } 

        charge = 0;

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.model.combos.Add(new PoopCombo(Combo.Level.Small, 1));
        app.controller.eventsController.SetEvent(new ClearPuzzleEvent());

        return true;
    }
}

/// <summary>
/// A charge-4 spell that unprimes every primed enemy, gives a coin, refills the whole puzzle,
/// reshuffles all mana at random across colours and adds a soul heart.
/// </summary>
public class D20Spell : UseSpell {
    
    public D20Spell(){
        Name = "So Mysterious...";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(1, 4);
        spellName = SpellName.D20;
        charge = 4;
        requiredCharge = 4;
    }

    public override bool CastSpell() {
        if (charge < requiredCharge) {
            return false;
        }

        if (!base.CastSpell()) {
            return false;
        }

        charge = 0;

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        List<Enemy> primed_enemies = new List<Enemy>();
        // Primed enemies are gathered first and unprimed in a second loop, so Unprime changing an
        // enemy's state cannot affect the scan.
        for (int i = 0; i < app.model.enemies.Count; i++) {
            if (app.model.enemies[i].primed) {
                primed_enemies.Add(app.model.enemies[i]);
            }
        }

        for (int i = 0; i < primed_enemies.Count; i++) {
            primed_enemies[i].Unprime(true);
            // After unpriming, an enemy with a non-zero booger counter goes to its boogered
            // animation and the others go to idle.
            if (primed_enemies[i].boogerCounter == 0) {
                primed_enemies[i].AnimateIdle();
            }
            else {
                primed_enemies[i].AnimateBoogered();
            }
        }

        app.controller.ModifyCoins(1);

        // Existing blocks are despawned, then every cell from (0,0) to (width-1, height-1) gets a
        // new block from nextBlock.
        app.view.puzzle.Despawn();
        for (short y = 0; y < app.view.puzzle.height; y++){
            for (short x = 0; x < app.view.puzzle.width; x++){
                app.view.puzzle.setBlock(app.view.puzzle.nextBlock(), x, y, false);
            }
        }
        app.controller.PlayPuzzleParticles();

        short[] manaGain = new short[6];
        int totalManaGain = 0;
        // Total mana is kept but its split is discarded. All colours are zeroed and the sum is
        // dealt back out one unit at a time.
        for (short i = 0; i < 6; i++){
            totalManaGain += app.model.mana[i];
            app.model.mana[i] = 0;
        }

        List<int> manaChoices = new List<int>(){0, 1, 2, 3, 4, 5};
        // Each unit goes to a random colour below 9. For example, total 5 becomes 5 single random
        // picks. Past 54 units all six colours are full, so the loop stops and the rest are not
        // placed.
        while (totalManaGain > 0 && manaChoices.Count > 0) {
            int ind = UnityEngine.Random.Range(0, manaChoices.Count);

            manaGain[manaChoices[ind]]++;
            totalManaGain--;
            if (manaGain[manaChoices[ind]] == 9) {
                manaChoices.RemoveAt(ind);
            }
        }

        app.controller.UpdateMana(manaGain);

        app.model.characterSheet.soulHearts += 1;
        app.view.hearts.GetComponent<HealthController>().UpdateHearts();

        // Ends with MovePuzzleEvent instead of IdleEvent, after the puzzle has been rebuilt.
        app.controller.eventsController.SetEvent(new MovePuzzleEvent());

        return true;
    }
}

/// <summary>
/// Spends charge 3 to add one soul heart. The heart display is refreshed right after the model
/// changes.
/// </summary>
public class TheRelicSpell : UseSpell {
    
    public TheRelicSpell(){
        Name = "Gain a Soul Heart";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(2, 4);
        spellName = SpellName.TheRelic;
        charge = 3;
        requiredCharge = 3;
    }

    public override bool CastSpell() {
        if (charge < requiredCharge) {
            return false;
        }

        if (!base.CastSpell()) {
            return false;
        } 

        charge = 0;

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.model.characterSheet.soulHearts += 1;
        app.view.hearts.GetComponent<HealthController>().UpdateHearts();

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// A one-charge spell that turns its own slot into a copy of another spell the player picks.
/// </summary>
public class CraftPaperSpell : UseSpell {
    
    public CraftPaperSpell(){
        Name = "Becomes a Copy of a Spell";
        Category = SpellElement.SpellCategory.Use;
        IconPosition = new Vector2(3, 4);
        spellName = SpellName.CraftPaper;
        charge = 1;
        requiredCharge = 1;
    }

    public override bool CastSpell() {
        if (charge < requiredCharge) {
            return false;
        }

        if (!base.CastSpell()) {
            return false;
        } 

        charge = 0;

        // The cast stops here and waits. currentSpell and spellQueued stay set until AlterSpell
        // runs, and the event flow calls it with the chosen slot.
        app.controller.eventsController.SetEvent(new SpellModifySpellEvent());
        app.controller.GUINotification("选择复制一道法术", GUINotificationView.NotifyType.Spell, null, false);

        return true;
    }

    /// <summary>
    /// _spell_index is the slot the player picked. The copy goes into spellModel.currentSpellIndex,
    /// which must still be this spell's slot.
    /// </summary>
    public override void AlterSpell(int _spell_index) {
        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        // Looks up the spell stored in spellModel.spells under the picked spell's name, rather
        // than taking the picked slot's own object. Cost modifiers on the picked slot are
        // therefore not carried over.
        SpellElement spell = app.model.spellModel.spells[app.model.characterSheet.spells[_spell_index].spellName];
        app.model.characterSheet.spells[app.model.spellModel.currentSpellIndex] = spell;
        var costs = app.controller.SetSpellCost(spell);
        // Costs are computed for the new spell before the slot's display is set, so the slot shows
        // that spell's own costs.
        app.controller.SetSpell(app.model.spellModel.currentSpellIndex, costs);

        // EndEvent closes the SpellModifySpellEvent opened by CastSpell.
        app.controller.eventsController.EndEvent();
    }
}

/// <summary>
/// Defense spells are sized by manaSize rather than charge. When no modifier object exists yet for
/// this spell name, one is created with its sticker shown and a 0.2 dodge chance. A repeat cast
/// while it exists changes nothing but the notification.
/// </summary>
public class YellowBeltSpell : DefenseSpell {
    
    public YellowBeltSpell(){
        Name = "20%几率躲避下次攻击";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(0, 0);
        spellName = SpellName.YellowBelt;
        manaSize = SpellElement.ManaSize.S;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        // This existence check means at most one modifier object per spell name, so repeat casts
        // neither stack nor refresh it.
        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, true);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);
            modifierObject.dodgeChance = 0.2f;

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Bum-bo\nTry To Dodge\nNext Attack!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Adds a block-and-counter modifier. It is the only spell here that passes false as the second
/// constructor argument of BumboModifierObject.
/// </summary>
public class BrownBeltSpell : DefenseSpell {
    
    public BrownBeltSpell(){
        Name = "Blocks Next Attack + Attacks";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(2, 0);
        spellName = SpellName.BrownBelt;
        manaSize = SpellElement.ManaSize.M;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, false);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);
            modifierObject.blockAndCounter = true;

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Block An\nAttack And\nHurt Back!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Adds a modifier that carries a counter damage of 1, once per spell name.
/// </summary>
public class OrangeBeltSpell : DefenseSpell {
    
    public OrangeBeltSpell(){
        Name = "攻击你的敌人受到伤害";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(3, 0);
        spellName = SpellName.OrangeBelt;
        manaSize = SpellElement.ManaSize.S;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, true);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);
            modifierObject.counterDamage = 1;

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Next Wave\nOf Attackers\nGet Hurt!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Adds a modifier object with no extra field set, so its effect comes only from an object with
/// this spell name being present.
/// </summary>
public class WhiteBeltSpell : DefenseSpell {
    
    public WhiteBeltSpell(){
        Name = "Avoid Status Effects";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(5, 0);
        spellName = SpellName.WhiteBelt;
        manaSize = SpellElement.ManaSize.S;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, true);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Less Hurt\nNext Wave!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Adds a modifier with blockOnce set, once per spell name.
/// </summary>
public class OldPillowSpell : DefenseSpell {
    
    public OldPillowSpell(){
        Name = "格挡下次单体攻击";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(1, 0);
        spellName = SpellName.OldPillow;
        manaSize = SpellElement.ManaSize.M;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, true);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);
            modifierObject.blockOnce = true;

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Bum-bo Block\nNext Hurt!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Same as YellowBeltSpell, with a dodge chance of 0.5 instead of 0.2.
/// </summary>
public class SmokeMachineSpell : DefenseSpell {
    
    public SmokeMachineSpell(){
        Name = "50%几率躲避下次攻击";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(4, 0);
        spellName = SpellName.SmokeMachine;
        manaSize = SpellElement.ManaSize.M;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, true);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);
            modifierObject.dodgeChance = 0.5f;

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Super Likely\nTo Dodge\nNext Hurt!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Adds a modifier that carries a damageOnHit of 1, once per spell name.
/// </summary>
public class BarbedWireSpell : DefenseSpell {
    
    public BarbedWireSpell(){
        Name = "近战攻击者受到伤害";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(0, 1);
        spellName = SpellName.BarbedWire;
        manaSize = SpellElement.ManaSize.M;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;
        
        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, true);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);
            modifierObject.damageOnHit = 1;

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Attackers\nIn Room\nGet Hurt!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Knocks back every enemy whose position.y equals 2, with no grouping by column as in
/// ButterBeanSpell. Other rows are untouched.
/// </summary>
public class PintoBeanSpell : DefenseSpell {
    
    public PintoBeanSpell(){
        Name = "推开所有前排敌人";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(1, 1);
        spellName = SpellName.PintoBean;
        manaSize = SpellElement.ManaSize.S;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        app.view.fartParticles.Play();

        for (int i = 0; i < app.model.enemies.Count; i++) {
            if (app.model.enemies[i].position.y == 2) {
                app.model.enemies[i].Knockback();
            }
        }

        app.controller.GUINotification("先发制人！\n后面待着吧！", GUINotificationView.NotifyType.Enemies, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Rolls once per enemy, so each one is blinded independently.
/// </summary>
public class FlashBulbSpell : DefenseSpell {

    public FlashBulbSpell(){
        Name = "50%几率致盲敌人";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(2, 1);
        spellName = SpellName.FlashBulb;
        manaSize = SpellElement.ManaSize.M;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        for (int i = 0; i < app.model.enemies.Count; i++) {
            // Unity's float Random.Range includes both ends, so blinding happens only on a
            // strictly greater roll, which is about a one-in-two chance.
            if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
                app.model.enemies[i].Blind(1, true);
            }
        }

        app.view.spellAttackView.flashBulbView.Flash();

        app.controller.GUINotification("Bright Light\nMight Blind\nBaddies!", GUINotificationView.NotifyType.Enemies, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}

/// <summary>
/// Adds a modifier with block set, once per spell name. It is the only spell here with manaSize XL.
/// </summary>
public class TrashLidSpell : DefenseSpell {
    
    public TrashLidSpell(){
        Name = "攻击者不会造成伤害";
        Category = SpellElement.SpellCategory.Defense;
        IconPosition = new Vector2(3, 1);
        spellName = SpellName.TrashLid;
        manaSize = SpellElement.ManaSize.XL;
    }

    public override bool CastSpell() {
        if (!base.CastSpell()) {
            return false;
        }

        app.model.spellModel.currentSpell = null;
        app.model.spellModel.spellQueued = false;

        if (!app.controller.ModifierObjectExists(spellName)) {
            CharacterSheet.BumboModifierObject modifierObject = new CharacterSheet.BumboModifierObject(spellName, true);
            modifierObject.modifierObject = app.controller.GetDefenseSticker(spellName);
            modifierObject.modifierObject.SetActive(true);
            modifierObject.block = true;

            app.model.characterSheet.bumboModifierObjects.Add(modifierObject);
        }

        app.controller.GUINotification("Block\nNext Wave\nOf Hurt!", GUINotificationView.NotifyType.General, this, true);

        app.controller.eventsController.SetEvent(new IdleEvent());

        return true;
    }
}
