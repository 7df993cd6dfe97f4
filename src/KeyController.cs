using UnityEngine;
using DG.Tweening;

public class KeyController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Sequence mySequence = DOTween.Sequence();
        // Rises 0.5 over 1 s and waits 0.75 s. Then it moves to the start position shifted 2
        // toward -z, so it drops back to its start height, and destroys itself.
        mySequence.Append(transform.DOMove(transform.position + new Vector3(0.0f, 0.5f, 0.0f), 1.0f).SetEase(Ease.OutQuad)).AppendInterval(0.75f).Append(transform.DOMove(transform.position + new Vector3(0.0f, 0.0f, -2.0f), 0.5f).SetEase(Ease.InQuad)).AppendCallback(destroyMe);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void destroyMe()
    {
        Destroy(gameObject);
    }
}
