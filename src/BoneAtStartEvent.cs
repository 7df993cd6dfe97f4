/*
 * At room start, throws one bone per count from the trinket controller at the nearest living enemy
 * of a randomly chosen column. Execute finds the targets, queues every throw into one DOTween
 * sequence, and calls End when that sequence finishes. Each hit runs ThrowAtEnemy. With no bones
 * or no living target, End runs at once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BoneAtStartEvent : BumboEvent {
	int attackColumn;
	public BoneAtStartEvent () : base () {
	}
	public override void Execute () {
		int bones = app.controller.trinketController.BoneAtRoomStart ();
		Transform[] closest_enemies = new Transform [3];
		List<int> attack_columns = new List<int> ();
		// Columns are 0 to 2. A column becomes a target only if its closest enemy is alive, and
		// that enemy's Transform is stored at the column's index.
		if (bones > 0) {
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
			DOTween.Kill (app.view.mainCameraView.transform);
			seq_bumbo.AppendCallback (() => {
				app.view.bumboThrow.gameObject.SetActive (true);
			});			
			while (bones > 0) {
				bones--;
				// Columns can repeat, so several bones may hit the same enemy. column_move maps
				// columns 0, 1 and 2 to x offsets of -1.25, 0 and 1.25.
				int attack_column = attack_columns[Random.Range(0, attack_columns.Count)];
				float column_move = (attack_column - 1) * 1.25f;
				// The notify call and the projectile instance happen here, while the sequence is
				// being built. Only the moves and the hit wait for playback.
				app.Notify ("enemy.hurt", app.controller.eventsController);
				app.view.bumboThrow.ChangeArm (Block.BlockType.Bone, app.model.characterSheet.bumboType);
				ProjectileView projectile = GameObject.Instantiate (app.view.bumboProjectileBone);
				projectile.transform.position = new Vector3 (-0.1f + column_move + 0.35f, 0.81f, -4.4f);
				projectile.transform.rotation = Quaternion.Euler (new Vector3 (0, 110, 0));
				// Flight time is 0.1 + row * 0.075. Battlefield y 0 gives row 2 and 0.25 s; y 2
				// gives row 0 and 0.1 s. Non-grunt targets are aimed 0.75 higher, on top of the
				// 0.5 lift that every target gets.
				int row = 2 - closest_enemies [attack_column].GetComponent<Enemy> ().battlefield_position.y;
				Vector3 target_position = new Vector3 (column_move, closest_enemies [attack_column].transform.position.y, closest_enemies [attack_column].transform.position.z) + new Vector3 (0f, 0.5f, 0f);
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
					// projectile and attack_column are declared inside the loop body, so each
					// iteration's callbacks keep their own values. Damage lands only after the
					// projectile has been destroyed on arrival.
					ThrowAtEnemy (closest_enemies [attack_column], attack_column);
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

	/// <summary>
	/// Damage is the puzzle damage plus each trinket's bone bonus. For example, 3 puzzle damage
	/// with trinkets adding 1 and 0 gives a hit of 4. Hurt also receives the ReducePuzzleDamage
	/// immunity and the column.
	/// </summary>
	public void ThrowAtEnemy (Transform _enemy, int attackColumn) {
		int damage = app.model.characterSheet.getPuzzleDamage();
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			damage += app.controller.GetTrinket (i).AddToBoneDamage ();
		}
		app.view.soundsView.PlaySound (SoundsView.SoundName.ProjectileHit);
		_enemy.GetComponent<Enemy> ().Hurt (damage, Enemy.AttackImmunity.ReducePuzzleDamage, null, attackColumn);
	}
	public override BumboEvent NextEvent () {
		return new BoogerAtStartEvent ();
	}
}
