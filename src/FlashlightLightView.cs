/*
 * Sways a light back and forth with random chained rotation tweens. Each tween's end callback
 * flips the direction and starts the next tween, and enabling the object kills the current sway,
 * zeroes the rotation and restarts it.
 */
using UnityEngine;
using DG.Tweening;

public class FlashlightLightView : BumboElement {
	int moveDirection = 1;
	Sequence swaySequence;
	void OnEnable()
	{
		if (swaySequence != null) swaySequence.Kill();
		transform.rotation = Quaternion.Euler(new Vector3(0f,0f,0f));
		ReverseDirection();
	}
	
	public void SetColor(Color _color)
	{
		gameObject.GetComponent<Light>().color = _color;
	}
	
	public void ReverseDirection()
	{
		moveDirection = moveDirection*-1;
		// Pitch goes to 0–22.5°, yaw turns 22.5–45° in moveDirection, over 3.5–6 seconds.
		swaySequence = DOTween.Sequence()
			.Append(transform.DORotate(new Vector3(22.5f*Random.Range(0f,1f),transform.rotation.eulerAngles.y+moveDirection*(22.5f+22.5f*Random.Range(0f,1f)),0f),3.5f+Random.Range(0f,2.5f)).SetEase(Ease.InOutQuad))
			.AppendCallback(()=>{ReverseDirection();});
	}
}
