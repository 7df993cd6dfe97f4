/*
 * Serializable data for one room: ground and air enemy names in nested string lists, room size,
 * floor and difficulty.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class BonusAttack
{
    public List<List<string>> groundEnemies;
    public List<List<string>> airEnemies;
    public int roomWidth;
    public int roomHeight;
    public string floor;
    public int difficulty;
}
