using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A reaction to something that happens within a round. 
/// </summary>
public class EnemyReaction
{

	public delegate bool Effect(); //delegate set in the constructor. Essentially how reaction class performs a particular behaviour. Returning bool if they succeed in doing whatever they're supposed to.

	[System.Flags]
	public enum ReactionCause { //every possible key requirement a CardSO enemy should have for a reaction to come about
									/// <summary>
									/// Every other value is a single distinct bit, so causes
									/// combine with | and are tested with masks.
									/// </summary>
									Nothing = 0,
									CanAttack = 1 << 0,
									CanMove = 1 << 1,
									CanSpell = 1 << 2,
									CanSpawn = 1 << 3,
									Attacking = 1 << 4,
									Moving = 1 << 5,
									Spellcasting = 1 << 6,
									Spawned = 1 << 7,
									InFrontRow = 1 << 8,
									Defended = 1 << 9,
									Defending = 1 << 10,
									Primed = 1 << 11,
									Boogered = 1 << 12,
									HasStatusFog = 1 << 13,
									OneAction = 1 << 14,
									TwoActions = 1 << 15,
									Spelled = 1 << 16
	}
	ReactionCause cause;
	protected Effect effect;
	ReactionCause result;

	/// <summary>
	/// Initiate reaction data with 
	///<para> _cause - the type of reaction that will be associated with this Reaction </para>
	///<para> _effect - a function that determines what reaction should do, as well as invoke. Make sure function returns bool for "did this performed needed effect" bool </para>
	/// <para> _result - the cause that the reaction leaves behind. E.G. something defended by a shield that breaks would leave behind broken shield cause, even after defense is over. The default is "Nothing", you will likely only need to specify something in result when that functionality is explicitly needed. </para>
	/// </summary>
	public EnemyReaction(ReactionCause _cause, Effect _effect, ReactionCause _result = ReactionCause.Nothing)
	{
		// _effect is stored without a null check. React invokes it directly, so a null _effect
		// throws there.
		cause = _cause;
		effect = _effect;
		result = _result;
	}

	/// <summary>
	/// Returns bool for whether or not this reaction will be valid when reaction cause is true - i.e. attacking card would check if they are in the front or back row. 
	/// This function occurs on the cause, and passed in the effect to check against, so the results are reversed in that sense, but the effect is always caller - i.e. case above, it would be an enemy checking to see whether or not they will respond, not a force swap initiator card asking if the enemy is in the spot. 
	/// </summary>
	public bool WillReact(ReactionCause _conditions)
	{
		List<ReactionCause> types = new List<ReactionCause>();
		// Nothing is 0, so both masks always equal it and it never blocks. A cause of Nothing
		// therefore always reacts.
		types.Add(ReactionCause.Nothing);
		types.Add(ReactionCause.CanAttack);
		types.Add(ReactionCause.CanMove);
		types.Add(ReactionCause.CanSpell);
		types.Add(ReactionCause.CanSpawn);
		types.Add(ReactionCause.Attacking);
		types.Add(ReactionCause.Moving);
		types.Add(ReactionCause.Spellcasting);
		types.Add(ReactionCause.Spawned);
		types.Add(ReactionCause.InFrontRow);
		types.Add(ReactionCause.Defended);
		types.Add(ReactionCause.Defending);
		types.Add(ReactionCause.Primed);
		types.Add(ReactionCause.Boogered);
		types.Add(ReactionCause.HasStatusFog);
		types.Add(ReactionCause.OneAction);
		types.Add(ReactionCause.TwoActions);
		types.Add(ReactionCause.Spelled);

		//iterate over the causes and if any required by this reaction are missing from the conditions, the enemy will not react
		for (short i = 0; i < types.Count; i++)
		{
			// A required flag blocks the reaction only when it is missing from _conditions. Extra
			// bits in _conditions never matter. E.g. cause Attacking|InFrontRow with conditions
			// Attacking alone returns false at InFrontRow.
			if ((cause & types[i]) == types[i] //need compare because it is evaluating a single enum in list, not using flagged enums to compare several conditions.
				&& (_conditions & types[i]) != types[i])
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// You're already checked to see if you can react, so invoke the scheduled effect.
	/// </summary>
	public bool React()
	{
		// Callers check WillReact first. This method does not test the conditions itself.
		return effect();
	}

	/// <summary>
	/// Want to track whether or not the shields broke or stayed together.
	/// </summary>
	public ReactionCause ResultingCondition()
	{
		// Defaults to Nothing unless the constructor was given a result.
		return result;
	}
}
