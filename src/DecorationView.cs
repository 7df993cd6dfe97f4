/*
 * Randomises which decorations show and the color of the decoration lights, then tweens those
 * lights' intensity on request. DimLights and ShowLights share one sequence, and each call
 * completes the previous one before starting its own.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class DecorationView : BumboElement {

    public List<DecorationGroup> decorationGroups;
    public List<Light> decorationLights;
    public List<Color> decorationLightColorOptions;

    Sequence return_sequence;

    bool showingLights = true;

    public void ShowDecorations() {
        for(short i = 0; i < decorationGroups.Count; i++) {

            List<int> choiceIndices = new List<int>();
            // Indices are drawn with replacement, so duplicates shrink the shown set. With 4
            // decorations and maxOptions 2, drawing 1 and 1 shows only decoration 1.
            for (short j = 0; j < decorationGroups[i].maxOptions; j++) {
                choiceIndices.Add(Random.Range(0, decorationGroups[i].decoration.Count));
            }
            for (short j = 0; j < decorationGroups[i].decoration.Count; j++) {
                if (choiceIndices.IndexOf(j) < 0) {
                    decorationGroups[i].decoration[j].SetActive(false);
                }
                else {
                    decorationGroups[i].decoration[j].SetActive(true);
                }
            }
        }

        // One color is drawn for all lights. Each light also gets a random x within ±1.478969 and
        // keeps its y and z.
        int colorSelection = Random.Range(0, decorationLightColorOptions.Count);
        for (short i = 0; i < decorationLights.Count; i++) {
            decorationLights[i].gameObject.SetActive(true);
            decorationLights[i].transform.position = new Vector3(Random.Range(-1.478969f, 1.478969f), decorationLights[i].transform.position.y, decorationLights[i].transform.position.z);
            decorationLights[i].color = decorationLightColorOptions[colorSelection];
        }
    }

    public void DimLights(float _duration) {
        return_sequence.Kill(true);
        return_sequence = DOTween.Sequence();
        for (short i = 0; i < decorationLights.Count; i++) {
            // Inserting every tween at time 0 runs the lights in parallel rather than one after
            // another.
            return_sequence.Insert(0f, decorationLights[i].DOIntensity(0.5f, _duration).SetEase(Ease.OutQuad));

        }
    }

    public void ShowLights(bool _active, float _duration) {
        return_sequence.Kill(true);
        return_sequence = DOTween.Sequence();
        showingLights = _active;
        for (short i = 0; i < decorationLights.Count; i++) {
            return_sequence.Insert(0f, decorationLights[i].DOIntensity(_active ? 1 : 0, _duration).SetEase(Ease.OutQuad));
        }
    }
}
