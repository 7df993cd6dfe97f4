/*
 * Swaps one red hit point for one soul heart and then runs the same reactions as taking a hit: a
 * hurt sound, each enemy's BumboTookDamage, clearing didntTakeDamage and a "bumbo.hurt"
 * notification, before the heart display is redrawn and play goes back to idle.
 */
using UnityEngine;

public class CatPawSpell : UseSpell
{
    public CatPawSpell()
    {
        this.Name = "红心转化为魂心";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(0f, 3f);
        base.spellName = SpellName.CatPaw;
        this.charge = 1;
        this.requiredCharge = 1;
    }

    public override bool CastSpell()
    {
        // The cast is refused when the single charge is spent, when fewer than one red hit point
        // is left, or when red plus soul hearts already exceed 5. For example, 3 red and 2 soul
        // (total 5) may cast, but 3 red and 3 soul (total 6) may not.
        if (this.charge < this.requiredCharge || this.app.model.characterSheet.hitPoints < 1f || this.app.model.characterSheet.getHitPoints() + this.app.model.characterSheet.soulHearts > 5f)
        {
            return false;
        }
        if (!base.CastSpell())
        {
            return false;
        }
        this.charge = 0;
        this.app.model.spellModel.currentSpell = null;
        this.app.model.spellModel.spellQueued = false;
        this.app.model.characterSheet.soulHearts += 1f;
        this.app.model.characterSheet.hitPoints -= 1f;
        this.app.view.soundsView.PlaySound(SoundsView.SoundName.BumboHurt);
        for (int i = 0; i < this.app.model.enemies.Count; i++)
        {
            this.app.model.enemies[i].BumboTookDamage();
        }
        this.app.model.didntTakeDamage = false;
        this.app.Notify("bumbo.hurt", null);
        this.app.view.hearts.GetComponent<HealthController>().UpdateHearts();
        this.app.controller.eventsController.SetEvent(new IdleEvent());
        return true;
    }
}
