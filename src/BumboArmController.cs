/*
 * Switches which attack prop Bumbo's arm shows. Each turnOn method activates one of the bone,
 * booger, tooth and fist objects and deactivates the other three, so after any call at most one of
 * those four is visible. turnOnFlick deactivates all four. The methods keep no state beyond the
 * objects' active flags, so they can be called in any order and the last call decides what is
 * shown.
 */
using UnityEngine;

public class BumboArmController : MonoBehaviour {

    public GameObject AtkBone;
    public GameObject AtkBooger;
    public GameObject AtkTooth;
    public GameObject AtkHeart;
    public GameObject AtkPoop;
    public GameObject AtkPee;
    public GameObject AtkCurse;
    public GameObject AtkWild;

    public GameObject AtkFist;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void turnOnBone()
    {
        AtkBone.SetActive(true);
        AtkBooger.SetActive(false);
        AtkTooth.SetActive(false);
        AtkFist.SetActive(false);
    }

    public void turnOnBooger()
    {
        AtkBone.SetActive(false);
        AtkBooger.SetActive(true);
        AtkTooth.SetActive(false);
        AtkFist.SetActive(false);
    }

    public void turnOnTooth()
    {
        AtkBone.SetActive(false);
        AtkBooger.SetActive(false);
        AtkTooth.SetActive(true);
        AtkFist.SetActive(false);
    }

    public void turnOnFist()
    {
        AtkBone.SetActive(false);
        AtkBooger.SetActive(false);
        AtkTooth.SetActive(false);
        AtkFist.SetActive(true);
    }

    public void turnOnFlick()
    {
        AtkBone.SetActive(false);
        AtkBooger.SetActive(false);
        AtkTooth.SetActive(false);
        AtkFist.SetActive(false);
    }
}
