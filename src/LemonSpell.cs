/*
 * Medium-mana attack on the closest enemy in the attack column that passes true as the first
 * status-effect argument. AttackAnimation starts the squirt particle at the enemy's grid position,
 * hurts the enemy 0.5 s later, and hides the particle after another 0.5 s.
 */
using UnityEngine;
using DG.Tweening;
using BumboExtensions;

public class LemonSpell : AttackSpell
{
	public LemonSpell() : base() {
		Name = "致盲攻击";
		Category = SpellCategory.Attack;
		Target = TargetType.FirstInSelectedColumn;
		IconPosition = new Vector2(3, 1);
		manaSize = ManaSize.M;
		spellName = SpellName.Lemon;
		statusEffects = new StatusEffect(true, 0, false, false, 0);
		AnimationType = AttackAnimationType.DropOnOne;
		baseDamage = 0;
		hasAnimation = true;
	}
	
	public override int Damage(){
		return baseDamage + 1 + SpellDamageModifier();
	}

	public override Sequence AttackAnimation() {
		Transform closest = app.controller.ClosestEnemy(app.model.attackColumn);
        // With no target, the miss is notified and the base animation is returned instead of the
        // squirt.
        if (closest == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            return base.AttackAnimation();
        }

		Enemy enemy = closest.GetComponent<Enemy>();

		app.view.spellAttackView.peeParticle.gameObject.SetActive (true);

		// The third argument tells Squirt whether the target is a ground enemy.
		app.view.spellAttackView.peeParticle.Squirt (enemy.position.x, enemy.position.y, enemy.enemyType == Enemy.EnemyType.Ground);

		Sequence s = DOTween.Sequence ();

		s.AppendInterval (0.5f).
			AppendCallback(() => {
				enemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, app.model.attackColumn);
			}).
				AppendInterval (0.5f)
				.AppendCallback(() => {
					app.view.spellAttackView.peeParticle.gameObject.SetActive(false);
				});
		return s;
	}
}
