using UnityEngine;

/// <summary>
/// Holds the booster button type that BowlingArrowView and MainCameraController name with a using
/// alias.
/// </summary>
public class BoosterButtonView : MonoBehaviour
{
	[System.Serializable]
	public class BoosterButton
	{
	}
}
