/*
 * Pops a sign in and out with a squash-and-stretch scale. The one stored sequence is killed and
 * completed before each new one is built, so Show and Hide never tween the scale at the same time.
 */
using UnityEngine;
using DG.Tweening;

public class CupGameSignView : MonoBehaviour {
    Sequence animation;

    public void Show(){
        animation.Kill(true);
        gameObject.SetActive(true);
        animation = DOTween.Sequence();
        animation.Append(transform.DOScale( new Vector3(0.8f, 0.8f, 1.25f), 0.25f).SetEase(Ease.InOutQuad)).Append(transform.DOScale( Vector3.one, 0.125f ).SetEase(Ease.InOutQuad) );
    }

    public void Hide(){
        if (gameObject.activeSelf){
            animation.Kill(true);
            animation = DOTween.Sequence();
            // The sign flattens to zero depth and then deactivates. Hide does nothing when the
            // sign is already inactive.
            animation.Append(transform.DOScale( new Vector3(0.8f, 0.8f, 1.25f), 0.25f).SetEase(Ease.InOutQuad)).Append(transform.DOScale( new Vector3(1.125f, 1.125f, 0), 0.125f ).SetEase(Ease.InOutQuad) ).AppendCallback(delegate{gameObject.SetActive(false);} );
        }
    }
}
