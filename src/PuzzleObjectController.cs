/*
 * Moves this object between its scene position and a point 2 units further along -z, using DOTween
 * paths. Start records both positions, so Show, Hide and unHide depend on Start having run first.
 * Show and unHide both take 1 s and arc through a raised midpoint. Hide moves straight back over
 * 0.75 s.
 */
using UnityEngine;
using DG.Tweening;

public class PuzzleObjectController : MonoBehaviour
{
    private Vector3 finalPosition;
    private Vector3 offscreenPosition;

    private GodController g;


    // Start is called before the first frame update
    void Start()
    {
        g = GameObject.Find("Global").GetComponent<GodController>();
        finalPosition = transform.position;
        offscreenPosition = transform.position - new Vector3(0, 0, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Show() {
        // The arc midpoint is raised by 1; e.g. final (0,0,0) and offscreen (0,0,-2) give a peak
        // at (0,1,-1).
        Vector3 upPosition = (finalPosition + offscreenPosition) / 2f;
        upPosition += new Vector3(0, 1, 0); //adjust the height
        Vector3[] path = { offscreenPosition, upPosition , finalPosition};
        // Differs from unHide only in calling atFinalPosition when the path completes.
        transform.DOPath(path, 1.00f, PathType.Linear, PathMode.Full3D).SetEase(Ease.InQuad).OnComplete(atFinalPosition);
    }

    public void atFinalPosition() {
    }

    public void Hide() {
        Vector3[] path = { finalPosition, offscreenPosition };
        transform.DOPath(path, 0.75f, PathType.Linear, PathMode.Full3D).SetEase(Ease.InQuad);
    }

    public void unHide() {
        Vector3 upPosition = (finalPosition + offscreenPosition) / 2f;
        upPosition += new Vector3(0, 1, 0); //adjust the height
        Vector3[] path = { offscreenPosition, upPosition , finalPosition};
        transform.DOPath(path, 1.00f, PathType.Linear, PathMode.Full3D).SetEase(Ease.InQuad);
    }

}
