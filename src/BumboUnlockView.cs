/*
 * Builds the unlock camera timeline as a DOTween sequence kept in cameraSequence. It waits two
 * seconds, pushes the camera view to local Z 1.9 with a duration taken from the video length, and
 * ends according to goodEnding. Both lights fade up during the opening wait.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Video;

#pragma warning disable 0219  // variable assigned but not used.
#pragma warning disable 0414  // private field assigned but not used.
#pragma warning disable 0618

public class BumboUnlockView : BumboUnlockElement {
    public GameObject unlockCameraView;
    public IntroPaperView introPaperView;
    public Light keyLight;
    public Light fillLight;
    public VideoClip badUnlock;
    public UnlockImageView unlockImageView;
    public GameObject cursorView;
    public bool goodEnding = true;

    public Sequence cameraSequence;

    public virtual void StartAnimation(float _video_duration) {
        cameraSequence = DOTween.Sequence();

        if (goodEnding) {
            cameraSequence.AppendInterval(2).Append(unlockCameraView.transform.DOLocalMoveZ(1.9f, _video_duration - 3.6f).SetEase(Ease.InOutQuad))
            .AppendInterval(1f);
        }
        else {
            // The bad ending pushes 0.65 s shorter than the good one and then snaps back to Z -0.5
            // in 0.35 s. With a 10 s video the push runs 5.75 s.
            cameraSequence.AppendInterval(2).Append(unlockCameraView.transform.DOLocalMoveZ(1.9f, _video_duration - 4.25f).SetEase(Ease.InOutQuad))
            .Append(unlockCameraView.transform.DOLocalMoveZ(-0.5f, 0.35f).SetEase(Ease.InOutSine));
        }
        // Inserting at time 0 runs the light fades alongside the opening interval instead of after
        // the camera move.
        cameraSequence.Insert(0f, keyLight.DOIntensity(1.75f, 2f));
        cameraSequence.Insert(0f, fillLight.DOIntensity(1f, 2f));
        
    }
}
