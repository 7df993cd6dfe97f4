/*
 * Shows the wild sprite objects one at a time, moving to the next every 0.2 seconds with a small
 * random tilt; the endless tween starts on enable and is killed on disable.
 */
using UnityEngine;
using DG.Tweening;


public class TileWildView : BumboElement
{
    public GameObject[] wild;
    int wildIndex;
    Sequence flash_sequence = null;

    // Use this for initialization
    void OnEnable()
    {
        if(wild.Length > 0)
        {
            wild[0].SetActive(true);
        }

        for(short i = 1; i < wild.Length; ++i)
        {
            wild[i].SetActive(false);
        }

        wildIndex = 0;

        flash_sequence = DOTween.Sequence();
        flash_sequence.AppendInterval(0.2f).AppendCallback(() => { NextWild(); }).SetLoops(-1);
    }


    void OnDisable()
    {
        flash_sequence.Kill();
    }

    void NextWild()
    {
        wildIndex++;

        // With three objects the index runs 0, 1, 2, 0; with an empty array it stays 0 and the
        // loop does nothing.
        if(wildIndex >= wild.Length)
        {
            wildIndex = 0;
        }

        for(short i = 0; i < wild.Length; ++i)
        {
            if(wildIndex == i)
            {
                wild[i].SetActive(true);
                // Adds up to two degrees of random yaw either way to the shown object.
                wild[i].transform.rotation = Quaternion.Euler(new Vector3(-90, Random.Range(-2f, 2f), 0));
            }
            else
            {
                wild[i].SetActive(false);
            }
        }
    }
}
