/*
 * One cup in the cup game. Clicking a clickable cup makes every skull unclickable, records this
 * cup as selected, and lifts it along a short path. LiftCup stores the reverse path and the
 * starting rotation so that PutDownCup can retrace them. The up flag makes PutDownCup do nothing
 * for a cup that was never lifted.
 */
using UnityEngine;
using DG.Tweening;

public class SkullCup : GamblingElement {
    public int cupIndex;
    bool clickable;

    Vector3[] returnPath;
    Vector3 returnRotation;

    bool up;
    bool ready = true;

    void Start(){
        up = false;
    }

    void Update () {

    }

    void OnMouseDown(){
        if ( clickable ) {
            GameObject[] caps = GameObject.FindGameObjectsWithTag("Skull Cap");
            controller.cupGamble.MakeSkullsUnclickable();
            model.selectedCup = cupIndex;
            // A callback inserted at time 0 fires as the sequence starts, during the 0.2 s pause,
            // not after the cup has risen.
            LiftCup().InsertCallback(0, delegate{
                app.controller.eventsController.SetEvent(new CupGameResultEvent());
            });
        }
    }

    public Sequence LiftCup(){
        up = true;
        Vector3[] up_path = new Vector3[]{};
        Vector3 up_rotation = Vector3.zero;

        // Cups 1 and 2 have their own raised poses, and every other index shares the default pose.
        switch (cupIndex){
        case 2:
            up_path = new Vector3[]{ transform.localPosition, transform.localPosition + new Vector3(0, 0.2f, 0), new Vector3(0.155f, 0.424f, -0.259f)};
            up_rotation = new Vector3(-46.406f, 176.477f, 23.206f);
            break;
        case 1:
            up_path = new Vector3[]{ transform.localPosition, transform.localPosition + new Vector3(0, 0.2f, 0), new Vector3(0.626f, 0.390f, -0.195f)};
            up_rotation = new Vector3(-31.748f, 190.899f, 12.261f);
            break;
        default:
            up_path = new Vector3[]{ transform.localPosition, transform.localPosition + new Vector3(0, 0.2f, 0), new Vector3(0.672f, 0.334f, -0.185f)};
            up_rotation = new Vector3(-29.211f, 167.647f, -17.79f);
            break;
        }

        // The reversed path makes the cup lower back through the same lift point. The rotation is
        // read before the tween starts, so it captures the resting pose.
        returnPath = new Vector3[]{ up_path[2], up_path[1], up_path[0] };
        returnRotation = transform.localRotation.eulerAngles;

        Sequence cupSequence = DOTween.Sequence();
        cupSequence.AppendInterval(0.2f).Append(transform.DOLocalPath(up_path, 0.25f, PathType.Linear).SetEase(Ease.InOutQuad)).Join(transform.DOLocalRotate(up_rotation, 0.25f).SetEase(Ease.InOutQuad));

        return cupSequence;
    }

    void CupResult(){
        // Random.value below 0.333 gives about a one-in-three chance of a penny burst at this
        // cup's position.
        if (Random.value < 0.333f){
            FindObjectOfType<CupGamePenniesView>().PennyBurst(cupIndex);
        }
    }

    public Sequence PutDownCup(){
        Sequence cupSequence = DOTween.Sequence();

        // Clearing up here means a second call returns an empty sequence.
        if (up){
            up = false;
            cupSequence.Append(transform.DOLocalPath(returnPath, 0.25f, PathType.Linear).SetEase(Ease.InOutQuad)).Join(transform.DOLocalRotate(returnRotation, 0.25f).SetEase(Ease.InOutQuad));
        }

        return cupSequence;
    }

    public void MakeClickable(){
        clickable = true;
        // Disabling the collider also stops OnMouseDown from firing, on top of the clickable flag
        // check.
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void MakeUnclickable() {
        clickable = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
