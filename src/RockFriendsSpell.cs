/*
 * Hits up to three enemies with falling rocks. AttackAnimation flags the model to wait, swings the
 * camera, hides the GUI and puzzle, and starts DropRock(1) after 0.4 s. Each DropRock drops one
 * rock on the enemy chosen by EnemyFromAbove, hurts it and calls itself with the next number. The
 * chain ends the current event after rock 3, or as soon as no enemy is found.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Executes Rock Friends spell
/// </summary>
public class RockFriendsSpell : AttackSpell {

	public RockFriendsSpell() {
        Name = "随机攻击3名敌人";
        Category = SpellElement.SpellCategory.Attack;
		Target = SpellElement.TargetType.RandomTargets;
		numberOfTargets = 3;
        IconPosition = new Vector2(3, 2);
		manaSize = SpellElement.ManaSize.L;
        spellName = SpellName.RockFriends;

        statusEffects = new StatusEffect();

        hasAnimation = true;
		baseDamage = 0;
    }

	/// <summary>
	/// Gets this spells dmaage
	/// </summary>
	public override int Damage() {
		return baseDamage + 1 + SpellDamageModifier();
    }

	/// <summary>
	/// Plays the animation of a rock falling and damaging enemies
	/// </summary>
	public override Sequence AttackAnimation() {
        app.model.waitTilAttackIsFinished = true;

		//move camera
        app.view.mainCameraView.transform.DOMove(new Vector3(0, 2f, -4.6f), .35f);
		app.view.mainCameraView.transform.DORotate(new Vector3(20f,0,0), .35f, RotateMode.Fast);
        app.controller.HideGUI();
		app.view.puzzle.Hide();

		if(!app.model.iOS) {
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, .33f);
		}

        //drop rocks
		Sequence s = DOTween.Sequence();
		s.AppendInterval(.4f)
		.AppendCallback(() => DropRock(1));

		// The caller receives an empty sequence. The rock chain runs on its own sequence, and the
		// attack finishes through EndEvent.
		return DOTween.Sequence();
	}

	/// <summary>
	/// Drops a rock that damages an enemy
	/// </summary>
	public void DropRock(int _rock_number) {
		// Numbers 1 to 3 drop a rock, so at most three rocks fall, and number 4 ends the event.
		if(_rock_number < 4) {
			GameObject rock_friend = GameObject.Instantiate(app.view.spellAttackView.rockFriend);
			rock_friend.SetActive(true);

			Enemy enemy = app.controller.EnemyFromAbove();
			if(enemy == null) {
				GameObject.Destroy(rock_friend);
				app.controller.eventsController.EndEvent();

			} else {
				rock_friend.transform.position = new Vector3(enemy.transform.position.x, 3f, enemy.transform.position.z - .2f);

				// Rocks fall from y = 3 to 1.25 on flying enemies or to 0.25 on ground ones,
				// taking 0.375 s.
				float y_value = enemy.enemyType == Enemy.EnemyType.Flying ? 1.25f : 0.25f;

				Sequence s = DOTween.Sequence();
				s.Append(rock_friend.transform.DOMoveY(y_value, .375f).SetEase(Ease.InQuad))
				.AppendCallback(() => enemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, enemy.position.x))
				.AppendCallback(() => GameObject.Destroy(rock_friend))
				.AppendInterval(.125f) //don't take this out. breaks sound
				.AppendCallback(() => DropRock(_rock_number + 1));
			}

		} else {
			app.controller.eventsController.EndEvent();
		}
	}
}
