/*
 * Raises or lowers two win signs with DOTween. Each call kills the running sequence, completing
 * it, before it builds a new one.
 */
using UnityEngine;
using DG.Tweening;





public class WinSignView : BumboElement
{
    public GameObject[] signs;
    Sequence animation;
    public SelectCharacterView  selectCharacterView;

	public void ChangeSign(int _wins)
	{
        animation.Kill(true);
        // A Y of -1.2 hides a sign. With wins = 1 the targets are {0, -1.2}, so only the first
        // sign rises, and wins >= 2 raises both.
        float[] newPos = { (_wins>0)? 0 : -1.2f, (_wins > 1) ? .126f : -1.2f };
        animation = DOTween.Sequence();
        for (int i = 0; i < 2; i++)
        {


            // Both signs dip to Y -1 over 0.2 s, then from 0.33 s move to their targets.
            animation
                .Insert(
                    0,
                    signs[i].transform.DOLocalMoveY(-1f, 0.2f)
                    .SetEase(Ease.InOutQuad)
                    )
                .Insert(
                    0.33f, 
                    signs[i].transform.DOLocalMoveY(newPos[i], 0.2f)
                    .SetEase(Ease.InOutQuad)
                    );
        }
	}

    public void HideSigns()
    {
        animation.Kill(true);
        float[] newPos = { -1.2f, -1.2f };
        animation = DOTween.Sequence();

        animation.Append(signs[0].transform.DOLocalMoveY(newPos[0], 0.2f)
                .SetEase(Ease.InOutQuad))

        .Join(signs[1].transform.DOLocalMoveY(newPos[1], 0.2f)
                .SetEase(Ease.InOutQuad));
    }
}
