/*
 * Declares a component type with no fields or behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class CurrentAttack : MonoBehaviour {
}
