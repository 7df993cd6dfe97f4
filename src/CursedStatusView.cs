/*
 * Shows a curse status marker that pops in, holds for 0.75 s, shrinks back to flat, and then
 * returns itself to the "Status Effects" pool.
 */
using UnityEngine;
using DG.Tweening;

public class CursedStatusView : MonoBehaviour {

    public void Appear(){
        // Zero depth at the start lets the first tween visibly grow the marker out of a flat
        // shape.
        transform.localScale = new Vector3(1.25f, 1, 0);

        Sequence statusSequence = DOTween.Sequence();
        statusSequence.Append( transform.DOScale(new Vector3(0.8f, 1, 1.25f), 0.15f).SetEase(Ease.OutQuad) ).Append( transform.DOScale( Vector3.one, 0.1f).SetEase(Ease.InOutQuad) ).AppendInterval( 0.75f ).Append( transform.DOScale( new Vector3(0.8f, 1, 1.25f), 0.15f).SetEase(Ease.InOutQuad) ).Append( transform.DOScale( new Vector3(1.25f, 1, 0), 0.1f).SetEase(Ease.InQuad) ).AppendCallback( delegate{
            Despawn();
        } );
    }

    public void Despawn(){
        PathologicalGames.PoolManager.Pools["Status Effects"].Despawn(transform);
    }
}
