using DG.Tweening;
using UnityEngine;

public class ChooseYourBumbo : BumboElement
{
  
    #region unity fields
    public LoadingController loadingController;
    
    public GameObject characterSheet;
    #endregion
    #region Init
    // Use this for initialization
    void Start()
    {
    }
  	

    // Update is called once per frame
    void Update()
    {
    }
    #endregion


    public void LoadScene()
    {
        //Call when it's time to move on
        startGame();
    }

    public void startGame()
    {

        // The loading prefab has to be under a Resources folder named "Loading", or the
        // Instantiate call fails.
        LoadingController load_screen = Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
        load_screen.gameObject.SetActive(true);
        Destroy(characterSheet);

          //just in case the animation is still happening
          DOTween.KillAll();
          // Loading from a callback defers it to the next tween update.
          Sequence load_chain = DOTween.Sequence();

          load_chain.AppendCallback(() => load_screen.loadScene());
    }
}
