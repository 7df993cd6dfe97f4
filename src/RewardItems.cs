/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class RewardItems : MonoBehaviour
{

}
