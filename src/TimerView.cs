/*
 * Keeps a single timer alive across scene loads that counts elapsed time. After timeToRestart
 * seconds, or once end is set, it tears down the scene and loads "End of Pax" through a loading
 * controller.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TimerView : BumboElement {
    public bool active = true;
    public float timeToRestart = 720;
    public bool end;

    public float timeSoFar;
    private void Start() {
        var Instances = new List<TimerView>();
        Instances.AddRange(FindObjectsOfType<TimerView>());
        // Every instance found after the first is destroyed. Which one survives depends on the
        // order FindObjectsOfType returns.
        while (Instances.Count > 1) {
            Destroy(Instances[Instances.Count - 1].gameObject);
            Instances.RemoveAt(Instances.Count - 1);
        }
        if (active) {
            DontDestroyOnLoad(gameObject);
            timeSoFar = 0;
        }
    }

    private void Update() {
        if (active) {
            timeSoFar += Time.deltaTime;
            if (timeSoFar >= timeToRestart || end) {
                Restart();
            }
            // end is cleared every frame, so setting it triggers at most one restart, on the next
            // active Update.
            end = false;
        }
    }

    public void Restart() {
        timeSoFar = 0;
        // Turning active off stops Update from starting another restart.
        active = false;
        DOTween.KillAll();
        LoadingController loadingController = null;
        if (app != null) {
            loadingController = app.controller.loadingController;
        }
        if (loadingController == null) {
            // With no app or no loading controller available, one is created from the "Loading"
            // prefab in Resources.
            loadingController = Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
        }
        loadingController.gameObject.SetActive(true);
        var keepObjects = new List<GameObject>();
        keepObjects.AddRange(GameObject.FindGameObjectsWithTag("Loading"));
        var objects = GameObject.FindObjectsOfType<GameObject>();
        // Every GameObject is destroyed except those named "Timer" or "[DOTween]" and those tagged
        // "Loading".
        for (int i = objects.Length - 1; i >= 0; i--) {
            if (objects[i].name != "Timer" && objects[i].name != "[DOTween]" && keepObjects.IndexOf(objects[i]) == -1) {
                Destroy(objects[i].gameObject);
            }
        }
        loadingController.loadScene("End of Pax", true);
    }
}
