using UnityEngine;

/// <summary>
/// For using with SignController
/// Contains all the combo signs of different types
/// </summary>
public class SignView : MonoBehaviour
{
    /// <summary>
    /// Each array is ordered by sign size. Heart and spell are single objects.
    /// </summary>
    public ComboSignView[] ComboBone; //Bone signs of different sizes in this sequence
    public ComboSignView[] ComboBooger; //Booger signs of different sizes in this sequence
    public ComboSignView[] ComboPoop; //Poop signs of different sizes in this sequence
    public ComboSignView[] ComboTooth; //Tooth signs of different sizes in this sequence
    public GameObject ComboHeart; //Heart signs (only one)
    public ComboPeeView ComboPee; //Pee sign
    public GameObject Spell; //Spell sign
}
