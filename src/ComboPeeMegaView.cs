/*
 * Shows a battery panel with the same timed pop-in, hold and pop-out animation, then deactivates
 * it. ItemCharge and FullCharge set the same icon texture offset and switch which of the two
 * charge objects is shown. FullCharge also starts the battery flattened and bounces it in 0.25
 * seconds behind the panel. The caller gets no handle to the running sequence.
 */
using UnityEngine;
using DG.Tweening;

public class ComboPeeMegaView : MonoBehaviour
{
    public GameObject itemChargeObject;
    public GameObject fullChargeObject;
    public GameObject battery;
    public GameObject iconObject;
    
    public void ItemCharge()
    {
        // Reading materials gives this renderer its own material copies, so the offset change does
        // not reach other renderers that share the material.
        iconObject.GetComponent<MeshRenderer>().materials[0].SetTextureOffset("_MainTex", new Vector2(0.75f, 0f));
        itemChargeObject.SetActive(true);
        fullChargeObject.SetActive(false);
        battery.SetActive(true);
        AppearSequence();
    }
    
    public void FullCharge()
    {
        iconObject.GetComponent<MeshRenderer>().materials[0].SetTextureOffset("_MainTex", new Vector2(0.75f, 0f));
        itemChargeObject.SetActive(false);
        fullChargeObject.SetActive(true);
        battery.SetActive(true);

        // The battery starts at zero height so it stays hidden until the delayed tweens inserted
        // below.
        battery.transform.localScale = new Vector3(1.5f, 0f, 1.5f);
        var tweenSequence = AppearSequence();
        // The battery's bounce is offset by 0.25s and finishes at 0.8s, well before the panel
        // collapses at 2.15s.
        tweenSequence.Insert(0.25f, battery.transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.35f).SetEase(Ease.InOutQuad));
        tweenSequence.Insert(0.6f, battery.transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 0.15f).SetEase(Ease.InOutQuad));
        tweenSequence.Insert(0.75f, battery.transform.DOScale(Vector3.one, 0.05f).SetEase(Ease.InOutQuad));
    }

    public Sequence AppearSequence()
    {
        gameObject.SetActive(true);
        
        transform.localPosition = new Vector3(0f, 0.957f, -3.948f);
        
        transform.localScale = new Vector3(1.5f, 0f, 1.5f);

        Sequence tweenSequence = DOTween.Sequence();

        // Stretches from the flattened start, overshoots, then settles at 0.35+0.15+0.05=0.55s,
        // and holds 1.25s until 1.8s.
        tweenSequence.Append(transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.35f).SetEase(Ease.InOutQuad));
        tweenSequence.Append(transform.DOScale(new Vector3(1.15f, 0.87f, 1.15f), 0.15f).SetEase(Ease.InOutQuad));
        tweenSequence.Append(transform.DOScale(Vector3.one, 0.05f).SetEase(Ease.InOutQuad));
        tweenSequence.AppendInterval(1.25f);
        tweenSequence.Append(transform.DOScale(new Vector3(0.67f, 1.5f, 0.67f), 0.25f).SetEase(Ease.InOutQuad));
        tweenSequence.Append(transform.DOScale(new Vector3(1.5f, 0f, 1.5f), 0.1f).SetEase(Ease.InOutQuad));
        // This move runs in parallel from time 0 and ends at 2.1s, shortly before the collapse
        // ends at 2.15s.
        tweenSequence.Insert(0f, transform.DOLocalMove(new Vector3(0f, 1.365f, -4.38f), 2.1f).SetEase(Ease.InQuad));
        tweenSequence.AppendCallback(() =>
        {
            gameObject.SetActive(false);
        });

        return tweenSequence;
    }
}
