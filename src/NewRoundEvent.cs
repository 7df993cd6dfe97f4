/*
 * Starts a new round. It refreshes stats, action points, round modifiers, spells and trinkets, and
 * ages the battlefield effects. It then runs the inherited camera reset with a transition time
 * scaled by enemy animation speed, and the idle event follows.
 */
using UnityEngine;
using DG.Tweening;

public class NewRoundEvent : ResetCameraEvent {
	
	public NewRoundEvent () : base () {
	}
	public override void Execute () {
		app.controller.UpdateStats ();

		if (app.model.firstTurn) {
			app.model.firstTurn = false;
		}
		app.controller.ResetActionPoints ();
		app.model.characterSheet.bumboRoundModifiers.NewRound ();
		app.controller.ResetRoundModifierObjects ();
		for (int i = 0; i < app.model.characterSheet.spells.Count; i++) {
			app.model.characterSheet.spells [i].NewRound ();
		}
		app.controller.trinketController.NewRound ();
		transition_time = 1.0f * app.model.enemyAnimationSpeed;
		Sequence seq = DOTween.Sequence ();
		app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView> ().ChangeLight (EnemyRoomView.RoomLightScheme.Default, transition_time, true);
		for (short i = 0; i < app.model.aiModel.battlefieldEffects.Count; i++) {
			app.model.aiModel.battlefieldEffects [i].Entropy ();
			// An expired effect is replaced with an EmptyBFEffect instead of being removed, so the
			// list keeps its size and index i stays valid.
			if (app.model.aiModel.battlefieldEffects [i].turnsLeft == 0) {
				app.model.aiModel.battlefieldEffects [i].TimeToDie ();
				app.model.aiModel.battlefieldEffects [i] = new EmptyBFEffect ();
			}
		}
		app.controller.StartRoundWithTrinkets ();
		base.Execute ();
	}
	public override BumboEvent NextEvent () {
		return new IdleEvent ();
	}
}
