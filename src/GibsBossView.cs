/*
 * Start and Update are empty, so this component adds no behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class GibsBossView : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
