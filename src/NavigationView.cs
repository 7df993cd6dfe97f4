/*
 * Holds four directional arrow objects assigned from outside, and hides the whole view by
 * deactivating its game object.
 */
using UnityEngine;
using DG.Tweening;

public class NavigationView : BumboElement {

    public GameObject arrowNorth;
    public GameObject arrowSouth;
    public GameObject arrowEast;
    public GameObject arrowWest;

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void Update()
    {
    }

    public void Hide()
    {
        // Deactivating also stops Update calls on this object and hides its child objects.
        gameObject.SetActive(false);
    }
}
