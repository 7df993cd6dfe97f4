using UnityEngine;
using DG.Tweening;

/// <summary>
/// The Check Combos event. Casts the queued spell, if any.
/// </summary>
public class CheckCombosEvent : BumboEvent
{

	public CheckCombosEvent()
	{
	}

	public override void Execute()
	{
		// With nothing queued the event ends at once; otherwise CastSpell is expected to end it.
		if(app.model.spellModel.spellQueued)
		{
			app.model.spellModel.currentSpell.CastSpell();
		}
		else
			End();
	}

	public override BumboEvent NextEvent()
	{
		// Remaining combos go to StartCombosEvent; with none left the battle returns to idle.
		if (app.model.combos.Count>0)
		{
			return new StartCombosEvent();
		}
		else
		{
			
			return  new IdleEvent();
		}
		    
	}
}
