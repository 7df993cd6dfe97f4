/*
 * Declares a view deriving from BumboElement that adds no members.
 */
using UnityEngine;
using DG.Tweening;

public class RewardView : BumboElement
{
}
