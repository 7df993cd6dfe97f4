/*
 * A serializable wrapper around one TrinketName, so that starting trinkets can be edited as list
 * entries in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class StartingTrinket {

	public TrinketName trinket;

}
