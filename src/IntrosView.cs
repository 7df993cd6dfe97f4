/*
 * Plays a chapter intro cutscene with DOTween. TurnOnFloor must run first, because Animate reads
 * the chosen intro view. Animate reparents the camera and the character under this object and
 * plays a half-second turn. It then sends the eyes away, moves the character back with a looping
 * bob and fades both lights. At 4.5 seconds EndAnimation replaces the sequence with a short drop
 * and asks the controller object to run LoadScene.
 */
using DG.Tweening;
using UnityEngine;


public class IntrosView : BumboElement
{
    
    public ChapterIntroView[] chapterIntroViews;
    public SelectBumboAnimation bumbo;
    public Camera introCamera;
    public Light keyLight, fillLight;
    public BumboElement controller;
    ChapterIntroView introView;
    Sequence animation;
    public void TurnOnFloor(int _floor)
    {
        // Floors are 1-based: floor 1 shows chapterIntroViews[0].
        introView = chapterIntroViews[_floor - 1];
        introView.gameObject.SetActive(true);
    }

    public void Animate(int _floor)
    {
        // Reparenting first makes the local move and rotate targets below relative to this object.
        introCamera.transform.parent = gameObject.transform; 
        bumbo.transform.parent = gameObject.transform;
        bumbo.Backside();

        //disable the animator
        if (bumbo.GetComponent<Animator>() != null)
        {
            bumbo.GetComponent<Animator>().enabled = false;
        }
        animation = DOTween.Sequence();

        animation.Append(
            bumbo.transform.DOLocalRotate(new Vector3(271.7398f, 604.7876f, 116.1249f), .25f)
            .SetEase(Ease.InOutQuad))
            .Join(
                bumbo.transform.DOLocalMove(new Vector3(0f, -0.813f, 3.67f), .25f)
            .SetEase(Ease.InOutQuad))
            .Join(
                introCamera.transform.DOLocalMove(new Vector3(0.55f, -0.39f, 4.24f),.5f)
            .SetEase(Ease.InOutQuad))
            .Join(
                introCamera.transform.DOLocalRotate(new Vector3(-7.25f, -158.47f, 0),0.5f)
            .SetEase(Ease.InOutQuad))
            .InsertCallback(.125f, () => bumbo.JustTheBack());
            
        // The bob repeats until the outer sequence is killed in EndAnimation.
        Sequence wait = DOTween.Sequence()
            .Append(bumbo.transform.DOLocalMoveY(-.713f, 0.233f).SetEase(Ease.InOutQuad))
            .Append(bumbo.transform.DOLocalMoveY(-.813f, 0.175f).SetEase(Ease.InOutQuad))
            .SetLoops(int.MaxValue);//loop forever

        // The first phase's longest tweens are the 0.5 s camera moves, so animationEnd is 0.5. The
        // later steps start at 0.5, 1.0, 1.25, 3.5 and 4.5 s.
        float animationEnd = animation.Duration();

        animation
            .Insert(
                animationEnd,
                introView.eyes.transform.DOLocalMoveZ(-8f, 1.5f)
                .SetEase(Ease.InQuad))
            .Insert(
                animationEnd + 0.75f,
                introView.eyes.transform.DOLocalMoveX(4f, 0.75f)
                .SetEase(Ease.InQuad).OnComplete(()=>introView.eyes.SetActive(false)))
            .Insert(
                animationEnd + .5f,
                wait)
            .Insert(
                animationEnd + .5f,
                bumbo.transform.DOLocalMoveZ(-2f, 3.5f)
                .SetEase(Ease.InOutQuad))
            .Insert(
                animationEnd + .5f,
                introCamera.transform.DOLocalMove(new Vector3(0f, -0.39f, -1f), 3.5f)
                .SetEase(Ease.InOutQuad))
            .Insert(
                animationEnd + .5f,
                introCamera.transform.DOLocalRotate(new Vector3(-7.25f, -180f, 0f),3.5f)
                .SetEase(Ease.InOutQuad))
            .Insert(
                animationEnd + 3f,
                keyLight.DOIntensity(0, 1).SetEase(Ease.InQuad))
             .Insert(
                animationEnd + 3f,
                fillLight.DOIntensity(0f, 1).SetEase(Ease.InQuad))
            .InsertCallback(animationEnd + 4f, ()=>
                EndAnimation()
                );
    }

    public void EndAnimation()
    {
        // Kill(true) completes the running sequence before it is replaced.
        animation.Kill(true);
        animation = DOTween.Sequence();
        // The drop lasts 0.175 s. Then SendMessage reaches LoadScene on the controller's
        // GameObject, which ChooseYourBumbo provides.
        animation.Append(
            bumbo.transform.DOLocalMoveY(-2f, 0.175f)
            .SetEase(Ease.InQuad))
            .AppendCallback(()=>controller.SendMessage("LoadScene"));
    }
}
