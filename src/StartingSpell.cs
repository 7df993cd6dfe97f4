/*
 * Pairs a spell with its mana cost, one field per colour.
 */
using UnityEngine;
using System;

[Serializable]
public class StartingSpell
{
	public SpellName spell;
	public int boneCost;
	public int boogerCost;
	public int heartCost;
	public int peeCost;
	public int poopCost;
	public int toothCost;
}
