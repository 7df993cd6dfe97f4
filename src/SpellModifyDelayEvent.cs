/*
 * Closes spell modification in the shop. Execute waits 1.25 s with the cancel button hidden, or
 * ends at once when constructed with false. NextEvent saves the shop state, restores the camera,
 * GUI and lights, and tips the clerk's hat.
 */
using UnityEngine;
using DG.Tweening;

public class SpellModifyDelayEvent : BumboEvent {

	private bool delay = true;

	public SpellModifyDelayEvent(bool _delay = true) : base() {
		delay = _delay;
	}

	public override void Execute(){		
		if (delay){
			((GUISide)app.view.GUICamera.GetComponent(typeof(GUISide))).cancelView.Hide();
			Sequence sequence = DOTween.Sequence();
			sequence.AppendInterval(1.25f).AppendCallback(delegate() {
				End();
			});
		} else {
			End();
		}
	}
	
	public override BumboEvent NextEvent(){
		app.controller.gamblingController.SaveShopState();
	
		if (!app.model.iOS){
			app.controller.HideGUI();
		}
		
		if (!app.model.iOS){
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, 0.5f);
		}

		app.controller.HideNotifications(false);			

		// This light sequence installs the GamblingEvent at 1.5 s; NextEvent returns only a plain
		// BumboEvent. Killing lightAnimation before 1.5 s also drops that switch.
		app.model.gamblingModel.lightAnimation.Kill(false);
		app.model.gamblingModel.lightAnimation = DOTween.Sequence();
		app.model.gamblingModel.lightAnimation.Append(app.view.gamblingView.fillLight.DOIntensity(1f, .25f).SetEase(Ease.InOutQuad))
			.Join(app.view.gamblingView.keyLight.DOIntensity(1f, .25f).SetEase(Ease.InOutQuad))
			.Join(app.view.gamblingView.resultLight.DOIntensity(0.0f, .25f).SetEase(Ease.InOutQuad))
		.InsertCallback(1.5f, delegate() {
			app.controller.eventsController.SetEvent(new GamblingEvent());
		}).InsertCallback(1.5f, delegate() {
			app.view.gamblingView.gamblingCameraView.ShowArrows();
		});

		app.view.gamblingView.shopClerkView.TipHat();
		
		return new BumboEvent();
	}
}
