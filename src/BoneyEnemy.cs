/*
 * Sets up a one-turn enemy with three reactions, each pairing its required causes with an action
 * and the cause it then reports: attack, prime, or move to front.
 */
using UnityEngine;
public class BoneyEnemy: Enemy
{
	public override void Init()
	{
		base.Init();
		turns = 1;
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
		reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
	}
}
