/*
 * Shows a door whose decorations follow its type; OpenDoor animates opening by sliding the door
 * material's main texture offset, and ResetDoor puts that offset back to zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoorView : BumboElement {
	public enum DoorType { Normal, Treasure, Boss }
	
	public GameObject treasureDecoration;
	public GameObject bossDecoration;

	public GameObject door;

	public DoorView() {
	}

	public void SetDoorType(DoorType _door_type) {
		// For Normal, neither decoration is active.
		treasureDecoration.SetActive(_door_type == DoorType.Treasure);
		bossDecoration.SetActive(_door_type == DoorType.Boss);
	}

	public void ResetDoor() {
		door.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		door.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));
	}

	public void OpenDoor() {
		// Slides the offset to 0.24 horizontally over one second with a bouncing ease.
		door.GetComponent<MeshRenderer>().material.DOOffset(new Vector2(0.24f, 0), 1.0f).SetEase(Ease.OutBounce);
	}
}
