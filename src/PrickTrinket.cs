using UnityEngine;


/// <summary>
/// Base for needles; both hooks do nothing unless overridden.
/// </summary>
[System.Serializable]
public class PrickTrinket : TrinketElement
{
	public virtual void UpdateSpell( int _spell_index )
	{

	}

	public virtual void QualifySpell( int _spell_index )
	{

	}
}
