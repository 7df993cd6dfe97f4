/*
 * Picks a combo count icon from a texture sheet in SetMoves, then Appear plays a one-shot squash,
 * hold and rise animation and destroys the object when it ends.
 */
using UnityEngine;
using DG.Tweening;

public class ComboPeeView : MonoBehaviour
{
	public GameObject iconObject;
	/// <summary>
	/// Maps a 1-based count to a cell in a grid four columns wide. For example, count 6 gives x =
	/// (5 % 4) * 0.25 = 0.25 and y = floor(5 / 4) = 1.
	/// </summary>
	public void SetMoves( int _count )
	{
		float x = ( _count - 1 ) % 4 * 0.25f;
		float y = Mathf.Floor( ( _count - 1 ) / 4f );

		iconObject.GetComponent<MeshRenderer>().materials[0].SetTextureOffset( "_MainTex", new Vector2( x, y ) );
	}

	public void Appear()
	{
		gameObject.SetActive( true );
		gameObject.transform.localScale = new Vector3( 0.5f, 0.6f, 0f );


		var seq = DOTween.Sequence();
		seq.Append( gameObject.transform.DOScale( new Vector3( 0.1875f, 0.6f, 0.33f ), 0.25f ).SetEase( Ease.InOutQuad ) );
		seq.Append( gameObject.transform.DOScale( new Vector3( 0.25f, 0.6f, 0.25f ), 0.25f ).SetEase( Ease.InOutQuad ) );
		seq.AppendInterval( 0.75f );

		seq.Append( gameObject.transform.DOScale( new Vector3( 0.33f, 0.6f, 0.1875f ), 0.125f ).SetEase( Ease.InOutQuad ) );
		seq.Append( gameObject.transform.DOScale( new Vector3( 0.1875f, 0.6f, 0.33f ), 0.125f ).SetEase( Ease.InOutQuad ) );
		seq.Append( gameObject.transform.DOScale( new Vector3( 0.5f, 0.6f, 0f ), 0.125f ).SetEase( Ease.InOutQuad ) );

		// The rises start at time 0 and last 1.875 s, longer than the 1.625 s of scale steps, so
		// the appended destroy fires at 1.875 s.
		seq.Insert( 0f, gameObject.transform.DOLocalMoveY( transform.localPosition.y + 0.125f, 1.875f ).SetEase( Ease.InQuad ) );
		seq.Insert( 0f, gameObject.transform.DOLocalMoveZ( transform.localPosition.z + 0.125f, 1.875f ).SetEase( Ease.InQuad ) );

		seq.AppendCallback(() => Destroy( gameObject ));


	}
}
