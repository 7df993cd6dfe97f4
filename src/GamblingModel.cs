/*
 * Holds shared gambling state: a camera index, a light tween, the cup game reward and chosen cup,
 * wheel slices and a saved shop snapshot.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GamblingModel : MonoBehaviour
{
	public CharacterSheet characterSheet;

	public PrickTrinket prick;

	public int cameraAt = 1;

	public Sequence lightAnimation; // Light animation

	public enum CupReward
	{
		None,
		Coins,
		Count
	};
	public CupReward cupReward = CupReward.None;
	public TrinketName trinketReward;

	public int selectedCup;

	public WheelView.WheelSlices[] wheelSlices;

	public List<GameObject> lastShopState;
	public List<TrinketElement> shopTrinkets;
}
