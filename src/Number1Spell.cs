/*
 * Shows a particle effect at the front-most enemy in the attack column and hurts it after 0.5
 * seconds. It then grants one action point, shows the gain, and hides the particle 0.5 seconds
 * later. With no enemy in the column, it reports a miss, returns the base animation and grants no
 * action point.
 */
using DG.Tweening;
using UnityEngine;

public class Number1Spell : AttackSpell
{
    public Number1Spell()
    {
        Name = "Movement Gaining Attack";
        Category = SpellElement.SpellCategory.Attack;
        Target = SpellElement.TargetType.FirstInSelectedColumn;
        IconPosition = new Vector2(1, 2);
        manaSize = SpellElement.ManaSize.XL;

        spellName = SpellName.Number1;
        statusEffects = new StatusEffect(false, 0, false, false, 0f);
        AnimationType = SpellElement.AttackAnimationType.DropOnOne;
        baseDamage = 0;

        hasAnimation = true;
    }

    //hurt enemy in closest column, and you can move again
    public override Sequence AttackAnimation()
    {
        Transform hurt_enemy = app.controller.ClosestEnemy(app.model.attackColumn);
        if (hurt_enemy == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            return base.AttackAnimation();
        }
        else
        {
            Enemy myEnemy = hurt_enemy.GetComponent<Enemy>();

            app.view.spellAttackView.peeParticle.gameObject.SetActive(true);
            // Squirt is given the enemy's grid cell and whether it is a ground enemy, not a world
            // position.
            app.view.spellAttackView.peeParticle.Squirt(myEnemy.position.x, myEnemy.position.y, myEnemy.enemyType == Enemy.EnemyType.Ground);

            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(.5f)
                .AppendCallback(delegate () //damage
                {
                    myEnemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, app.model.attackColumn);
                })
                .AppendCallback(delegate ()
                {
                    // The point is added before ShowActionPointGain runs. Both callbacks fire at
                    // the same time point, right after the hit.
                    app.controller.ModifyActionPoint(1);
                })
                .AppendCallback(delegate ()
                { 
                    app.controller.ShowActionPointGain();
                })
                .AppendInterval(.5f)
                .AppendCallback(delegate() //end
                {
                    app.view.spellAttackView.peeParticle.gameObject.SetActive(false);
                });
            return seq;
        }
    }
}
