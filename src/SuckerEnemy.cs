using UnityEngine;

/// <summary>
/// Flies to the front row, primes there and attacks a turn later, as a Boney does, striking up close.
/// While it is in the room every mana gain is cut by one per Sucker (BumboController.UpdateMana).
/// </summary>
public class SuckerEnemy : BoneyEnemy
{
	public override void AnimateAttack()
	{
		AnimateMelee();
	}
}
