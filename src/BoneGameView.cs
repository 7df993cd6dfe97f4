/*
 * Shows the bone game as a whole: turning it on activates and drops every bone, and hiding it
 * lifts each bone away.
 */
using DG.Tweening;
using UnityEngine;

public class BoneGameView : BumboElement
{
	public BoneGameBoneView[] bones;

	public void TurnOnBoneGame()
	{
		for (short i = 0; i < this.bones.Length; i++)
		{
			this.bones[i].gameObject.SetActive(true);
			this.bones[i].Drop();
		}
	}

	public void HideBoneGame()
	{
		for (short i = 0; i < this.bones.Length; i++)
		{
			this.bones[i].Hide();
		}
	}

	public void TurnOffBoneGame()
	{
		base.gameObject.SetActive(false);
	}
}
