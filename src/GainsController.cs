/*
 * Start builds a paused sequence that drops to local y 0 with a bounce over 1.25 s, then rises to
 * 0.75 over 0.75 s. SetAutoKill(false) keeps the sequence so that Restart can replay it. setGain
 * picks a texture cell from gain, moves to x_position, replays the sequence, then sets gain back
 * to 0, so a repeat call does nothing until gain is set again.
 */
using UnityEngine;
using DG.Tweening;

public class GainsController : MonoBehaviour
{
    public float gain;
    public float x_position;


    GodController g;
    public Sequence dropdown;
    // Start is called before the first frame update
    void Start()
    {
        g = GameObject.Find("Global").GetComponent<GodController>();
        dropdown = DOTween.Sequence();
        dropdown.Append(transform.DOLocalMoveY(0.0f, 1.25f).SetEase(Ease.OutBounce)).Append(transform.DOLocalMoveY(0.75f, 0.75f).SetEase(Ease.InCubic)).SetAutoKill(false).Pause();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setGain()
    {
        if (gain != 0.0f)
        {
            float x;
            float y;
            // A gain of 0.5 has its own cell at (0.5, 0).
            if (gain == 0.5f)
            {
                x = 0.5f;
                y = 0.0f;
            }
            else
            {
                // The texture is a grid of 4 columns by 3 rows, filled from the top row down. For
                // example, gain 6 gives rebase 5, x = 1 × 0.25 = 0.25 and y = (2 − 1) × 0.3333 =
                // 0.3333.
                float rebase = gain - 1.0f;
                x = (rebase % 4.0f) * 0.25f;
                y = (2.0f - Mathf.Floor(rebase / 4.0f)) * 0.3333f;
            }
            Renderer rend = transform.GetChild(1).GetComponent<MeshRenderer>();
            rend.material.mainTextureOffset = new Vector2(x, y);
            transform.position = new Vector3(x_position, transform.position.y, transform.position.z);
            dropdown.Restart();
            gain = 0.0f;
        }    
    }
}
