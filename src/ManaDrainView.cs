/*
 * Drives two mana drain animations. Appear pops a pooled effect and hands it back to the "Status
 * Effects" pool. HudAppear plays a squash, hold and rise and then destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class ManaDrainView : MonoBehaviour
{
	public void Appear()
	{
		// Unlike the other pop animation, this one activates the object first, so it also works on
		// an inactive instance.
		gameObject.SetActive( true );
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
		PoolManager.Pools["Status Effects"].Despawn( transform );
	}

	/// <summary>
	/// HudAppear ends in Destroy rather than a pool despawn, so its object is not returned for
	/// reuse.
	/// </summary>
	public void HudAppear()
	{
		gameObject.SetActive( true );
		gameObject.transform.localScale = new Vector3( 1f, 0.6f, 0f );
		var seq = DOTween.Sequence();
		seq.Append( gameObject.transform.DOScale( new Vector3( 0.375f, 0.6f, 0.66f ), 0.25f ).SetEase( Ease.InOutQuad ) );
		seq.Append( gameObject.transform.DOScale( new Vector3( 0.5f, 0.6f, 0.5f ), 0.25f ).SetEase( Ease.InOutQuad ) );
		seq.AppendInterval( 0.75f );

		seq.Append( gameObject.transform.DOScale( new Vector3( 0.66f, 0.6f, 0.375f ), 0.125f ).SetEase( Ease.InOutQuad ) );
		seq.Append( gameObject.transform.DOScale( new Vector3( 0.375f, 0.6f, 0.66f ), 0.125f ).SetEase( Ease.InOutQuad ) );
		seq.Append( gameObject.transform.DOScale( new Vector3( 1f, 0.6f, 0f ), 0.25f ).SetEase( Ease.InOutQuad ) );

		// The scale steps take 0.25 + 0.25 + 0.75 + 0.125 + 0.125 + 0.25 = 1.75 s. The rises run
		// 1.875 s from time 0, so they set the sequence length, and the destroy fires at 1.875 s.
		seq.Insert( 0f, gameObject.transform.DOLocalMoveY( transform.localPosition.y + 0.125f, 1.875f ).SetEase( Ease.InQuad ) );
		seq.Insert( 0f, gameObject.transform.DOLocalMoveZ( transform.localPosition.z + 0.125f, 1.875f ).SetEase( Ease.InQuad ) );

		seq.AppendCallback(() => Destroy( gameObject ));
	}
}
