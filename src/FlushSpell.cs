/*
 * Plays the flush view's own animation and, 2 seconds into it, applies the spell to every enemy in
 * app.model.enemies. Enemies named Shit get timeToDie, Stone enemies are skipped, and every other
 * enemy takes Damage(), which is 1.
 */
using DG.Tweening;
using UnityEngine;

public class FlushSpell : AttackSpell
{
    public FlushSpell()
    {
        Name = "攻击所有敌人";
        Category = SpellElement.SpellCategory.Attack;
        Target = SpellElement.TargetType.All; // essentially everything in target
        IconPosition = new Vector2(2, 4);
        manaSize = SpellElement.ManaSize.L;

        spellName = SpellName.Flush;
        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;
        baseDamage = 0;	//everything takes one damage from this

        hasAnimation = true;
    }

    public override int Damage()
    {
        return 1;
    }

    public override Sequence AttackAnimation()
    {
        Sequence seq1 = app.view.spellAttackView.flush.Animate();

        // The effect is tied to the 2 second mark of the sequence returned by Animate, not to when
        // that animation ends.
        seq1.InsertCallback(2f, delegate ()
        {
            DoYourWorst();
        });

        return seq1;
    }

    private void DoYourWorst()
    {
        // The loop runs backwards, so if the entry at i is removed, the lower indices still to be
        // visited are unchanged.
        for(int i= app.model.enemies.Count - 1; i>=0; i--)
        {
            if (app.model.enemies[i].enemyName == EnemyName.Shit)
            {
                app.model.enemies[i].timeToDie();
            }
            else if(app.model.enemies[i].enemyName != EnemyName.Stone)
            {
                app.model.enemies[i].Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, app.model.enemies[i].position.x);
            }
        }
    }
}
