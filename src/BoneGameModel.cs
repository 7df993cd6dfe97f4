/*
 * Holds the bone game's bone count, winning index and hidden prize.
 */
using UnityEngine;

public class BoneGameModel : BumboElement
{
	public int boneCount;

	public int winningBoneIndex;

	public RewardPickup reward;
}
