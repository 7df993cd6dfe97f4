using UnityEngine;

/// <summary>
/// A dialog box GodController.getDialog finds by name.
/// </summary>
[System.Serializable]
public class Dialog
{
	public string name;
	public GameObject dialogObject;
}
