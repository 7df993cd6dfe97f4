/*
 * Deals 2 plus the spell damage modifier to every enemy through a timed acid effect. CastSpell
 * enters AttackSpellEvent and starts the particle squirt. A DOTween sequence waits 1 second before
 * HurtAll, hides the particle 0.5 seconds later, and ends the event on completion.
 */
using DG.Tweening;
using UnityEngine;

public class LeakyBatterySpell : UseSpell
{
    private int chargeDamage;

    public LeakyBatterySpell()
    {
        this.Name = "攻击所有敌人";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(5f, 0f);
        base.spellName = SpellName.LeakyBattery;
        this.charge = 2;
        this.requiredCharge = 2;
    }

    public override int Damage()
    {
        // For example, a modifier of 1 gives 3 damage to each enemy.
        return 2 + this.SpellDamageModifier();
    }

    public override bool CastSpell()
    {
        if (!base.CastSpell())
        {
            return false;
        }
        this.app.controller.eventsController.SetEvent(new AttackSpellEvent());
        this.app.view.spellAttackView.acidParticle.gameObject.SetActive(true);
        this.app.view.spellAttackView.acidParticle.Squirt();
        Sequence s = DOTween.Sequence();
        s.AppendInterval(1f).AppendCallback(delegate
        {
            this.HurtAll();
        }).AppendInterval(0.5f).AppendCallback(delegate
        {
            this.app.view.spellAttackView.acidParticle.gameObject.SetActive(false);
        }).OnComplete(delegate
        {
            this.app.controller.eventsController.EndEvent();
        });
        return true;
    }

    public void HurtAll()
    {
        // Walking down from the end keeps the lower, not-yet-hit indices in place if a hit removes
        // an enemy from the list.
        for (int i = this.app.model.enemies.Count - 1; i >= 0; i--)
        {
            this.app.model.enemies[i].Hurt(this.Damage(), Enemy.AttackImmunity.ReduceSpellDamage, null, -1);
        }
    }
}
