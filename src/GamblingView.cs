/*
 * Holds scene references to the views, lights and shop that other code reads. The HealthController
 * is found lazily on first access and then cached.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = System.Object;

public class GamblingView : MonoBehaviour
{
    public GameObject coinCount;
    public GameObject sideGUI;
    public CoinView coinView;

    public GamblingCameraView gamblingCameraView;
    public ShopClerkView shopClerkView;
    public RegisterView wheelRegisterView;
    public RegisterView shopRegisterView;
    public CupClerkView cupClerkView;
    
    public Shop shop;
    public Light fillLight;
    public Light keyLight;
    
    public Light resultLight;
    
    public GamblingBangView gamblingBangView;
    public CupGameSignView cupGameSignView;
    public WheelView wheelView;
    public GameObject moneyCountView;

    /// <summary>
    /// Set on the first lookup, even if nothing was found, so the search is never repeated.
    /// Clearing it to false forces a new search.
    /// </summary>
    [HideInInspector] public bool healthControllerFound;
    HealthController HealthController;
    public HealthController healthController
    {
        get
        {
            if(!healthControllerFound)
            {
                healthControllerFound = true;

                // FindObjectOfType searches the whole loaded scene, which is why the result is
                // cached and not looked up on every access.
                HealthController = FindObjectOfType<HealthController>();
            }

            return HealthController;
        }
    }
    
    public SelectBumboAnimation[] bumbos;
    public IntrosView introsView;
    public HeartsView heartsView;
    
    public StatsView statsView;
    public GameObject menuView;
}
