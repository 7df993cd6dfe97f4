/*
 * Intro model component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class BumboIntroModel : BumboIntroElement {

    void Start()
    {
    }
    void Update()
    {
    }

}
