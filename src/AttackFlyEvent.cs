/*
 * Steps through a spell list one event at a time: Execute runs the first spell's end-of-round
 * step, and NextEvent drops it and chains on the rest, then a NewRoundEvent once the list is
 * empty.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// The Attack fly event.
/// </summary>
public class AttackFlyEvent : BumboEvent
{
	List<SpellElement> spells;

	public AttackFlyEvent(List<SpellElement> _spells)
	{
		this.spells = _spells;

	}
	

	public override void Execute()
	{	
		if(spells.Count>0)
			spells[0].EndOfMonsterRound();
		else
			End();
	}
	

	public override BumboEvent NextEvent()
	{
		if(spells.Count>0)
		{
			// The same list object is passed on, so removing here shortens the list the next event
			// sees.
			spells.RemoveAt(0);
			return new AttackFlyEvent(spells);
		}
		else
		{
			return new NewRoundEvent();
		}

	}
	
}
