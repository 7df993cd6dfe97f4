/*
 * Starts spell modification in the shop. Execute qualifies each spell on the character sheet and,
 * on non-iOS, shows the GUI and the offset camera. It swaps the arrows for a cancel button beside
 * the spells, prompts the player, and dims the room lights while raising the result light.
 * NextEvent moves on to SpellModifyDelayEvent.
 */
using UnityEngine;
using DG.Tweening;

public class SpellModifyEvent : BumboEvent {

	public SpellModifyEvent () : base() {
	}

	public override void Execute(){
		// The index is a short, so this loop assumes fewer than 32768 spells.
		for (short i = 0;i<app.model.characterSheet.spells.Count;i++){
			app.model.gamblingModel.prick.QualifySpell(i);
		}
		
		if (!app.model.iOS){
			app.controller.ShowGUI();
		}
		
		if (!app.model.iOS){
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Offset, 0.5f);
		}

		app.view.gamblingView.gamblingCameraView.HideArrows();
		((GUISide)app.view.GUICamera.GetComponent(typeof(GUISide))).cancelView.Show(CancelView.Where.NextToSpells);
		((GUISide)app.view.GUICamera.GetComponent(typeof(GUISide))).cancelView.SetColliderActive(true);
		app.controller.GUINotification("Pick A Spell To Modify", GUINotificationView.NotifyType.Spell, null, false);
		
		// Kill(false) stops the previous light tween where it stands, so these 0.5 s fades start
		// from the current intensities.
		app.model.gamblingModel.lightAnimation.Kill(false);
		app.model.gamblingModel.lightAnimation = DOTween.Sequence();
		app.model.gamblingModel.lightAnimation.Append(app.view.gamblingView.fillLight.DOIntensity(0.2f, .5f).SetEase(Ease.InOutQuad))
			.Join(app.view.gamblingView.keyLight.DOIntensity(0.2f, .5f).SetEase(Ease.InOutQuad))
			.Join(app.view.gamblingView.resultLight.DOIntensity(1f, .5f).SetEase(Ease.InOutQuad));
	}
	
	public override BumboEvent NextEvent(){
		return new SpellModifyDelayEvent();
	}
}
