/*
 * Moves three arrows back and forth along their local z axis every frame. Show and Hide slide the
 * whole object in and out with DOTween, and Hide deactivates it when its slide ends. Both clear
 * the faster flags, so each showing starts with slow arrows.
 */
using UnityEngine;
using DG.Tweening;
using BoosterButton = BoosterButtonView.BoosterButton;

public class BowlingArrowView : MonoBehaviour 
{
	public GameObject[] arrows;
	public float speed;
	public float distance;
	public float fasterDistance;
	public float fasterOrigin;
	public bool[] faster;

	private Sequence animationSequence;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void Show()
	{
		for (int i = 0; i < 3; i++)
			faster[i] = false;
        // Kill(true) completes a running slide before the next one starts. A pending Hide
        // therefore runs its deactivate callback here, before the SetActive(true) below.
        animationSequence.Kill(true);
		gameObject.SetActive(true);
		animationSequence = DOTween.Sequence();
        animationSequence.Append(transform.DOMove(new Vector3(0f, 0f, -3.587745f), 0.3f));
	}

	public void Hide()
    {
        animationSequence.Kill(true);
        animationSequence = DOTween.Sequence();
        animationSequence.Append(transform.DOMove(new Vector3(0f, 0f, -5.89f), 0.3f)).OnComplete(() => gameObject.SetActive(false));
		for (int i = 0; i < 3; i++)
			faster[i] = false;
	}

	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < 3; i++)
		{
			float time = Time.timeSinceLevelLoad;
			float d = distance;
			if (faster[i])
			{
				time *= 2f;
				d = fasterDistance;
			}
			// The outer arrows follow a sine and the middle one a cosine, so they move out of
			// phase. The offset spans -2d to 0; with d = 1, z ranges from -2 to 0.
			if (i % 2 == 0)
				time = Mathf.Sin(time * speed) * d - d;
			else
				time = Mathf.Cos(time * speed) * d - d;
			// A fast arrow runs at double rate with its own amplitude, shifted by fasterOrigin.
			if (faster[i])
				time += fasterOrigin;
			arrows[i].transform.localPosition = new Vector3(arrows[i].transform.localPosition.x, arrows[i].transform.localPosition.y, time);
		}
	}
}
