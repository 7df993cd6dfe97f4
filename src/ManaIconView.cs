/*
 * Shows a mana amount as text on a label.
 */
using UnityEngine;

public class ManaIconView : MonoBehaviour
{

	public TMPro.TextMeshPro amount;

	public void SetMana( int _amount )
	{
		amount.text = _amount.ToString();
	}

}
