/*
 * Pops up a label showing how much mana of one type was stolen, then hides itself. SetManaStolen
 * writes the count and picks the texture offset for the block type. It then runs a scale sequence
 * that starts flat at 125, 10, 100, stretches to 80, 120, 100 over 0.25 s, settles at 100 over
 * 0.05 s, holds for 1 s, squashes back over 0.3 s and deactivates the object, about 1.6 s in all.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using Cinemachine;
using System.Collections.Generic;
using DG.Tweening;

public class StolenManaView : BumboElement
{
    public TextMeshPro manaCount;

    public void SetManaStolen(int _count, Block.BlockType _type)
    {
        SetManaCount(_count);
        SetManaType(_type);

        transform.localScale = new Vector3(125f, 10f, 100f);

        Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOScale(new Vector3(80f, 120f, 100f), 0.25f).SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(new Vector3(100f, 100f, 100f), 0.05f).SetEase(Ease.InOutQuad))
            .AppendInterval(1f)
            .Append(transform.DOScale(new Vector3(0.8f, 120f, 1f), 0.05f).SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(new Vector3(125f, 10f, 100f), 0.25f).SetEase(Ease.InOutQuad))
            .AppendCallback(()=>{ gameObject.SetActive(false); });
    }

    private void SetManaCount(int _count)
    {
        // A count of 3 is shown as 3+.
        manaCount.text = _count + "+";
    }
    private void SetManaType(Block.BlockType _type)
    {
        // The offsets shift the texture along x in steps of about one sixth. A type's position in
        // this list, not the x value, decides which offset it gets, and a type whose index falls
        // outside 0 to 5 throws.
        List<Vector2> mana_uvs = new List<Vector2>
        {
            new Vector2(0.1666f, 0f),
            new Vector2(0.8333f, 0f),
            new Vector2(0.4999f, 0f),
            new Vector2(0f, 0f),
            new Vector2(0.3333f, 0f),
            new Vector2(0.6666f, 0f)
        };

        GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", mana_uvs[(int)_type]);
    }
}
