/*
 * Holds one enemy status chosen from a fixed set.
 */
using UnityEngine;

public class EnemyStatusView : BumboElement {

	public enum EnemyStatus
	{
		None,
		Boogered,
		Fog,
		GreenFog,
		BloodShield
	}

	public EnemyStatus enemyStatus;
}
