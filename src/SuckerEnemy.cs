using UnityEngine;

/// <summary>
/// Flies to the front row, primes there and attacks a turn later. While it is in the room every
/// mana gain is cut by one per Sucker (BumboController.UpdateMana).
/// </summary>
public class SuckerEnemy : Enemy
{
	public override void Init()
	{
		base.Init();
		turns = 1;
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
	}

	public override void AnimateAttack()
	{
		AnimateMelee();
	}
}
