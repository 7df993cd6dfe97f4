/*
 * Sends a ball along z into the front-most enemy in the attack column and hurts it with Damage().
 * Then every air and ground enemy in the lower rows of that column takes 1 damage. With no enemy
 * in the column, it reports a miss and returns the base animation.
 */
using DG.Tweening;
using UnityEngine;

public class HairBallSpell : AttackSpell
{
    public HairBallSpell()
    {
        Name = "Splash Back Attack";
        Category = SpellElement.SpellCategory.Attack;
        Target = SpellElement.TargetType.FirstInSelectedColumn; // Attack enemy in selected column
        IconPosition = new Vector2(5, 4);
        manaSize = SpellElement.ManaSize.L;

        spellName = SpellName.HairBall;
        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;
        baseDamage = 0;

        hasAnimation = true;
    }

    public override int Damage()
    {
        // The base hit is 2 plus whatever SpellDamageModifier returns.
        return 2 + SpellDamageModifier();
    }

    public override Sequence AttackAnimation()
    {
        Transform enemy = app.controller.ClosestEnemy(app.model.attackColumn);
        if(enemy == null)
        {
            app.Notify("miss.attack", app.controller.eventsController);
            return base.AttackAnimation();
        }
        Enemy myEnemy = enemy.GetComponent<Enemy>();

        Sequence seq = DOTween.Sequence();
        GameObject ball = app.view.spellAttackView.hairBall;
        ball.SetActive(true);
        float height = myEnemy.enemyType == Enemy.EnemyType.Ground ? .25f : 1f;
        // The start z is -6 - row * 1.25, so row 2 starts at -8.5. The ball then travels to the
        // enemy's z minus 0.25 in 0.5 seconds.
        ball.transform.position = new Vector3(myEnemy.transform.position.x, height, -6 - myEnemy.position.y * 1.25f);
        seq.Append(ball.transform.DOMoveZ(myEnemy.transform.position.z - .25f, .5f).SetEase(Ease.InQuad))
            .AppendCallback(delegate ()
            {
                HurtEnemy(myEnemy);
            })
            .AppendCallback(delegate ()
            {
                ball.SetActive(false);
            });

        return seq;
    }

    private void HurtEnemy(Enemy _enemy)
    {
        _enemy.Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, _enemy.position.x);

        // Rows below the target's are walked down to 0. A target in row 2 splashes rows 1 and 0,
        // and for row 0 the loop does not run. Both the air and ground slot of each cell are
        // checked.
        for (int i = _enemy.position.y - 1; i >= 0; i--)
        {
            GameObject enemy_air = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_enemy.position.x, i]].owner_air;
            if (enemy_air != null)
            {
                // Splash hits take a flat 1, not Damage().
                enemy_air.GetComponent<Enemy>().Hurt(1, Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, _enemy.position.x);
            }
            GameObject enemy_ground = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[_enemy.position.x, i]].owner_ground;
            if (enemy_ground != null)
            {
                enemy_ground.GetComponent<Enemy>().Hurt(1, Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, _enemy.position.x);
            }
        }
    }
}
