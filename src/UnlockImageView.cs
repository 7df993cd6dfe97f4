/*
 * Animates the paper that reveals an unlock and sets which image it shows. ShowUnlock and
 * RemoveUnlock each kill app.view.cameraSequence and store a new sequence there, so only one of
 * them drives the camera and paper at a time. ShowUnlock ends by calling CompleteAnimation, and
 * RemoveUnlock ends by asking the controller for the next unlock.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;

public class UnlockImageView : BumboUnlockElement
{
    public Material[] unlockMaterials;
    public Light unlockLight;
    public Light[] cutsceneLights;
    public GameObject arrowObject;
    public MeshRenderer paperRenderer;

    public void ShowUnlock()
    {
        app.view.cameraSequence.Kill();
        arrowObject.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
        arrowObject.SetActive(false);

        app.view.cameraSequence = DOTween.Sequence();
        // The camera moves in from 0 to 0.25 s while the two cutscene lights cross-fade from 0 to
        // 0.75 s. The paper starts rising at 0.5 s and reaches 2.692 between 0.75 and 0.965 s,
        // then the unlock light brightens until about 1.215 s.
        app.view.cameraSequence
            .Append(app.view.unlockCameraView.transform.DOLocalMoveZ(-0.12f, 0.25f).SetEase(Ease.InOutQuad))
            .Join(cutsceneLights[1].DOIntensity(0.75f, 0.75f))
            .Join(cutsceneLights[0].DOIntensity(0f, 0.75f))
            .Insert(0.5f, base.transform.DOLocalMoveY(2.5f, 0.25f).SetEase(Ease.OutQuad))
            .Append(base.transform.DOLocalMoveY(2.692f, 0.215f).SetEase(Ease.InOutQuad))
            .Append(unlockLight.DOIntensity(1.25f, 0.25f).SetEase(Ease.InOutQuad))
            .OnComplete(() =>{ this.CompleteAnimation(); });
    }

    public void CompleteAnimation()
    {
        // Pauses the intro video while the arrow pulses, and the cursor view is enabled when that
        // pulse finishes.
        app.view.introPaperView.GetComponent<VideoPlayer>().Pause();
        arrowObject.SetActive(true);

        Sequence seq = DOTween.Sequence();
        seq
            .Append(arrowObject.transform.DOScale(new Vector3(0.9f, 0.9f, 1.1111112f), 0.25f).SetEase(Ease.InOutQuad))
            .Append(arrowObject.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InOutQuad))
            .OnComplete(()=> { app.view.cursorView.SetActive(true); });

    }

    public void RemoveUnlock()
    {
        app.view.cameraSequence.Kill();

        app.view.cameraSequence = DOTween.Sequence();
        app.view.cameraSequence
            .Append(base.transform.DOLocalMoveY(2.5f, 0.25f).SetEase(Ease.OutQuad))
            .Append(base.transform.DOLocalMoveY(5f, 0.25f).SetEase(Ease.InOutQuad))
            .AppendCallback(()=> { app.controller.NextUnlock(); });
    }

    public void UnlockImage(float _unlock_index)
    {
        // Each material holds nine images. For example, index 13 picks material 1, leaves a
        // remainder of 4 and gives an offset of x 1.3332 and y 0.3333, so the floor of the
        // remainder divided by 3 picks the row from the top. The offset is written onto the
        // material in the array itself, so every renderer using that material sees the change.
        Material material = unlockMaterials[Mathf.FloorToInt(_unlock_index / 9f)];
        _unlock_index %= 9f;
        material.SetTextureOffset("_MainTex", new Vector2(_unlock_index * 0.3333f, 0.6666f - 0.3333f * Mathf.Floor(_unlock_index / 3f)));
        paperRenderer.material = material;
    }
}
