/*
 * StatTrinket that, when EndRoom is called, heals 0.5 scaled by the trinket controller's
 * EffectMultiplier; for example, a multiplier of 2 gives 1.0.
 */
using UnityEngine;
using System;

[Serializable]
public class StemCellTrinket : StatTrinket
{
    public StemCellTrinket()
    {
        trinketName = TrinketName.StemCell;
        Name = "清除房间时恢复生命";
        IconPosition = new Vector2(4, 2);
        Category = TrinketCategory.Stat;
    }

    override public void EndRoom()
    {
        app.view.hearts.GetComponent<HealthController>().modifyHealth(.5f*app.controller.trinketController.EffectMultiplier(), 0);
    }
}
