/*
 * Defines consumable trinkets built on UseTrinket. Its Use decrements the uses counter, removes
 * the trinket at the given index once the counter reaches zero, and refreshes the trinket display.
 * Subclasses set their identity and starting uses, then override Use to apply an effect and call
 * base.Use to pay for it. Most pay first and then act, but RainbowTickTrinket and BrownTickTrinket
 * pay only when they find something to change. ModelingClayTrinket instead overwrites its own
 * slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UseTrinket : TrinketElement
{
    public UseTrinket()
    {
        
    }

    /// <summary>
    /// _index must be this trinket's own position in characterSheet.trinkets, because that entry is
    /// the one removed; a counter already at 0 or below also leads to removal.
    /// </summary>
    override public void Use(int _index)
    {
        uses--;
        if(uses <= 0) app.model.characterSheet.trinkets.RemoveAt(_index);
        app.controller.UpdateTrinkets();
    }
}

[Serializable]
public class RainbowTickTrinket : UseTrinket
{
    public RainbowTickTrinket()
    {
        trinketName = TrinketName.RainbowTick;
        Name = "随机减少法术消耗";
        IconPosition = new Vector2(1, 0);
        Category = TrinketCategory.Use;
        uses = 2;
    }

    override public void Use(int _index)
    {
        // Each inner list holds the spell's index at position 0, followed by the mana slots whose
        // cost is above 2. For example, spell 3 with costs {0,4,0,3,0,0} gives [3,1,3].
        List<List<int>> spellCostRef = new List<List<int>>();//spell index and costs that can be reduced
        for(int i = 0; i < app.model.characterSheet.spells.Count; i++)
        {
            SpellElement spell = app.model.characterSheet.spells[i];
            // Only spells outside the Use category qualify, and only a cost above 2 can be picked,
            // so this path never lowers a cost below 2.
            if(spell.Category != SpellElement.SpellCategory.Use)
            {
                List<int> spellCosts = new List<int>();
                spellCosts.Add(i);
                for (int j = 0; j < 6; j++)
                {
                    if(spell.Cost[j] > 2)
                    {
                        spellCosts.Add(j);
                    }
                }
                // A count above 1 means at least one reducible slot besides the stored spell
                // index.
                if(spellCosts.Count > 1)
                {
                    spellCostRef.Add(spellCosts);
                }
            }
        }
        if(spellCostRef.Count > 0)
        {
            int randomSpell = UnityEngine.Random.Range(0, spellCostRef.Count);
            // Integer Random.Range excludes its upper bound, and starting at 1 skips the spell
            // index. For [3,1,3] it picks position 1 or 2, which is mana slot 1 or 3, and that
            // cost drops by one (4 to 3, or 3 to 2).
            int randomMana = spellCostRef[randomSpell][UnityEngine.Random.Range(1, spellCostRef[randomSpell].Count)];
            app.model.characterSheet.spells[spellCostRef[randomSpell][0]].Cost[randomMana]--;
            // A use is spent only when a cost was lowered; with nothing reducible the trinket
            // stays and only the refresh below runs.
            base.Use(_index);
        }
        app.controller.UpdateSpellManaText();
        app.controller.SetActiveSpells();
    }
}

[Serializable]
public class BrownTickTrinket : UseTrinket
{
    public BrownTickTrinket()
    {
        trinketName = TrinketName.BrownTick;
        Name = "Lowers Charge of Item";
        IconPosition = new Vector2(2, 0);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        List<int> reducableSpells = new List<int>();
        for(int i = 0; i < app.model.characterSheet.spells.Count; i++)
        {
            SpellElement spell = app.model.characterSheet.spells[i];
            // Only Use-category spells with requiredCharge above 1 qualify, so the decrement never
            // takes it below 1.
            if(spell.Category == SpellElement.SpellCategory.Use && app.model.characterSheet.spells[i].requiredCharge > 1)
            {
                reducableSpells.Add(i);
            }
        }
        if(reducableSpells.Count > 0)
        {
            int chosenSpell = UnityEngine.Random.Range(0, reducableSpells.Count);
            app.model.characterSheet.spells[reducableSpells[chosenSpell]].requiredCharge--;
            // Keeps charge from exceeding the new requirement: required 4 with charge 4 becomes
            // required 3 and charge 3.
            if(app.model.characterSheet.spells[reducableSpells[chosenSpell]].requiredCharge < app.model.characterSheet.spells[reducableSpells[chosenSpell]].charge)
            {
                app.model.characterSheet.spells[reducableSpells[chosenSpell]].charge = app.model.characterSheet.spells[reducableSpells[chosenSpell]].requiredCharge;
            }
            base.Use(_index);
        }
        app.controller.UpdateSpellManaText();
        app.controller.SetActiveSpells();
    }
}

// 复制饰品 陶泥
[Serializable]
public class ModelingClayTrinket : UseTrinket
{
    public ModelingClayTrinket()
    {
        trinketName = TrinketName.ModelingClay;
        Name = "复制1件饰品";
        IconPosition = new Vector2(0, 0);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        // Builds a separate list through GetTrinket, so filtering it leaves
        // characterSheet.trinkets untouched.
        List<TrinketElement> copyableTrinkets = new List<TrinketElement>();
        for(int i = 0; i < app.model.characterSheet.trinkets.Count; i++)
        {
            copyableTrinkets.Add(app.controller.GetTrinket(i));
        }
        for(int i = 0; i < copyableTrinkets.Count; i++)
        {
            if(copyableTrinkets[i].trinketName == TrinketName.ModelingClay)
            {
                copyableTrinkets.RemoveAt(i);
                // Stepping i back after RemoveAt revisits the index the next entry shifted into,
                // so adjacent ModelingClay entries are all removed.
                i--;
            }
        }
        if(copyableTrinkets.Count > 0)
        {
            int randomTrinket = UnityEngine.Random.Range(0, copyableTrinkets.Count);
            // The clay's own slot receives the trinketModel entry stored under the chosen name,
            // not the chosen object itself. This overwrite is how the clay leaves the list. If
            // only clay trinkets are held, nothing changes.
            app.model.characterSheet.trinkets[_index] = app.model.trinketModel.trinkets[copyableTrinkets[randomTrinket].trinketName];
            app.controller.UpdateTrinkets();
        }
    }
}

[Serializable]
public class LotusPetalTrinket : UseTrinket
{
    public LotusPetalTrinket()
    {
        trinketName = TrinketName.LotusPetal;
        Name = "获得18魔力";
        IconPosition = new Vector2(0, 1);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        // 3 in each of the six mana slots, 18 in all.
        short[] mana = new short[6] { 3, 3, 3, 3, 3, 3};
        app.controller.UpdateMana(mana);
        app.controller.SetActiveSpells();
    }
}

// 充能 热水壶
[Serializable]
public class ThermosTrinket : UseTrinket
{
    public ThermosTrinket()
    {
        trinketName = TrinketName.Thermos;
        Name = "Charge Any Item";
        IconPosition = new Vector2(1, 1);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        // base.Use runs first, so the trinket may already be gone from the list when charging and
        // healing happen.
        base.Use(_index);
        for(short i = 0; i < app.model.characterSheet.spells.Count; i++)
        {
            if(app.model.characterSheet.spells[i].Category == SpellElement.SpellCategory.Use)
            {
                app.model.characterSheet.spells[i].FullCharge();
            }
        }
        app.view.hearts.GetComponent<HealthController>().modifyHealth(1, 0);
        app.controller.SetActiveSpells();
        app.controller.eventsController.SetEvent(new IdleEvent());
    }
}

[Serializable]
public class BoomTrinket : UseTrinket
{
    public BoomTrinket()
    {
        trinketName = TrinketName.Boom;
        Name = "攻击所有敌人";
        IconPosition = new Vector2(2, 1);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        // Works on a snapshot of app.model.enemies, so the loop does not depend on that list
        // staying unchanged while Hurt runs; null entries and enemies that are not alive are
        // skipped.
        List<Enemy> enemies = new List<Enemy>();
        enemies.AddRange(app.model.enemies);
        for(short i = 0; i < enemies.Count; i++)
        {
            if(enemies[i] != null && enemies[i].GetComponent<Enemy>().alive)
            {
                // Flat 6 damage to each enemy with the SuperAttack immunity value; DeathTrinket
                // runs the same loop but deals each enemy's current health.
                enemies[i].GetComponent<Enemy>().Hurt(6, Enemy.AttackImmunity.SuperAttack);
            }
        }
        app.controller.eventsController.SetEvent(new NextComboEvent());
    }
}

[Serializable]
public class TheHermitTrinket : UseTrinket
{
    public TheHermitTrinket()
    {
        trinketName = TrinketName.TheHermit;
        Name = "传送至商店";
        IconPosition = new Vector2(4, 1);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        // Stays (0,0) when no room in the grid is a Shop.
        Vector2Int target = new Vector2Int(0, 0);
        for(short y = 0; y < app.model.mapModel.mapSize.y; y++)
        {
            bool exitLoop = false;
            for(short x = 0; x < app.model.mapModel.mapSize.x; x++)
            {
                if(app.model.mapModel.rooms[x, y].roomType == MapRoom.RoomType.Shop)
                {
                    target = new Vector2Int(x, y);
                    // This break ends only the scan of the current row; the y loop continues, so a
                    // Shop found in a later row replaces target.
                    break;
                }
            }
            if(exitLoop)
                break;
        }
        app.controller.mapController.SetCurrentRoom(app.model.mapModel.rooms[target.x, target.y]);
        app.controller.eventsController.SetEvent(new MoveToRoomEvent(NavigationArrowView.Direction.Up));
    }
}

[Serializable]
public class TheStarsTrinket : UseTrinket
{
    public TheStarsTrinket()
    {
        trinketName = TrinketName.TheStars;
        Name = "Teleport to Trea. Room";
        IconPosition = new Vector2(5, 1);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        // Follows exitDirection links from the current room: E steps x+1, S steps y-1, W steps
        // x-1, and any other value steps y+1. previousRoom trails one step behind checkingRoom.
        Vector2Int checkingRoom = new Vector2Int(app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y);
        Vector2Int previousRoom = new Vector2Int(app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y);
        bool foundRoom = false;
        MapRoom.Direction direction = app.model.mapModel.rooms[checkingRoom.x, checkingRoom.y].exitDirection;
        // The walk stops at a Boss room or at a Treasure room, and each newly entered room is
        // tested for Treasure before the Boss test. Rooms are indexed without bounds checks, so
        // the exit chain must stay inside the grid.
        while(!foundRoom && app.model.mapModel.rooms[checkingRoom.x, checkingRoom.y].roomType != MapRoom.RoomType.Boss)
        {
            switch (app.model.mapModel.rooms[checkingRoom.x, checkingRoom.y].exitDirection)
            {
                case MapRoom.Direction.E: checkingRoom.x++; break;
                case MapRoom.Direction.S: checkingRoom.y--; break;
                case MapRoom.Direction.W: checkingRoom.x--; break;
                default: checkingRoom.y++; break;
            }
            if(app.model.mapModel.rooms[checkingRoom.x, checkingRoom.y].roomType == MapRoom.RoomType.Treasure)
            {
                // The exit of the room just before the treasure is the one that leads into it.
                direction = app.model.mapModel.rooms[previousRoom.x, previousRoom.y].exitDirection;
                foundRoom = true;
                break;
            }
            else
            {
                previousRoom.x = checkingRoom.x;
                previousRoom.y = checkingRoom.y;
            }
        }

        Progression p = app.model.progression;

        if(foundRoom)
        {
            // The player is placed in the room before the treasure room, and the move event uses
            // that room's exit direction.
            app.controller.mapController.SetCurrentRoom(app.model.mapModel.rooms[previousRoom.x, previousRoom.y]);
            app.controller.eventsController.SetEvent(new MoveToRoomEvent(direction));
        }
        else if((app.model.characterSheet.currentFloor == 3 && !p.unlocks[5]) || app.model.characterSheet.currentFloor == 4)
        {
            // When no treasure room is on the path, floor 4, or floor 3 with progression unlock 5
            // false, just returns to idle.
            app.controller.eventsController.SetEvent(new IdleEvent());
        }
        else
        {
            // Otherwise the floor ends: the trinket chapter end runs, then FinishFloor, then the
            // loading screen switches to the "gambling" scene.
            app.controller.trinketController.EndChapter();
            if(app.controller.loadingController == null)
            {
                // Created from the Resources prefab "Loading" the first time it is needed and
                // reused afterwards.
                app.controller.loadingController = UnityEngine.Object.Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
            }
            app.controller.FinishFloor();
            app.controller.loadingController.gameObject.SetActive(true);
            app.controller.loadingController.loadScene("gambling");
        }
    }
}

// 充满血量 晚餐卡牌
[Serializable]
public class DinnerTrinket : UseTrinket
{
    public DinnerTrinket()
    {
        trinketName = TrinketName.Dinner;
        Name = "痊愈";
        IconPosition = new Vector2(0, 2);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        app.view.hearts.GetComponent<HealthController>().modifyHealth(16, 0);
    }
}

// 传送到起点 愚人卡牌
[Serializable]
public class TheFoolTrinket : UseTrinket
{
    public TheFoolTrinket()
    {
        trinketName = TrinketName.TheFool;
        Name = "传送至起点";
        IconPosition = new Vector2(3, 2);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        // Same row-by-row scan as TheHermitTrinket, here for the Start room; target stays (0,0) if
        // none is found.
        Vector2Int target = new Vector2Int(0, 0);
        for(int y = 0; y < app.model.mapModel.mapSize.y; y++)
        {
            bool exitLoop = false;
            for(int x = 0; x < app.model.mapModel.mapSize.x; x++)
            {
                if(app.model.mapModel.rooms[x,y].roomType == MapRoom.RoomType.Start)
                {
                    target = new Vector2Int(x, y);
                    break;
                }
            }
            if(exitLoop)
            break;
        }
        app.controller.mapController.SetCurrentRoom(app.model.mapModel.rooms[target.x, target.y]);
        app.controller.eventsController.SetEvent(new MoveToRoomEvent(NavigationArrowView.Direction.Up));
    }
}

// +2魂心 祭司卡牌
[Serializable]
public class HierophantTrinket : UseTrinket
{
    public HierophantTrinket()
    {
        trinketName = TrinketName.Hierophant;
        Name = "+2 魂心";
        IconPosition = new Vector2(1, 2);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        // Unlike DinnerTrinket, the amount goes in the second argument of modifyHealth.
        app.view.hearts.GetComponent<HealthController>().modifyHealth(0, 2);
    }
}

[Serializable]
public class ExperimentalTrinket : UseTrinket
{
    public ExperimentalTrinket()
    {
        trinketName = TrinketName.Experimental;
        Name = "Random Stat +";
        IconPosition = new Vector2(4, 2);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        // Integer Random.Range excludes 5, so the roll is 0 to 4 and every value has a case.
        switch(UnityEngine.Random.Range(0, 5))
        {
            case 0:
                app.model.characterSheet.addLuck(1);
                app.controller.GUINotification("Gained Luck!", GUINotificationView.NotifyType.Stats, null);
                break;
            case 1:
                app.model.characterSheet.addPuzzleDamage(1);
                app.controller.GUINotification("Gained Puzzle Damage!", GUINotificationView.NotifyType.Stats, null);
                break;
            case 2:
                app.model.characterSheet.addItemDamage(1);
                app.controller.GUINotification("Gained Item Damage!", GUINotificationView.NotifyType.Stats, null);
                break;
            case 3:
                app.model.characterSheet.addDex(1);
                app.controller.GUINotification("Gained Dexterity!", GUINotificationView.NotifyType.Stats, null);
                break;
            case 4:
                app.model.characterSheet.addHitPoints(1);
                app.controller.GUINotification("Gained Hit Points!", GUINotificationView.NotifyType.Stats, null);
                break;
        }
        // Each use adds one curse whichever stat rose; the heart redraw matters when case 4 raised
        // hit points.
        app.controller.AddCurse(1);
        app.view.hearts.GetComponent<HealthController>().UpdateHearts();
        app.controller.UpdateStats();
    }
}

// +1攻击 恶魔卡牌
[Serializable]
public class TheDevilTrinket : UseTrinket
{
    public TheDevilTrinket()
    {
        trinketName = TrinketName.TheDevil;
        Name = "+1 Damage";
        IconPosition = new Vector2(0, 3);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        app.model.characterSheet.bumboRoomModifiers.damage += 1;
        app.controller.ShowDamageUp();
    }
}

// 杀死 死亡卡牌
[Serializable]
public class DeathTrinket : UseTrinket
{
    public DeathTrinket()
    {
        trinketName = TrinketName.Death;
        Name = "攻击所有敌人";
        IconPosition = new Vector2(1, 3);
        Category = TrinketCategory.Use;
        uses = 1;
    }

    override public void Use(int _index)
    {
        base.Use(_index);
        List<Enemy> enemies = new List<Enemy>();
        enemies.AddRange(app.model.enemies);
        for(short i = 0; i < enemies.Count; i++)
        {
            if(enemies[i] != null && enemies[i].GetComponent<Enemy>().alive)
            {
                // The damage passed is the enemy's own getHealth() value, with the same
                // SuperAttack immunity value as BoomTrinket.
                enemies[i].GetComponent<Enemy>().Hurt(enemies[i].GetComponent<Enemy>().getHealth(), Enemy.AttackImmunity.SuperAttack);
            }
        }
        app.controller.eventsController.SetEvent(new NextComboEvent());
    }
}
