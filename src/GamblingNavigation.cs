/*
 * Drives a clickable navigation arrow that moves the gambling-room camera rig between three fixed
 * viewpoints or leaves the room. A click adds the arrow's direction to the shared model.cameraAt
 * index. If the result stays inside the viewpoint table, the rig tweens to that viewpoint.
 * Otherwise the HUD slides away and the rig swings out toward a chapter intro. After a move, every
 * arrow found by the Navigation tag gets a ShowExits message to refresh its exit marker.
 */
using DG.Tweening;
using UnityEngine;

public class GamblingNavigation : GamblingElement
{
    /// <summary>
    /// This value is added to model.cameraAt on each click; its sign decides which end of the room
    /// this arrow exits from.
    /// </summary>
    public short direction;

    public GameObject exit;
    bool clickable = true;

    Vector3 exitPos;

    /// <summary>
    /// Indexed by model.cameraAt: 0 is left, 1 is centre and 2 is right. The centre pose matches
    /// the one WheelSpin returns the camera to.
    /// </summary>
    CameraTransform[] cameraPositions = new CameraTransform[] {
        new CameraTransform(new Vector3(-0.8f, 1, -5.9f), new Vector3(0, -42.39f, 0.00f)),
        new CameraTransform(new Vector3(0, 1, -5.68f), new Vector3(0, 0, 0.00f)),
        new CameraTransform(new Vector3(1.117f, 1, -5.966f), new Vector3(0, 40, 0.00f))
    };

    void Start()
    {
        exitPos = exit.transform.position;

        GameObject[] nav_arrows = GameObject.FindGameObjectsWithTag("Navigation");

        for (short i = 0; i < nav_arrows.Length; i++)
        {
            nav_arrows[i].SendMessage("ChangeCameraPosition", direction);
            // Each arrow decides for itself whether its exit marker should show at the starting
            // viewpoint.
            nav_arrows[i].SendMessage("ShowExits");
        }
    }

    void OnMouseDown()
    {
        if(clickable){
            view.gamblingCameraView.ArrowsActive(false);
            // For example, cameraAt 1 with direction -1 gives 0, a valid index, so the camera
            // moves. cameraAt 0 with direction -1 gives -1, which falls through to leaving the
            // room.
            if(direction+model.cameraAt<cameraPositions.Length && direction + model.cameraAt >= 0)
            {
                model.cameraAt += direction;

                // The cup game sign only appears at the left viewpoint.
                if (model.cameraAt == 0)
                {
                    view.cupGameSignView.Show();
                }else
                {
                    view.cupGameSignView.Hide();
                }

                GameObject[] nav_arrows = GameObject.FindGameObjectsWithTag("Navigation");
                for (short i = 0; i < nav_arrows.Length; i++)
                {
                    nav_arrows[i].SendMessage("ShowExits");
                }

                transform.parent.DOMove(cameraPositions[model.cameraAt].position, 1.0f);
                // The arrows are switched back on only after the one-second rotation finishes.
                transform.parent.DORotate(cameraPositions[model.cameraAt].rotation, 1.0f)
                    .OnComplete(() => { view.gamblingCameraView.ArrowsActive(true); });
            }else{
                view.gamblingCameraView.HideArrows();

                app.controller.eventsController.SetEvent(new BumboEvent());
                // Picks the character model by the sheet's bumbo type and reparents it under the
                // intros view, keeping its world position.
                view.introsView.bumbo = view.bumbos[(int)model.characterSheet.bumboType];
                view.introsView.bumbo.gameObject.SetActive(true);
                view.introsView.bumbo.transform.SetParent(view.introsView.gameObject.transform, true);
            
                var animateBumboOut = DOTween.Sequence();
            
                animateBumboOut.Append(view.heartsView.transform.DOLocalMoveY(1.5f, 0.2f).SetEase(Ease.InQuad))
                    .Join(view.statsView.transform.DOLocalMoveX(-1f, 0.2f).SetEase(Ease.InQuad))
                    .Join(view.moneyCountView.transform.DOLocalMoveX(-1.6f, 0.2f).SetEase(Ease.InQuad));
            
                // Leaving past index 0 swings the rig left and starts the intro with false;
                // leaving past index 2 swings it right and starts the intro with true.
                if (direction + model.cameraAt < 0)
                {
                    animateBumboOut.Append(transform.parent.DOMove( 
                            new Vector3(-3.25f, 1, -6f), 0.2f)
                        .SetEase(Ease.InOutQuad))
                        .Join(transform.parent.DORotate(new Vector3(0, -90, 0.00f), 0.2f)
                            .SetEase(Ease.InOutQuad))
                        .AppendCallback(() => { controller.StartChapterIntro(false); });
                }else
                {
                    animateBumboOut.Append(transform.parent.DOMove( 
                        new Vector3(3.25f, 1, -6f), 0.2f)
                        .SetEase(Ease.InOutQuad))
                            .Join(transform.parent.DORotate(new Vector3(0, 90, 0.00f), 0.2f)
                                .SetEase(Ease.InOutQuad))
                            .AppendCallback(() => { controller.StartChapterIntro(true); });
                }
            }
        }
    }

    public void MakeClickable(bool _clickable)
    {
        clickable = _clickable;
    }

    void ShowExits()
    {
        // && binds tighter than ||, so the exit shows only for a leftward arrow at viewpoint 0 or
        // a rightward arrow at viewpoint 2.
        if (model.cameraAt == 0 && direction < 0 || model.cameraAt == 2 && direction > 0)
        {
            exitOn();
        }
        else
        {
            exitOff();
        }
    }
    void exitOn()
    {
        exit.SetActive(true);

        exit.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        exit.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.InExpo);
    }

    void exitOff()
    {
        // Skips the shrink when the exit is already hidden, so repeated calls don't tween an
        // inactive object.
        if (exit.activeSelf)
        {
            exit.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.2f).SetEase(Ease.InExpo).OnComplete(()=>{exit.SetActive(false);});
        }
    }

    void ChangeCameraPosition(int _direction)
    {

    }

    public void Hide()
    {
        // A squash-and-stretch: the arrow widens upward, then collapses to zero height before
        // deactivating. Show plays the reverse, starting from that collapsed scale.
        var tween = DOTween.Sequence()
            .Append(transform.DOScale(new Vector3(0.8f, 1.25f, 1.25f), 0.2f)
                .SetEase(Ease.InOutQuad))
            .Append(transform.DOScale(new Vector3(1.25f, 0, 1f), 0.1f)
                .SetEase(Ease.InOutQuad))
            .AppendCallback(()=> {gameObject.SetActive(false);});
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.localScale = new Vector3(1.25f, 0f, 1f);
        var tween = DOTween.Sequence()
                .Append(transform.DOScale(new Vector3(0.8f, 1.25f, 1.25f), 0.2f)
                    .SetEase(Ease.InOutQuad))
                .Append(transform.DOScale(Vector3.one, 0.1f)
                    .SetEase(Ease.InOutQuad));

    }
}
