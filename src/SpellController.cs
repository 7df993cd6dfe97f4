/*
 * Declares SpellController, a BumboElement with only an empty constructor.
 */
using UnityEngine;


public class SpellController : BumboElement{

	public SpellController(){}

}
