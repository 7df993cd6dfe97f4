/*
 * Runs the room-start booger throws the same way as the bone throws. For each booger, a random
 * column with a living closest enemy is picked and one throw is queued in a DOTween sequence. A
 * hit sends the enemy a Booger message with 1 instead of dealing damage. End runs after the
 * sequence, or at once when there is nothing to throw, and the camera reset follows.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BoogerAtStartEvent : BumboEvent {

	public BoogerAtStartEvent () : base () {
	}
	public override void Execute () {
		int boogers = app.controller.trinketController.BoogerAtRoomStart ();
		Transform[] closest_enemies = new Transform [3];
		List<int> attack_columns = new List<int> ();
		// Targets are the living closest enemies in columns 0 to 2, each stored at its column's
		// index.
		if (boogers > 0) {
			for (int col = 0; col < 3; col++) {
				Transform closest_enemy = app.controller.ClosestEnemy (col);
				if (closest_enemy != null) {
					if (closest_enemy.GetComponent<Enemy> ().alive) {
						closest_enemies [col] = closest_enemy;
						attack_columns.Add (col);
					}
				}
			}
		}
		if (attack_columns.Count > 0) {
			Sequence seq_bumbo = DOTween.Sequence ();
			app.view.bumboThrow.transform.position = new Vector3 (-0.1f, 0.66f, -5.6f);
			app.view.bumboThrow.transform.rotation = Quaternion.Euler (new Vector3 (-0.1f, -55.88f, -5.6f));
			// Running camera tweens are killed so that the throw's camera moves take over.
			DOTween.Kill (app.view.mainCameraView.transform);
			seq_bumbo.AppendCallback (() => {
				app.view.bumboThrow.gameObject.SetActive (true);
			});			
			while (boogers > 0) {
				boogers--;
				// Random picks may repeat a column. column_move is -1.25, 0 or 1.25 for columns 0,
				// 1 and 2.
				int attack_column = attack_columns[Random.Range(0, attack_columns.Count)];
				float column_move = (attack_column - 1) * 1.25f;
				// The notify call and the projectile instance happen while the sequence is built,
				// before any throw plays.
				app.Notify ("enemy.hurt", app.controller.eventsController);
				app.view.bumboThrow.ChangeArm (Block.BlockType.Booger, app.model.characterSheet.bumboType);
				ProjectileView projectile = GameObject.Instantiate (app.view.bumboProjectileBooger);
				projectile.transform.position = new Vector3 (-0.1f + column_move + 0.35f, 0.81f, -4.4f);
				projectile.transform.rotation = Quaternion.Euler (new Vector3 (0, 110, 0));
				// Flight lasts 0.1 + row * 0.075 s, from 0.1 s at battlefield y 2 to 0.25 s at y
				// 0.
				int row = 2 - closest_enemies [attack_column].GetComponent<Enemy> ().battlefield_position.y;
				// The enemy's position is lifted 0.5, plus another 0.75 for non-grunts. Only its y
				// and z are used; x comes from column_move.
				Vector3 target_position = closest_enemies[attack_column].transform.position + new Vector3 (0f, 0.5f, 0f);
				if (closest_enemies [attack_column].GetComponent<Enemy> ().enemyType != Enemy.EnemyType.Grunt) {
					target_position += new Vector3 (0f, 0.75f, 0f);
				}
				seq_bumbo.Append (app.view.bumboThrow.transform.DOMove (new Vector3 (-0.1f + column_move, 0.66f, -5.1f), 0.5f).SetEase (Ease.InOutQuad));
				seq_bumbo.Join (app.view.mainCameraView.transform.DOMove (new Vector3 (0.5f + column_move, 0.85f, -5.6f), 0.5f).SetEase (Ease.InOutQuad));
				seq_bumbo.Join (app.view.mainCameraView.transform.DORotate (new Vector3 (0f, -12.5f, 0f), 0.5f).SetEase (Ease.InOutQuad)).AppendCallback (() => {
					app.view.soundsView.BumboThrow ();
				}).Append (app.view.bumboThrow.transform.DORotate (new Vector3 (0, -42, 0), 0.2f).SetEase (Ease.InOutQuad));
				seq_bumbo.Append (app.view.bumboThrow.transform.DORotate (new Vector3 (0, -245.88f, 0), 0.2f).SetEase (Ease.InOutQuad));
				seq_bumbo.Append (app.view.bumboThrow.transform.DOMove (new Vector3 (-0.2f + column_move, 0.66f, -5.1f), 0.2f).SetEase (Ease.InOutQuad)).AppendCallback (() => {
					projectile.SetObject ();
				}).Append (app.view.bumboThrow.transform.DORotate (new Vector3 (0f, -235.88f, 0), 0.2f).SetEase (Ease.InOutQuad)).Append (projectile.transform.DOMove (new Vector3 (column_move, target_position.y, target_position.z), 0.1f + row * 0.075f).SetEase (Ease.Linear)).Join (projectile.transform.DORotate (new Vector3 (0, 110, 0-199f), 0.1f + row * 0.075f).SetEase (Ease.Linear)).AppendCallback (() => {
					GameObject.Destroy (projectile.gameObject);
				}).AppendCallback (() => {
					// The projectile and attack_column captured here belong to this iteration, so
					// each throw keeps its own target.
					closest_enemies [attack_column].SendMessage ("Booger", 1);
				});
			}
			seq_bumbo.Append (app.view.bumboThrow.transform.DOMove (new Vector3 (-0.1f, 0.66f, -5.6f), 0.25f).SetEase (Ease.InQuad)).AppendCallback (() => {
				app.view.bumboThrow.gameObject.SetActive (false);
			}).AppendCallback (()=>{
				End ();
			});
		}
		else {
			End ();
		}
	}
	public override BumboEvent NextEvent () {
		return new ResetCameraAtStartEvent ();
	}
}
