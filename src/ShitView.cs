/*
 * Holds two lists of ShitController shields: shit and availableShit.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using PathologicalGames;

public class ShitView : BumboElement
{
	public List<ShitController> shit;
	public List<ShitController> availableShit;
}
