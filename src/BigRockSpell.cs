/*
 * Drops a rock on the furthest enemy in the attack column. It then drops smaller rocks on those of
 * that enemy's four grid neighbours that VulnerableFromAbove returns, and each of these takes 1
 * damage. AttackAnimation builds one DOTween sequence: the camera move and GUI hide start at once,
 * the main rock lands after 0.35 s, and the splash drops are inserted at the moment the main rock
 * finishes. DropRock is a separate recursive chain that drops rocks one at a time on
 * EnemyFromAbove targets until _rock_number reaches 4, then ends the event.
 */
using System.Collections.Generic;
using UnityEngine;
using BumboExtensions;
using DG.Tweening;

public class BigRockSpell : AttackSpell
{
	public BigRockSpell() : base() {
		Name = "Hits the Furthest Enemy + Splash";
		Category = SpellCategory.Attack;
		Target = TargetType.LastInSelectedColumn;
		IconPosition = new Vector2(2, 0);
		manaSize = ManaSize.XL;
		spellName = SpellName.BigRock;
		statusEffects = new StatusEffect(false, 0, false, false, 0.25f);
		baseDamage = 0;
		hasAnimation = true;
	}

	//CLONED ABILITY- +2 damage!
	public override int Damage(){
		// Adds 2 to whatever the AttackSpell base calculation yields.
		return base.Damage() + 2;
	}

	public override Sequence AttackAnimation() {
		Sequence s = DOTween.Sequence();

        Transform furthest = app.controller.FurthestEnemy(app.model.attackColumn);
        // When the column is empty, the miss notification is sent and a short sequence ends the
        // event after 0.1 s instead of playing the drop.
        if (furthest == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            Sequence missSpellAttackSequence = DOTween.Sequence();
            missSpellAttackSequence.AppendInterval(0.1f).AppendCallback(() =>
                {
                    app.controller.eventsController.EndEvent();
                });

            return missSpellAttackSequence;
        }        

		Enemy enemy = furthest.GetComponent<Enemy>();
		app.view.mainCameraView.transform.DOMove (new Vector3 (0f, 2f, -4.6f), 0.35f);
		app.view.mainCameraView.transform.DORotate (new Vector3 (20f, 0f, 0f), 0.35f);
		app.controller.HideGUI ();
		app.view.puzzle.Hide ();
		if(!app.model.iOS)
			app.view.mainCamera.transitionToPerspective(CameraView.PerspectiveType.Full, mod: 0.33f);

		GameObject rock_friend = app.view.spellAttackView.bigRock;

		rock_friend.SetActive(true);
		rock_friend.transform.position = new Vector3(enemy.transform.position.x, 3, enemy.transform.position.z - 0.2f);

		// The rock starts at y 3 and falls 0.375 s; for flying enemies it stops at y 1.25 instead
		// of 0.25, so it meets them higher up.
		float target = enemy.enemyType == Enemy.EnemyType.Flying ? 1.25f : 0.25f;

		s.AppendInterval(0.35f).
		Append(rock_friend.transform.DOMoveY(target, 0.375f).SetEase(Ease.InQuad)).AppendCallback(() =>{
			enemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, app.model.attackColumn);
		}).AppendCallback(() => {
			rock_friend.SetActive(false);
		});

        // Measured before any splash tweens are inserted: 0.35 s wait + 0.375 s fall = 0.725 s,
        // the moment the main rock hits and is hidden.
        float swipeDuration = s.Duration(true);
        List<Enemy> splashEnemies = new List<Enemy>();

        // Checks the orthogonal neighbours on a 0–2 grid; the bounds checks keep coordinates in
        // range, e.g. an enemy at (0,1) only looks at (1,1), (0,0) and (0,2).
        if (enemy.position.x > 0)
        {
            Enemy enm = app.controller.VulnerableFromAbove(enemy.position.x - 1, enemy.position.y);
            if (enm != null)
            {
                splashEnemies.Add(enm);
            }
        }

