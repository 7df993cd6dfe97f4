/*
 * Replaces every ordinary enemy on the field with a random enemy drawn from floor-specific pools.
 * The current floor selects two candidate lists, one for enemies of type OnPuzzle and one for all
 * other types. Each enemy that is not a boss, Shit or Stone is removed and replaced by a pooled
 * spawn in the same cell. The new enemy takes its health from the enemyModel prototype when that
 * value is nonzero. The charge is spent, and play then returns to idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class D10Spell : UseSpell
{
    public D10Spell()
    {
        this.Name = "Rerolls All Enemies";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(3f, 3f);
        base.spellName = SpellName.D10;
        this.charge = 1;
        this.requiredCharge = 1;
    }

    public override bool CastSpell()
    {
        if (this.charge < this.requiredCharge)
        {
            return false;
        }
        if (!base.CastSpell())
        {
            return false;
        }
        this.charge = 0;
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        List<EnemyName> list = new List<EnemyName>();
        List<EnemyName> list2 = new List<EnemyName>();
        // Floor 2 and floor 3 have their own pools, while every other floor value uses the default
        // lists. In each case, list is for OnPuzzle enemies and list2 is for every other type.
        switch (this.app.model.characterSheet.currentFloor)
        {
            default:
                list = new List<EnemyName>
                {
                    EnemyName.Dip,
                    EnemyName.Tado
                };
                list2 = new List<EnemyName>
                {
                    EnemyName.Fly
                };
                break;
            case 2:
                list = new List<EnemyName>
                {
                    EnemyName.MaskedImposter
                };
                list2 = new List<EnemyName>
                {
                    EnemyName.Longit,
                    EnemyName.BoomFly
                };
                break;
            case 3:
                list = new List<EnemyName>
                {
                    EnemyName.WalkingCultist,
                    EnemyName.BlueBoney
                };
                list2 = new List<EnemyName>
                {
                    EnemyName.WillOWisp
                };
                break;
        }
        // Counting down from the last index means enemies appended during the loop sit above i and
        // are never rerolled a second time.
        for (int i = this.app.model.enemies.Count - 1; i >= 0; i--)
        {
            // Bosses and the Shit and Stone obstacles stay as they are.
            if (!this.app.model.enemies[i].boss && this.app.model.enemies[i].enemyName != EnemyName.Shit && this.app.model.enemies[i].enemyName != EnemyName.Stone)
            {
                // Type and cell are read before RemoveEnemy so the replacement can be chosen from
                // the right pool and placed in the same cell.
                Enemy.EnemyType enemyType = this.app.model.enemies[i].enemyType;
                short x = (short)this.app.model.enemies[i].position.x;
                short y = (short)this.app.model.enemies[i].position.y;
                this.app.model.enemies[i].RemoveEnemy();
                EnemyName enemyName;
                if (enemyType == Enemy.EnemyType.OnPuzzle)
                {
                    enemyName = list[UnityEngine.Random.Range(0, list.Count)];
                }
                else
                {
                    enemyName = list2[UnityEngine.Random.Range(0, list2.Count)];
                }
                // The replacement is spawned by its enum name from the "Enemies" pool at the
                // origin, turned 180° about Y, and appended as the last entry in the list that the
                // next lines address.
                this.app.model.enemies.Add(PathologicalGames.PoolManager.Pools["Enemies"].Spawn(enemyName.ToString(), new Vector3(0f, 0f, 0f), Quaternion.Euler(new Vector3(0f, 180f, 0f))).GetComponent<Enemy>());
                this.app.model.enemies[this.app.model.enemies.Count - 1].GetComponent<Enemy>().setPosition((int)x, (int)y, 3, 3, false);
                this.app.model.enemies[this.app.model.enemies.Count - 1].ChangeOwnership((int)x, (int)y, this.app.model.enemies[this.app.model.enemies.Count - 1].gameObject);
                this.app.model.enemies[this.app.model.enemies.Count - 1].Init();
                // A prototype health of 0 leaves whatever value Init set, and any other value
                // overrides it.
                if (this.app.model.enemyModel.enemies[enemyName].GetComponent<Enemy>().health != 0f)
                {
                    this.app.model.enemies[this.app.model.enemies.Count - 1].GetComponent<Enemy>().health = this.app.model.enemyModel.enemies[enemyName].GetComponent<Enemy>().health;
                }
                this.app.model.enemies[this.app.model.enemies.Count - 1].enemyName = enemyName;
            }
        }
        this.app.controller.eventsController.SetEvent(new IdleEvent());
        return true;
    }
}
