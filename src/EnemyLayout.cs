/*
 * Serializable data holding ground and air enemy name grids plus a difficulty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyLayout
{
	public List<List<EnemyName>> groundEnemies;
	public List<List<EnemyName>> airEnemies;

	public int difficulty;
}
