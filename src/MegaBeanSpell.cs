/*
 * Plays the fart particles, knocks back every ground and air enemy in row 2 of all three columns,
 * then poisons every air enemy on the grid by 1. These effects all happen at once when
 * AttackAnimation is called. The returned sequence only ends the event after 0.1 seconds, and
 * Damage is always 0.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MegaBeanSpell : AttackSpell
{
    public MegaBeanSpell()
    {
        Name = "击退前排敌人";
        Category = SpellElement.SpellCategory.Attack;
        IconPosition = new Vector2(4f, 3f);

        spellName = SpellName.MegaBean;

        manaSize = SpellElement.ManaSize.L;

        Target = SpellElement.TargetType.FirstRow;
        hasAnimation = true;
    }

    public override int Damage()
    {
        return 0;
    }

    public override Sequence AttackAnimation()
    {
        app.view.fartParticles.Play();
        for (int column = 0; column < 3; column++)
        {
            int row = 2;
            // Both the ground slot and the air slot of each cell are read, since either may hold
            // an enemy.
            GameObject enemy_ground = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[column, row]].owner_ground;
            if(enemy_ground != null)
            {
                enemy_ground.GetComponent<Enemy>().Knockback();
            }
            GameObject enemy_air = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[column, row]].owner_air;
            if (enemy_air != null)
            {
                enemy_air.GetComponent<Enemy>().Knockback();
            }
        }

        //poison fliers
        for (int column = 0; column < 3; column++)
        {
            // The poison pass runs after all knockbacks and reads the grid afresh, going from row
            // 2 down to 0 in each column.
            for (int row = 2; row >=0; row--)
            {
                GameObject enemy_air = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[column, row]].owner_air;
                if (enemy_air != null)
                {
                    enemy_air.GetComponent<Enemy>().Poison(1);
                }
            }
        }

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(.10f).AppendCallback(delegate ()
        {
            app.controller.eventsController.EndEvent();
        });
        return seq;
    }
}
