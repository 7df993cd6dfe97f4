/*
 * Spends four charges to end the current chapter. On floor 4, or on floor 3 while unlocks[5] is
 * false, it sets both heart pools to zero and redraws the hearts. Otherwise it runs the trinket
 * EndChapter hook and creates the loading controller from the "Loading" resource if none exists.
 * It then calls FinishFloor and loads the "gambling" scene.
 */
using System;
using UnityEngine;

public class TrapDoorSpell : UseSpell
{
    public TrapDoorSpell()
    {
        this.Name = "跳至下一章";
        this.Category = SpellElement.SpellCategory.Use;
        this.IconPosition = new Vector2(1f, 3f);
        base.spellName = SpellName.TrapDoor;
        this.charge = 4;
        this.requiredCharge = 4;
    }

    public override bool CastSpell()
    {
        if (this.charge < this.requiredCharge)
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
        Progression progression = this.app.model.progression;
        // The first branch zeros soul and red hearts instead of moving on, and it takes effect
        // only on floor 4 or on a locked floor 3.
        if ((this.app.model.characterSheet.currentFloor == 3 && !progression.unlocks[5]) || this.app.model.characterSheet.currentFloor == 4)
        {
            this.app.model.characterSheet.soulHearts = 0f;
            this.app.model.characterSheet.hitPoints = 0f;
            this.app.view.hearts.GetComponent<HealthController>().UpdateHearts();
        }
        else
        {
            this.app.controller.trinketController.EndChapter();
            // The loading controller is created only once and reused on later casts.
            if (this.app.controller.loadingController == null)
            {
                this.app.controller.loadingController = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
            }
            // FinishFloor runs before the loading screen is shown and the scene load begins.
            this.app.controller.FinishFloor();
            this.app.controller.loadingController.gameObject.SetActive(true);
            this.app.controller.loadingController.loadScene("gambling");
        }
        return true;
    }
}
