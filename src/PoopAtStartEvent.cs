/*
 * At room start, plays one toot per trinket count, each knocking back exposed enemies, then drops
 * poop into the three columns. All of this is queued in one DOTween sequence whose last step calls
 * End. The poop sound plays once while the sequence is built, not when the drops happen. The idle
 * event follows, with a perspective change when not on iOS.
 */
using UnityEngine;
using DG.Tweening;

public class PoopAtStartEvent : BumboEvent {
	
	public PoopAtStartEvent () : base () {
	}
	public override void Execute () {
		Sequence seq = DOTween.Sequence ();
		int toot = app.controller.trinketController.TootAtRoomStart ();
		if (toot > 0) {
			for (int i = 0; i < toot; i++) {
				seq.AppendCallback (() => {
					Toot ();
				}).AppendInterval (0.75f);
			}
		}
		int poop = app.controller.trinketController.PoopAtRoomStart ();
		if (poop > 0) {
			seq.AppendInterval (0.25f);
			// Poops are spread at random over three columns, with at most 3 per column; for
			// example, 4 poops might give counts of 2, 0 and 2. A full column is rerolled until an
			// open one comes up.
			int[,] poop_per_column = new int[3, 1];
			for (int i = 0; i < poop; i++) {
				int target_column = Random.Range (0, 3);
				while (poop_per_column[target_column, 0] >= 3) {
					target_column = Random.Range (0, 3);
				}
				poop_per_column [target_column, 0]++;
			}
			for (int col = 0; col < 3; col++) {
				if (poop_per_column [col, 0] > 0) {
					// The count and the controller are copied to locals so that each callback
					// drops its own column's amount.
					int poop_quantity = poop_per_column [col, 0];
					ShitController shit = app.view.shitView.availableShit [col];
					seq.AppendCallback (() => {
						shit.dropDown (poop_quantity);
					});
				}
			}
			app.view.soundsView.PlaySound (SoundsView.SoundName.Poop);
		}
		seq.AppendCallback (() => {
			End ();
		});
	}
	public void Toot () {
		app.view.soundsView.PlaySound (SoundsView.SoundName.Poop);
		app.view.fartParticles.Play ();
		// For each column x, ground and air occupants are checked separately. An occupant at z > 0
		// is knocked back only when the cell at z - 1 in the same layer is empty. For example,
		// with ground enemies at z 1 and 2 only, the one at z 1 is knocked back and the one at z 2
		// is not.
		for (int x = 0; x < 3; x++) {
			
			bool being_covered_front = false;
			for (int z = 0; z < 3; z++) {
				GameObject step_on = app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [x, z]].owner_ground;
				GameObject cover_step_on = null;
				if (z > 0) {
					cover_step_on = app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [x, z - 1]].owner_ground;
				}
				GameObject behind_cover_step_on = null;
				if (z < 2) {
					behind_cover_step_on = app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [x, z + 1]].owner_ground;
				}
				if (z == 0 && step_on != null) {
					being_covered_front = true;	
					continue;
				}
				if (being_covered_front && step_on != null && behind_cover_step_on != null) {
					continue;
				}
				if (z > 0 && step_on != null && cover_step_on == null) {
					step_on.GetComponent<Enemy> ().Knockback ();
					continue;
				}
			}
			// AIR POSITION
			being_covered_front = false;
			for (int z = 0; z < 3; z++) {
				GameObject step_on = app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [x, z]].owner_air;
				GameObject cover_step_on = null;
				if (z > 0) {
					cover_step_on = app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [x, z - 1]].owner_air;
				}
				GameObject behind_cover_step_on = null;
				if (z < 2) {
					behind_cover_step_on = app.model.aiModel.battlefieldPositions [app.model.aiModel.battlefieldPositionIndex [x, z + 1]].owner_air;
				}
				if (z == 0 && step_on != null) {
					being_covered_front = true;	
					continue;
				}
				if (being_covered_front && step_on != null && behind_cover_step_on != null) {
					continue;
				}
				if (z > 0 && step_on != null && cover_step_on == null) {
					step_on.GetComponent<Enemy> ().Knockback ();
					continue;
				}
			}

		}
	}
	public override BumboEvent NextEvent () {
		if (!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective (CameraView.PerspectiveType.Offset, 1);
		}
		return new IdleEvent ();
	}
}
