/*
 * Pops a pooled status effect with a squash and stretch, holds it, squashes it flat, then returns
 * it to the "Status Effects" pool.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class LoseMoveView : MonoBehaviour
{

	public void Appear()
	{
		// The scale is reset first because a pooled instance keeps whatever scale it had when it
		// was last despawned.
		transform.localScale = new Vector3( 1.25f, 1f, 0f );

		var seq = DOTween.Sequence();
		seq.Append( transform.DOScale( new Vector3( 0.8f, 1f, 1.25f ), 0.15f ).SetEase( Ease.OutQuad ) );
		seq.Append( transform.DOScale( Vector3.one, 0.1f ).SetEase( Ease.InOutQuad ) );
		seq.AppendInterval( 0.75f );

		seq.Append( transform.DOScale( new Vector3( 0.8f, 1f, 1.25f ), 0.15f ).SetEase( Ease.InOutQuad ) );
		seq.Append( transform.DOScale( new Vector3( 1.25f, 1f, 0f ), 0.1f ).SetEase( Ease.InQuad ) );
		seq.AppendCallback(() => Despawn());
	}

	public void Despawn()
	{
		// The object goes back to the pool rather than being destroyed, so the same instance can
		// be spawned and shown again.
		PoolManager.Pools["Status Effects"].Despawn( transform );
	}
}
