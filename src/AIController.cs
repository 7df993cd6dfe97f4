/*
 * Runs the enemy side of a turn against the shared model reached through app. Each phase clears
 * and refills its own list on aiModel (moving, acting, attacking or priming) with enemies that
 * still have turns and say they will take that step. For moving and priming it then calls each
 * chosen enemy's Act and reports whether any returned true. MoveEnemies also refreshes the
 * battlefield occupancy grid, which GetEnemyFromPosition reads and DeleteEnemy clears. Grid cells
 * are found through battlefieldPositionIndex, which maps x,y to one index used by both
 * battlefieldPositions and battlefieldEffects.
 */
using UnityEngine;
using PathologicalGames;


public class AIController : BumboElement
{
    public bool MoveEnemies() {

        // Clearing first means the list holds only the enemies selected in this call.
        app.model.aiModel.movingEnemies.Clear();

        bool _acted = false;

        for (short index = 0; index < app.model.enemies.Count; index++) {
            // Any type other than Ground, not just Flying, is recorded in the air slot of the
            // cell.
            if (app.model.enemies[index].enemyType == Enemy.EnemyType.Ground) {
                // This only writes the enemy's current cell; nothing in this method clears cells
                // an enemy occupied before.
                app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[app.model.enemies[index].position.x, app.model.enemies[index].position.y]].owner_ground = app.model.enemies[index].gameObject;
            }
            else {
                app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[app.model.enemies[index].position.x, app.model.enemies[index].position.y]].owner_air = app.model.enemies[index].gameObject;
            }

