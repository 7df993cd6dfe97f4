/*
 * Displays an integer amount on a text label.
 */
using TMPro;
using UnityEngine;

public class ComboQueueIconView : MonoBehaviour
{
    public TextMeshPro amount;

    public void SetAmount(int _amount)
    {
        amount.text = _amount.ToString();
    }
}
