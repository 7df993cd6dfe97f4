/*
 * Forwards show, hide and clickability calls to the left and right gambling arrows together, so
 * both arrows change state in step.
 */
using UnityEngine;
using DG.Tweening;

public class GamblingCameraView : MonoBehaviour {
    public GamblingNavigation leftArrow;
    public GamblingNavigation rightArrow;

    public void HideArrows(){
        leftArrow.Hide();
        rightArrow.Hide();
    }

    public void ShowArrows(){
        leftArrow.Show();
        rightArrow.Show();
    }

    public void ArrowsActive(bool _active){
        leftArrow.MakeClickable(_active);
        rightArrow.MakeClickable(_active);
    }
}