            // Selection and acting are split into two passes, so every enemy's occupancy is
            // recorded before any one of them moves.
            if (app.model.enemies[index].TurnsLeft() && app.model.enemies[index].GetComponent<Enemy>().WillMove())
            {
                app.model.aiModel.movingEnemies.Add(app.model.enemies[index]);
            }
        }

        for (short index = 0; index < app.model.aiModel.movingEnemies.Count; index++)
        {
            // Enemies disabled since selection are skipped; every other selected enemy still acts
            // after one has returned true, and the result is true if at least one did.
            if (app.model.aiModel.movingEnemies[index].isActiveAndEnabled && app.model.aiModel.movingEnemies[index].GetComponent<Enemy>().Act())
            {
                _acted = true;
            }
        }

        return _acted;
    }

    /// <summary>
    /// Only collects acting enemies; it does not call Act.
    /// </summary>
    public void ActEnemies() {

        app.model.aiModel.actingEnemies.Clear();

        string _enemies = string.Empty;

        for (short index = 0; index < app.model.enemies.Count; index++)
        {
            print(app.model.enemies[index].enemyName + "Turns left" + app.model.enemies[index].TurnsLeft() + ", " + app.model.enemies[index].GetComponent<Enemy>().WillAct());

            if (app.model.enemies[index].TurnsLeft() && app.model.enemies[index].GetComponent<Enemy>().WillAct())
            {
                _enemies = _enemies + app.model.enemies[index].gameObject.name + ", ";
                app.model.aiModel.actingEnemies.Add(app.model.enemies[index]);
                // Keeps the largest override: with the model at 0 and acting enemies at 1.5 then
                // 0.8, the model ends at 1.5 and the 0.8 enemy keeps its value, since an enemy is
                // reset to 0 only when it raised the model value, which is never lowered here.
                if (app.model.enemies[index].actTimeOverride > app.model.actTimeOverride) {
                    app.model.actTimeOverride = app.model.enemies[index].actTimeOverride;
                    app.model.enemies[index].actTimeOverride = 0;
                }
            }
        }
    }

    /// <summary>
    /// Fills attackingEnemies with enemies that have turns left and report WillAttack; no attack is
    /// started here.
    /// </summary>
    public void AttackingEnemies() {

        app.model.aiModel.attackingEnemies.Clear();

        string _enemies = string.Empty;

        for (short index = 0; index < app.model.enemies.Count; index++)
        {
            if (app.model.enemies[index].TurnsLeft() && app.model.enemies[index].GetComponent<Enemy>().WillAttack())
            {
                _enemies = _enemies + app.model.enemies[index].gameObject.name + ", ";
                app.model.aiModel.attackingEnemies.Add(app.model.enemies[index]);
            }
        }
    }

    public bool PrimeEnemies()
    { 
        app.model.aiModel.primingEnemies.Clear();

        bool _acted = false;

        // enemiesPrimed counts only enemies chosen in this call; UnderPrimeLimit adds it to those
        // already flagged primed, so each selection tightens the limit for the rest of the loop.
        app.model.aiModel.enemiesPrimed = 0;

        for (short index = 0; index < app.model.enemies.Count; index++)
        {
            // UnderPrimeLimit is checked first, so once the cap is reached later enemies are not
            // asked TurnsLeft or WillPrime at all.
            if (UnderPrimeLimit() && app.model.enemies[index].TurnsLeft() && app.model.enemies[index].GetComponent<Enemy>().WillPrime())
            {
                app.model.aiModel.primingEnemies.Add(app.model.enemies[index]);
                app.model.aiModel.enemiesPrimed++;
            }
        }

        for (short index = 0; index < app.model.aiModel.primingEnemies.Count; index++)
        {
            if (app.model.aiModel.primingEnemies[index].GetComponent<Enemy>().Act())
            {
                _acted = true;
            }
        }

        return _acted;
    }

    /// <summary>
    /// Counts enemies already flagged primed plus those picked in the current PrimeEnemies pass,
    /// then compares the total with a cap.
    /// </summary>
    public bool UnderPrimeLimit() {
        int _primed = app.model.aiModel.enemiesPrimed;
        for (int index = 0; index < app.model.enemies.Count; index++) {
            if (app.model.enemies[index].primed) {
                _primed++;
            }
        }
        // Without unlock 0 the cap is 2 on any floor. With it, floors 1, 2 and 3 allow 3, 4 and 5,
        // plus 1 when unlock 7 is set: floor 2 with unlock 7 and 4 primed gives 4 < 5, so one more
        // may prime.
        if (!app.model.progression.unlocks[0]) {
            return (_primed < 2);
        }
        else {
            int _enchantedBonus = app.model.progression.unlocks[7] ? 1 : 0;
            if (app.model.characterSheet.currentFloor == 1) {
                return (_primed < 3 + _enchantedBonus);
            }
            else if (app.model.characterSheet.currentFloor == 2) {
                return (_primed < 4 + _enchantedBonus);
            }
            else if (app.model.characterSheet.currentFloor == 3) {
                return (_primed < 5 + _enchantedBonus);
            }
        }
        // Reached only with unlock 0 set on a floor other than 1 to 3, where there is no cap.
        return true;
    }

	/// <summary>
	/// Reads the grid filled by MoveEnemies; only Flying reads the air slot and every other type
	/// reads the ground slot. The slot must be occupied, because a null slot makes GetComponent
	/// throw.
	/// </summary>
	public Enemy GetEnemyFromPosition(int _x, int _y, Enemy.EnemyType _type){

        if (_type == Enemy.EnemyType.Flying)
        {
            return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_air.GetComponent<Enemy>();
        }
        else
        {
            return app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_x, _y]].owner_ground.GetComponent<Enemy>();
        }
        
    }

    /// <summary>
    /// Does nothing unless the enemy is in app.model.enemies; otherwise it removes it and clears
    /// its grid slot. With _destroy it then runs OnDeath unless _skip_on_death is set.
    /// </summary>
    public void DeleteEnemy(GameObject _enemy, bool _destroy = true, bool _skip_on_death = false) {

        Enemy.EnemyType _type = _enemy.GetComponent<Enemy>().enemyType;
        int _x = _enemy.GetComponent<Enemy>().position.x,
            _y = _enemy.GetComponent<Enemy>().position.y;

        if (_enemy != null && app.model.enemies.IndexOf(_enemy.GetComponent<Enemy>()) >= 0)
        {

            app.model.enemies.RemoveAt(app.model.enemies.IndexOf(_enemy.GetComponent<Enemy>()));

            // Flying clears the air slot and Ground the ground slot.
            if (_enemy.GetComponent<Enemy>().enemyType == Enemy.EnemyType.Flying)
            {
                app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_enemy.GetComponent<Enemy>().position.x, _enemy.GetComponent<Enemy>().position.y]].owner_air = null;
            }
            else if (_enemy.GetComponent<Enemy>().enemyType == Enemy.EnemyType.Ground)
            {
                app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_enemy.GetComponent<Enemy>().position.x, _enemy.GetComponent<Enemy>().position.y]].owner_ground = null;
            }

            if (_destroy)
            {
                if (!_skip_on_death) {
                    _enemy.GetComponent<Enemy>().OnDeath();
                }
                // Ordinary enemies go back to the Enemies pool, while bosses are only deactivated.
                if (!_enemy.GetComponent<Enemy>().boss)
                {
                    PoolManager.Pools["Enemies"].Despawn(_enemy.transform);
                }
                else
                {
                    _enemy.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// True as soon as any enemy reports turns left; false for an empty list.
    /// </summary>
    public bool EnemiesHaveTurnsLeft()
    {

        for (short index = 0; index < app.model.enemies.Count; index++)
        {
            if (app.model.enemies[index].TurnsLeft())
            {
                
                return true;
            }
        }

        

        return false;

    }

    /// <summary>
    /// battlefieldEffects shares battlefieldPositionIndex with the occupancy grid, so the same cell
    /// number addresses both arrays.
    /// </summary>
    public BattlefieldEffect.Effect BattlefieldEffect(int _x, int _y)
    {

        return app.model.aiModel.battlefieldEffects[app.model.aiModel.battlefieldPositionIndex[_x, _y]].effect;

    }
}
