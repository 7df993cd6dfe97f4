/*
 * Replaces the base unlock camera timeline with one eased push of the camera view to local Z 1.1,
 * plus the same two-second light fade-in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#pragma warning disable 0219  // variable assigned but not used.
#pragma warning disable 0414  // private field assigned but not used.
#pragma warning disable 0618

public class BumboCutsceneView : BumboUnlockView {
    public override void StartAnimation(float _video_duration) {
        cameraSequence = DOTween.Sequence();
        // The push lasts the video length minus 1.6 s, so a 10 s video gives 8.4 s of motion and
        // then a one-second hold.
        cameraSequence.Append(unlockCameraView.transform.DOLocalMoveZ(1.1f, _video_duration - 1.6f).SetEase(Ease.InOutQuad))
        .AppendInterval(1f);
        cameraSequence.Insert(0f, keyLight.DOIntensity(1.75f, 2f));
        cameraSequence.Insert(0f, fillLight.DOIntensity(1f, 2f));
    }
}
