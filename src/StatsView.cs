/*
 * Writes four integer stat levels into their TextMeshPro labels, each as plain decimal text.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// The HUD's four stat levels.
/// </summary>
public class StatsView : MonoBehaviour
{
	public TextMeshPro puzzleDamageText;
	public TextMeshPro itemDamageText;
	public TextMeshPro dexterityText;
	public TextMeshPro luckText;

	/// <summary>
	/// Arguments map in order to the four fields; values are shown unclamped, so zero or negatives
	/// print as given.
	/// </summary>
	public void SetLevels(int _puzzle_damage, int _item_damage, int _dexterity, int _luck)
	{
		puzzleDamageText.text = _puzzle_damage.ToString();
		itemDamageText.text = _item_damage.ToString();
		dexterityText.text = _dexterity.ToString();
		luckText.text = _luck.ToString();
	}
}
