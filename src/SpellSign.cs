/*
 * Replaces a sign mesh's materials with the given pair in reversed order, so _sign needs at least
 * two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellSign : MonoBehaviour
{		
	public GameObject signObject;

	public void changeSign( Material[] _sign )
	{
		Material[] materialArray = new Material[2]{ _sign[1], _sign[0] };
		signObject.GetComponent<MeshRenderer>().materials = materialArray;
	}
}
