/*
 * Groups a mixer snapshot, its transition time, and audio sources to play and stop, in a form
 * Unity can serialize.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

[System.Serializable]
public class Transition {
    public string name;
    public AudioMixerSnapshot snapshot;
    public float transitionTime;
    public AudioSource playAudio;
    public AudioSource stopAudio;
}