        if (enemy.position.x < 2)
        {
            Enemy enm = app.controller.VulnerableFromAbove(enemy.position.x + 1, enemy.position.y);
            if (enm != null)
            {
                splashEnemies.Add(enm);
            }
        }

        if (enemy.position.y > 0)
        {
            Enemy enm = app.controller.VulnerableFromAbove(enemy.position.x, enemy.position.y - 1);
            if (enm != null)
            {
                splashEnemies.Add(enm);
            }
        }

        if (enemy.position.y < 2)
        {
            Enemy enm = app.controller.VulnerableFromAbove(enemy.position.x, enemy.position.y + 1);
            if (enm != null)
            {
                splashEnemies.Add(enm);
            }
        }

        for(int i = 0; i < splashEnemies.Count; i ++)
        {
            // Each splash rock is a fresh rockFriend instance, declared inside the loop so each
            // destroy callback captures its own object.
            GameObject rockSplash = GameObject.Instantiate(app.view.spellAttackView.rockFriend);
            rockSplash.SetActive(true);
            rockSplash.transform.position = new Vector3(splashEnemies[i].transform.position.x, 3, splashEnemies[i].transform.position.z - 0.2f);
            float target2 = splashEnemies[i].enemyType == Enemy.EnemyType.Flying ? 1.25f : 0.25f;
            Enemy splashEnemy = splashEnemies[i];
            Sequence splashSequence = DOTween.Sequence();
            splashSequence.Append(rockSplash.transform.DOMoveY(target2, 0.375f).SetEase(Ease.InQuad)).AppendCallback(() =>
            {
                GameObject.Destroy(rockSplash);
            });
            // Inserting at swipeDuration makes every splash rock start falling together as the
            // main rock lands.
            s.Insert(swipeDuration, splashSequence);
        }
        if(splashEnemies.Count > 0)
        {
            // Splash damage is applied once for all targets at 0.725 + 0.375 = 1.1 s, when the
            // splash rocks land, and only if any neighbour was found.
            s.InsertCallback(swipeDuration + 0.375f, () =>
            {
                SplashHurt(splashEnemies);
            });
        }        
        return s;
    }

    private void SplashHurt(List<Enemy> _enemies)
    {
        // Each splash target takes a flat 1 damage rather than Damage(); its own x is passed where
        // the main hit passes attackColumn.
        for (int i = 0; i < _enemies.Count; i++)
        {
            _enemies[i].Hurt(1, Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, _enemies[i].position.x);
        }
    }

	public void DropRock(int _rock_number){
		// Each step waits out the 0.375 s fall, hurts the enemy, destroys the rock, waits 0.125 s,
		// then calls itself with _rock_number + 1; starting from 0 this drops up to four rocks.
		if(_rock_number < 4) {

			// The rock is created before the enemy check, so when no enemy is found it is
			// destroyed before the event ends.
			GameObject rock_friend = GameObject.Instantiate(app.view.spellAttackView.rockFriend);

			rock_friend.SetActive(true);

			Enemy enemy = app.controller.EnemyFromAbove();

			// No target ends the whole chain early, skipping the remaining drops.
			if(enemy == null){
				GameObject.Destroy(rock_friend);
				app.controller.eventsController.EndEvent ();
				return;
			}

			rock_friend.transform.position = new Vector3(enemy.transform.position.x, 3, enemy.transform.position.z - 0.2f);

			float target = enemy.enemyType == Enemy.EnemyType.Flying ? 1.25f : 0.25f;

			Sequence s = DOTween.Sequence();
			s.Append(rock_friend.transform.DOMoveY (target, 0.375f).SetEase (Ease.InQuad)).AppendCallback (() => {
				enemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, enemy.position.x);

			}).AppendCallback (() => {
				GameObject.Destroy(rock_friend);
			}).AppendInterval(0.125f).AppendCallback(() => {
				DropRock(_rock_number + 1);
			});
		}
		else {
			app.controller.eventsController.EndEvent ();
		}
	}
}
