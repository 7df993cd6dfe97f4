/*
 * Holds shared state in public fields: health and damage caps, room size, battlefield positions
 * and effects, four enemy lists and priming flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIModel : BumboElement {
    [HideInInspector]
    private List<float> battlefieldResponseTable = 
        new List<float> {1f, 0.25f, 0.11f, 0.06f, 0.04f};

    /// <summary>
    /// Returns the list itself rather than a copy, so callers can change its five descending values
    /// in place even though there is no setter.
    /// </summary>
    public List<float> BattlefieldResponseTable{
        get { return battlefieldResponseTable; }
    }

    public short maxHealth;
    public short maxDamage;

    public short roomWidth;
    public short roomHeight;
    public List<BattlefieldPosition> battlefieldPositions = 
        new List<BattlefieldPosition>();
    public List<BattlefieldEffect> battlefieldEffects = 
        new List<BattlefieldEffect>();
    /// <summary>
    /// This field has no initializer, so it stays null until something assigns it.
    /// </summary>
    public int[,] battlefieldPositionIndex;

    public List<Enemy> movingEnemies = new List<Enemy>();
    public List<Enemy> actingEnemies = new List<Enemy>();
    public List<Enemy> attackingEnemies = new List<Enemy>();
    public List<Enemy> primingEnemies = new List<Enemy>();

    public bool primeWarning;
    public bool returnBumboHurt;

    public short primeMax;
    public int enemiesPrimed;


}
