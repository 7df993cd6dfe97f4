using UnityEngine;

/// <summary>
/// The spell type icon of one spell slot on iOS; index is the slot it belongs to.
/// </summary>
public class IOSSpellTypeView : MonoBehaviour
{
	public int index;

	public GameObject attackObject;
	public GameObject defenseObject;
	public GameObject itemObject;
	public GameObject puzzleObject;
	public GameObject specialObject;

	/// <summary>
	/// Shows only the icon of the category, the same way the spell card shows its type.
	/// </summary>
	public void SetType(SpellElement.SpellCategory _category)
	{
		attackObject.SetActive(_category == SpellElement.SpellCategory.Attack);
		defenseObject.SetActive(_category == SpellElement.SpellCategory.Defense);
		itemObject.SetActive(_category == SpellElement.SpellCategory.Use);
		puzzleObject.SetActive(_category == SpellElement.SpellCategory.Puzzle);
		specialObject.SetActive(_category == SpellElement.SpellCategory.Other);
	}
}
