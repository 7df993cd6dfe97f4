using UnityEngine;
using TMPro;

/// <summary>
/// Number over an enemy that shows its remaining health.
/// </summary>
public class HealthIndicatorView : MonoBehaviour
{
	public TextMeshPro healthText;

	public void SetHealth(int _health)
	{
		healthText.text = _health.ToString();
	}
}
