/*
 * Holds the intro scene's voice, effects and music audio sources and its video player.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class IntroPaperView : BumboIntroElement
{
    public AudioSource voAudio;
    public AudioSource fxAudio;
    public AudioSource musicAudio;
    public VideoPlayer video;
}
