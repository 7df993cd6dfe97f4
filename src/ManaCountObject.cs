using UnityEngine;
using TMPro;

/// <summary>
/// The mana counters, one object per mana type in ManaType order; mana debris flies to them.
/// </summary>
public class ManaCountObject : MonoBehaviour
{
	public GameObject[] mana_objects;

	/// <summary>
	/// The count is shown by the text on the type's object or below it.
	/// </summary>
	public void setManaText(ManaType _type, short _amount)
	{
		mana_objects[(int)_type].GetComponentInChildren<TextMeshPro>().text = _amount.ToString();
	}
}
