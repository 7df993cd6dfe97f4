using UnityEngine;
using TMPro;

/// <summary>
/// Price tag under a shop item.
/// </summary>
public class ItemPriceView : MonoBehaviour
{
	public TextMeshPro priceText;

	public void SetPrice(int _price)
	{
		priceText.text = _price.ToString();
	}
}
