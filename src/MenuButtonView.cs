/*
 * Slides a menu button on screen during idle, chance-to-cast-spell or gambling events and off
 * again otherwise; a click opens the menu view. Update polls the current event each frame. Show
 * and Hide replace one shared DOTween sequence, and clicks count only once a slide-in has
 * finished.
 */
using DG.Tweening;
using UnityEngine;

public class MenuButtonView : BumboElement {
    Vector3 startPosition;

    bool clickable;
    bool showing;

    Sequence animationTween;

    void Start() {
        startPosition = transform.position;

        //Initialize to off-screen
        transform.position = startPosition + new Vector3(.5f, 0, 0);

        //Flag for knowing if this is currently onscreen
        showing = false;

        //Flag for knowing if this element should be clickable
        clickable = false;
    }

    void Update() {
        // Compares the runtime type name as a string, so renaming any of these event classes
        // breaks this check without a compile error.
        if (app.model.bumboEvent.GetType().ToString() == "IdleEvent" || app.model.bumboEvent.GetType().ToString() == "ChanceToCastSpellEvent" || app.model.bumboEvent.GetType().ToString() == "GamblingEvent") {
            if (!showing) {
                Show();
            }
        } else {
            if (showing) {
                Hide();
            }
        }
    }

    void OnMouseDown() {
        if (clickable) {
            app.view.menuView.SetActive(true);
        }
    }

    public void Hide() {
        showing = false;
        clickable = false;

        // Kill(true) jumps any running slide to its end before it is replaced, so two tweens never
        // move the button at once.
        animationTween.Kill(true);

        //Build the animation sequence
        animationTween = DOTween.Sequence();
        animationTween.Append(transform.DOMove(startPosition + new Vector3(.5f, 0, 0), .125f).SetEase(Ease.InOutQuad));
    }

    public void Show() {
        showing = true;

        animationTween.Kill(true);

        //Build the animation sequence
        animationTween = DOTween.Sequence();
        animationTween.Append(transform.DOMove(startPosition, .25f).SetEase(Ease.InOutQuad)).OnComplete(() => MakeClickable());
    }

    public void MakeClickable() {
        clickable = true;
    }
}
