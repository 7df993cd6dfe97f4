/*
 * Shows a miss label that slides up, holds for one second, slides back down and then hides itself.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class MissView : BumboElement
{

	Sequence tweenAnim;
	public void Show()
	{
		// Ends any earlier run at its end state, so repeated calls restart from the lower position
		// instead of stacking tweens.
		tweenAnim.Kill( true );

		gameObject.SetActive( true );
		transform.localPosition = new Vector3( 0.5f, -1.5f, 1.5f );

		tweenAnim = DOTween.Sequence();
		tweenAnim.Append( gameObject.transform.DOLocalMove( new Vector3( 0.5f, -0.7f, 1.611f ), 0.15f ).SetEase( Ease.InOutQuad ) );
		tweenAnim.AppendInterval( 1f );
		tweenAnim.Append( gameObject.transform.DOLocalMove( new Vector3( 0.5f, -1.5f, 1.5f ), 0.15f ).SetEase( Ease.InOutQuad ) );
		tweenAnim.AppendCallback(() => transform.gameObject.SetActive( false ));
	}
}
