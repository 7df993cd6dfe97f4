/*
 * Shows a pop-up speech bubble with a reward message and sometimes an icon, then hides it. Each
 * public method sets the text and font size, may pick the visible icon, then calls Appear. Appear
 * stretches the bubble open and chains into Disappear. Disappear waits two seconds, squashes the
 * bubble shut and deactivates the object. Methods that don't touch the icons leave whichever icon
 * was last shown.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GamblingBubbleView : MonoBehaviour
{
    public TextMeshPro textObject;
    public GameObject[] icons;
    private void Appear()
    {
        // The bubble starts at the same squashed scale Disappear ends on, so reopening begins from
        // the closed shape.
        gameObject.transform.localScale =
            new Vector3(1.5f, 1.0f, 0.1f);
        gameObject.SetActive(true);
        var tweenBubble = DOTween.Sequence()
            .Append(transform.DOScale(
                new Vector3(0.67f, 1.0f, 1.5f),
                0.2f)
                .SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(
                Vector3.one,
                0.1f)
                .SetEase(Ease.InOutQuad))
            .AppendCallback(() => { Disappear(); });
    }
    void Disappear()
    {
        var tweenBubble = DOTween.Sequence()
            .AppendInterval(2)
            .Append(transform.DOScale(
                new Vector3(0.67f, 1.0f, 1.5f),
                0.2f)
                .SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(
                new Vector3(1.5f, 1.0f, 0.1f),
                0.1f)
                .SetEase(Ease.InOutQuad))
            .AppendCallback(() => { gameObject.SetActive(false); });
    }
    /// <summary>
    /// Both arrays and icons are indexed by the enum value, so their order must follow
    /// WheelSpin.WheelResult. For example, Coins (2) shows icons[2] and the +15 Coins! text at size
    /// 28.
    /// </summary>
    public void Reward(WheelSpin.WheelResult _reward)
    {
        int[] bubbleSizes = new int[] { 22, 28, 28, 28, 22 , 28};
        string[] textForBubble =
           new string[] { "Puzzle\nDamage\nUp!", "+1 move", "+15\nCoins!", "HP UP!", "Spell\nDamage\nUP!","LUCK UP!" };

        print((int)_reward + " is the reward");
        // Needs at least six icons; only the one at the matching index stays active.
        for (int i = 0; i < 6; i++)
        {
            icons[i].SetActive((int)_reward == i);
        }
        textObject.text = textForBubble[(int)_reward];
        textObject.fontSize = bubbleSizes[(int)_reward];
        Appear();
    }
    public void CoinReward(int _amount)
    {
        for (int i=0; i < 6; i++)
        {
            icons[i].SetActive(i==2);
        }
        textObject.text = "+" + _amount + "\nCoin";
        // Pluralizes the label: 1 gives +1 Coin!, while 20 gives +20 Coins!.
        if (_amount > 1)
        {
            textObject.text += "s!";
        }else
        {
            textObject.text += "!";
        }
        textObject.fontSize = 28;
        Appear();

    }

    /// <summary>
    /// Changes only the text and size, so the icons keep their previous state.
    /// </summary>
    public void GetDex()
    {
        textObject.text = "bum-bo get\nmore speed!";
        textObject.fontSize = 23;
        Appear();       
    }

    public void GetHealth()
    {
        textObject.text = "bum-bo get\nmore hearts!";
        textObject.fontSize = 23;
        Appear();       
    }

    public void GetLuck()
    {
        textObject.text = "bum-bo get\nmore luck!";
        textObject.fontSize = 23;
        Appear();       
    }

    public void GetDamage()
    {
        textObject.text = "puzzle attacks hurt more!";
        textObject.fontSize = 22;
        Appear();
    }
    public void GetItemDamage()
    {
        textObject.text = "item attacks hurt more!";
        textObject.fontSize = 22;
        Appear();
    }

    public void Reroll()
    {
        textObject.text = "bumb-bo get\n15 coins and rerolls!";
        textObject.fontSize = 25;
        Appear();
    }

    public void Coin(int _coins)
    {
        textObject.text = "bum-bo get\n" +_coins+" coin!";
        textObject.fontSize = 25;
        Appear();
    }
}
