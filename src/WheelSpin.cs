/*
 * Runs the prize wheel. A click at the centre viewpoint costs 15 coins and picks a random slice;
 * when the wheel animation and a short pause end, that slice's reward is applied. The reward step
 * builds one DOTween sequence that returns the camera to centre. Timed callbacks within it change
 * the character sheet, refresh the HUD and show the bubble, then make the clerk celebrate and
 * restore the arrows. isSpinning blocks further clicks until that sequence completes. Coin prizes
 * also drop a shower of temporary coin objects.
 */
using DG.Tweening;
using UnityEngine;

public class WheelSpin : GamblingElement
{
    public WheelView wheelView;

    /// <summary>
    /// Set in Spin and cleared only when the reward sequence completes, so clicks during the whole
    /// spin-and-reward run are ignored.
    /// </summary>
    bool isSpinning;//mults clicking causing spinning

    /// <summary>
    /// The order matters: GamblingBubbleView.Reward uses these values as indexes into its text,
    /// size and icon arrays.
    /// </summary>
    public enum WheelResult {
        PuzzlePower,
        Dexterity,
        Coins,
        Health,
        ItemPower,
        Luck
    };

    int[] resultLevel = new int[6];

    public int coinLevel;

    void OnMouseDown()
    {
        // The wheel spins only from the centre viewpoint, index 1.
        if (model.cameraAt == 1 && !isSpinning)
        {
            if (app == null || model.characterSheet.CanAfford(15))
            {
                Spin();
            }
        }
    }

    void Spin(bool _pay=true)
    {
        // Charges 15 coins, the same amount OnMouseDown checks the player can afford.
        controller.ModifyCoins(-15);

        wheelView.gamblingCameraView.HideArrows();
        // The integer Random.Range excludes its upper bound, so the slice is 0 to 5.
        int slice = Random.Range(0, 6);
        isSpinning = true;
        var wheelSequence = wheelView.Spin(slice,_pay);
        wheelSequence.AppendInterval(0.25f)
            .AppendCallback(() =>
            {
                // model.wheelSlices maps the landed slice index to its reward type.
                Reward(model.wheelSlices[slice]);
            });
      
    }


