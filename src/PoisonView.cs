/*
 * Shows and hides a poison object with a DOTween pop animation, picking a random material each
 * time it turns on.
 */
using UnityEngine;
using DG.Tweening;

public class PoisonView: MonoBehaviour
{
	public Material[] poisonMaterials;

	public Vector3 initialScale = Vector3.zero;

	public void SetMaterial()
	{
		GetComponent<MeshRenderer>().material = poisonMaterials[Random.Range(0, poisonMaterials.Length)];
	}

	public void TurnOn()
	{
		SetMaterial();
		gameObject.SetActive( true );
		// Cached only on the first call, because TurnOff leaves the scale at zero, so reading it
		// later would lose the real size.
		if (initialScale == Vector3.zero) initialScale = gameObject.transform.localScale;
		Sequence seq = DOTween.Sequence ();
		gameObject.transform.localScale = Vector3.zero;
		seq.Append (gameObject.transform.DOScale (initialScale * 1.5f, 0.25f).SetEase (Ease.OutQuad)).Append (gameObject.transform.DOScale (initialScale, 0.125f).SetEase (Ease.InOutQuad));
	}

	public void TurnOff()
	{
		Sequence seq = DOTween.Sequence ();
		// Deactivation waits until the object has overshot to 1.5x and shrunk to zero.
		seq.Append (gameObject.transform.DOScale (initialScale * 1.5f, 0.25f).SetEase (Ease.OutQuad)).Append (gameObject.transform.DOScale (Vector3.zero, 0.125f).SetEase (Ease.InOutQuad)).AppendCallback(()=> {
			gameObject.SetActive(false);
		});
	}
}
