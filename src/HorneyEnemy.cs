/*
 * Before normal hurt handling, a hit flagged ReduceSpellDamage also calls the controller's
 * TakeDamage with -0.5, passing this enemy.
 */
using UnityEngine;

public class HorneyEnemy : ImposterEnemy
{
    public override void Hurt(float damage, Enemy.AttackImmunity _immunity = Enemy.AttackImmunity.None, StatusEffect _status_effects = null, int _column = -1)
    {
        if (_immunity == Enemy.AttackImmunity.ReduceSpellDamage)
        {
            app.controller.TakeDamage(-0.5f, this);
        }

        //Call parent
        base.Hurt(damage, _immunity, _status_effects, _column);
    }
}