    void Reward(WheelView.WheelSlices _reward)
    {
        var cameraSequence = DOTween.Sequence();
        // Returns the camera to the centre pose over one second; the reward callbacks are inserted
        // at times within this move.
        cameraSequence.Append(wheelView.gamblingCameraView.transform.DOMove(new Vector3(0, 1, -5.68f), 1).SetEase(Ease.InOutQuad))
            .Join(wheelView.gamblingCameraView.transform.DORotate(Vector3.zero, 1).SetEase(Ease.InOutQuad));
        switch (_reward)
        {
            
            // Covers every slice type without its own case, coin slices included. It passes -20 to
            // Spend at 0.5s and shows a 20-coin bubble, then refreshes the coin count and drops 20
            // coins at 0.6s.
            default:
                if (app != null)
                {
                    cameraSequence.InsertCallback(0.5f, ()=>{app.model.characterSheet.Spend(-20);});
                }
                cameraSequence.InsertCallback(0.5f, () => { wheelView.gamblingBubbleView.CoinReward(20); })
                    .InsertCallback(0.6f, () => { wheelView.gamblingController.UpdateCoins(); });
                cameraSequence.InsertCallback(0.6f, () => { SpawnCoins(20); });
                wheelView.Idle();

                break;
            case WheelView.WheelSlices.Health:
                if (app != null)
                {
                    // The Dead gains a soul heart instead of a hit point.
                    if (app.model.characterSheet.bumboBaseInfo.bumboType == CharacterSheet.BumboType.TheDead)
                    {
                        app.model.characterSheet.addSoulHearts(1);
                        cameraSequence.InsertCallback(0.5f,()=>
                        {
                            wheelView.gamblingController.healthController.UpdateHearts();
                        });
                    }
                    else
                    {

                        app.model.characterSheet.addHitPoints(1);
                        // Read now and captured by the callback, so the hearts display gets the
                        // value after the increase.
                        int hitPoints = app.model.characterSheet.getHitPoints();
                        app.model.characterSheet.hitPoints = app.model.characterSheet.getHitPoints();
                        cameraSequence.InsertCallback(0.5f, () =>
                        {
                            wheelView.gamblingController.healthController.SetHearts(hitPoints);
                        });
                    }
                }
                    
                cameraSequence.InsertCallback(0.5f, () => { wheelView.gamblingController.UpdateStats(); })
                    .InsertCallback(0.5f, () => { wheelView.gamblingBubbleView.Reward(WheelResult.Health); });
                wheelView.Idle();
                break;

            case WheelView.WheelSlices.Dexterity:

                if (app != null)
                {
                    cameraSequence.InsertCallback(0.5f, () => { app.model.characterSheet.addDex(1); });
                }
                    
                // The stat change runs at 0.5s and the stats refresh at 0.6s, so the HUD reads the
                // new value.
                cameraSequence.InsertCallback(0.6f, () => { wheelView.gamblingController.UpdateStats(); })
                    .InsertCallback(0.5f, () => { wheelView.gamblingBubbleView.Reward(WheelResult.Dexterity); })
;
                wheelView.Idle();
                break;

            case WheelView.WheelSlices.ItemDamage:
               if (app != null)
                {
                    cameraSequence.InsertCallback(0.5f, () => { app.model.characterSheet.addItemDamage(1); });
                }
                
                cameraSequence.InsertCallback(0.6f, () => { wheelView.gamblingController.UpdateStats(); })
                    .InsertCallback(0.5f, () => { wheelView.gamblingBubbleView.Reward(WheelResult.ItemPower); });
                wheelView.Idle();
                break;
            case WheelView.WheelSlices.PuzzleDamage:
                if (app != null)
                {
                    cameraSequence.InsertCallback(0.5f, () => { app.model.characterSheet.addPuzzleDamage(1); });
                }
                    
                cameraSequence.InsertCallback(0.6f, () => { wheelView.gamblingController.UpdateStats(); })
                    .InsertCallback(0.5f, () => { wheelView.gamblingBubbleView.Reward(WheelResult.PuzzlePower); });
                wheelView.Idle();
                break;
            case WheelView.WheelSlices.Luck:
                if (app != null)
                {
                    cameraSequence.InsertCallback(0.5f, () => { app.model.characterSheet.addLuck(1); });
                }
                   
                cameraSequence.InsertCallback(0.6f, () => { wheelView.gamblingController.UpdateStats(); })
                    .InsertCallback(0.5f, () => { wheelView.gamblingBubbleView.Reward(WheelResult.Luck); });
                wheelView.Idle();
                break;
        }
        cameraSequence.InsertCallback(1.25f, () => { wheelView.wheelClerkView.Celebrate(); });
        // The 3.375s callback is the latest one inserted, so it also marks when the sequence and
        // its OnComplete end.
        cameraSequence.InsertCallback(3.375f, () => { wheelView.gamblingCameraView.ShowArrows(); });
        cameraSequence.OnComplete(() =>
        {
            MakeWheelClickable();
        });
    }
    
    void MakeWheelClickable()
    {
        isSpinning = false;
    }
    
    public void SpawnCoins(int _count)
    {
        var tweenCoin = DOTween.Sequence();
        for (int i = 0; i < _count; i++)
        {
            // Drops are spaced 0.125s apart plus up to 0.1s of jitter. For 20 coins, the last one
            // starts between 2.375s and 2.475s.
            tweenCoin.InsertCallback(0.125f*i + Random.Range(0f, 0.1f), () => { SpawnCoin(); });
        }
    }
    public void SpawnCoin()
    {
        // Clones the coinView template at a random x between -0.3 and 0.3, a height of 1.5 and a z
        // between -5.169 and -5.319.
        var coin = Object.Instantiate(wheelView.coinView.gameObject, new Vector3(Random.Range(-0.3f, 0.3f), 1.5f ,
            -5.169f - Random.Range(0.0f, 0.15f)), Quaternion.Euler(0, 0, 0)).GetComponent<CoinView>();
        coin.gameObject.SetActive(true);
        coin.gameObject.transform.localScale = new Vector3(0.5f,0.5f,1.0f);
        coin.InitModel();
        // Gives each coin a random tilt of up to 45 degrees either way.
        coin.activeCoinModel.transform.localRotation = Quaternion.Euler(Random.Range(-45f, 45f),90,-90);
        var tweenCoin = DOTween.Sequence();
        // Each coin falls to height 0.35 in 0.25s, then is destroyed.
        tweenCoin.Append(coin.transform.DOMoveY(0.35f, 0.25f).SetEase(Ease.InQuad))
            .AppendCallback(()=>
            {
               Object.Destroy(coin.gameObject);
            });

    }
}
