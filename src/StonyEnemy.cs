using UnityEngine;

/// <summary>
/// Walks to the front row, primes there and attacks a turn later, as a Boney does, striking up close.
/// </summary>
public class StonyEnemy : BoneyEnemy
{
	public override void AnimateAttack()
	{
		AnimateMelee();
	}
}
