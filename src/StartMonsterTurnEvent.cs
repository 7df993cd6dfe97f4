/*
 * Hands the turn to the enemies. It clears the primed count and unused turns, closes trinket round
 * effects, hides the puzzle and GUI, re-enables spells and resets each enemy's turn. The camera
 * swings to a fixed overhead pose while a separate timer decides when End runs, and enemy movement
 * follows.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class StartMonsterTurnEvent : BumboEvent {
	
	public StartMonsterTurnEvent () : base () {
	}
	public override void Execute () {
		app.model.aiModel.enemiesPrimed = 0;
		app.controller.EndRoundWithTrinkets ();
		app.Notify ("enemy.turn", app.controller.eventsController);

		app.view.puzzle.Hide ();
		app.controller.HideGUI ();
		app.model.enemyTurnsGoneUnused = 0;
		for (short i = 0; i < app.model.characterSheet.spells.Count; i++) {
			app.view.spells [i].EnableSpell ();
		}
		List<Enemy> abilitiesToCast = new List<Enemy> ();
		for (short i = 0; i < app.model.enemies.Count; i++) {
			if (app.model.enemies [i].alive) {
				abilitiesToCast.Add (app.model.enemies [i]);
			}
		}

		float transition_time = 0.5f * app.model.enemyAnimationSpeed;
		for (short i = 0; i < app.model.enemies.Count; i++) {
			app.model.enemies [i].ResetTurn ();
		}
		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective (CameraView.PerspectiveType.Full, transition_time);
		}
		Sequence new_seq = DOTween.Sequence ();
		// A warning that is still visible stretches the wait to 2 × speed. Otherwise the wait is
		// transition_time × speed, which is 0.5 × speed²: 0.5 s at speed 1 and 2 s at speed 2.
		if (app.view.ambushWarning.activeSelf) {
			new_seq.AppendInterval (2 * app.model.enemyAnimationSpeed);
		} else {
			new_seq.AppendInterval (transition_time * app.model.enemyAnimationSpeed);
		}
		new_seq.AppendCallback (() => {
			End ();
		});

		app.model.aiModel.returnBumboHurt = false;
		Sequence seq_camera_move_forward = DOTween.Sequence ();
		seq_camera_move_forward.Append (app.view.mainCameraView.transform.DOMove (new Vector3 (0, 2.3f, -4.30f), transition_time));
		app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView> ().EnemyLight (transition_time);
		seq_camera_move_forward.Join (app.view.mainCameraView.transform.DORotate (new Vector3 (46, 0f, 0), transition_time));
	}
	public override BumboEvent NextEvent () {
		return new EnemiesMoveEvent ();
	}
}
