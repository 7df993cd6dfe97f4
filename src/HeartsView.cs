using UnityEngine;

/// <summary>
/// The heart row of the HUD; HealthController shows, fills and hides the hearts by index.
/// </summary>
public class HeartsView : MonoBehaviour
{
	public GameObject[] heart;
}
