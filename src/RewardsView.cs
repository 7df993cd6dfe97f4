using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds the spotlight that lights the reward bags during the reward sequence.
/// </summary>
public class RewardsView : MonoBehaviour {
	public Light rewardSpotlight;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
