/*
 * Shows and hides an object with a random berserk material and a scale pop: TurnOn enables it and
 * grows it from zero past its resting scale, while TurnOff overshoots, shrinks to zero, then
 * deactivates.
 */
using UnityEngine;
using DG.Tweening;

public class BerserkView : MonoBehaviour
{
    public Material[] berserkMaterials;
    public Vector3 initialScale = Vector3.zero;

    public void SetMaterial()
    {
        GetComponent<MeshRenderer>().material = berserkMaterials[Random.Range(0, berserkMaterials.Length)];
    }

    public void TurnOn()
    {
        SetMaterial();
        gameObject.SetActive(true);
        // Zero means the resting scale is not yet recorded. The first call stores the current
        // scale, and later calls keep it even though the object's scale is reset to zero.
        if (initialScale == Vector3.zero)
        {
            initialScale = gameObject.transform.localScale;
        }
        Sequence seq = DOTween.Sequence();
        gameObject.transform.localScale = Vector3.zero;
        seq.Append(gameObject.transform.DOScale(initialScale * 1.5f, 0.25f).SetEase(Ease.OutQuad))
            .Append(gameObject.transform.DOScale(initialScale, 0.125f).SetEase(Ease.InOutQuad));
    }

    public void TurnOff()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(gameObject.transform.DOScale(initialScale * 1.5f, 0.25f).SetEase(Ease.OutQuad))
            .Append(gameObject.transform.DOScale(Vector3.zero, 0.125f).SetEase(Ease.InOutQuad)).AppendCallback(delegate ()
            {
                // Deactivating in the callback lets the shrink play out before the object
                // disappears.
                gameObject.SetActive(false);
            });
    }
}
