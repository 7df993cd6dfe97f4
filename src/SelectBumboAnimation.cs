/*
 * Switches the character's pose by turning its child pose objects on or off.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class SelectBumboAnimation : MonoBehaviour
{
    #region unity fields
    public GameObject bumboSelect;
    public GameObject bumboDuck;
    public GameObject bumboUppercut;
    public GameObject bumboBackside;
    #endregion


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Leaves bumboDuck as it was.
    /// </summary>
    public void Uppercut()
    {
        bumboSelect.SetActive(false);
        bumboUppercut.SetActive(true);
        bumboBackside.SetActive(false);
    }

    /// <summary>
    /// Shows the uppercut and backside objects together; IntrosView calls this, then JustTheBack
    /// 0.125 s later, so only the back remains.
    /// </summary>
    public void Backside()
    {
        bumboSelect.SetActive(false);
        bumboDuck.SetActive(false);
        bumboUppercut.SetActive(true);
        bumboBackside.SetActive(true);
    }

    public void JustTheBack()
    {
        bumboSelect.SetActive(false);
        bumboDuck.SetActive(false);
        bumboUppercut.SetActive(false);
        bumboBackside.SetActive(true);
    }

    public void NewEvent()
    {
    }



}
