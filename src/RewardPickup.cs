/*
 * Wraps a prize pickup with its kind and a found flag; SetActive toggles the pickup's object only
 * when the kind is Spell.
 */
using System;
using UnityEngine;

public class RewardPickup
{
	public RewardPickup.Type type;

	public bool found;

	public SpellPickup spell;
    
	public RewardPickup(SpellPickup _spell)
	{
        this.spell = _spell;
        this.type = Type.Spell;
    }

	public void SetActive(bool _active)
	{
		RewardPickup.Type type = this.type;
		if (type == RewardPickup.Type.Spell)
		{
			this.spell.gameObject.SetActive(_active);
		}
	}

	public enum Type
	{
		None,
		Spell,
		Trinket
	}
}
