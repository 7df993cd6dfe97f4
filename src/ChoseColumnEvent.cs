/*
 * Records the column picked for an attack, then tears down the column-picking UI and chooses the
 * next event. The constructor writes the column to the shared model. Execute hides the sign, the
 * tint, the arrow and every clickable column before ending. NextEvent picks what runs next from
 * the combo queue, or else from the current spell.
 */
using UnityEngine;
using DG.Tweening;
using System;
using PathologicalGames;
using System.Timers;


public class ChoseColumnEvent : BumboEvent
{

    public ChoseColumnEvent(int _column)
    {
        app.model.attackColumn = _column;
    }


    public override void Execute()
    {
        app.view.castWhereSignView.GetComponent<CastWhereView>().HideSign();
        app.controller.RemoveTint();
        app.view.bowlingArrowView.Hide();

        for (short s = 0; s < app.view.clickableColumnViews.Length; s++)
        {
            app.view.clickableColumnViews[s].gameObject.SetActive(false);
        }
        End();
    }

    public override BumboEvent NextEvent()
    {

        app.controller.signController.UpdateQueue();

        // Only the first queued combo decides the event; for example, a queue that starts with a
        // Tooth combo yields ToothAttackEvent.
        if (app.model.combos.Count > 0)//attack queue = what would the action be if this wasn't a generic command
        {
            app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, .5f);
           
            switch (app.model.combos[0].Type)
            {
                case Block.BlockType.Bone:
                    return new BoneAttackEvent();
                case Block.BlockType.Tooth:
                    return new ToothAttackEvent();
                case Block.BlockType.Booger:
                    return new BoogerAttackEvent();
                case Block.BlockType.Poop:
                    return new PoopEvent();
                case Block.BlockType.Flick:
                    return new FlickAttackEvent();
                // Heart, Pee and Curse combos, and any other type, fall through to a plain
                // BumboEvent.
                default:
                    return new BumboEvent();
            }
        }
        else if (app.model.spellModel.currentSpell.Category != default(SpellElement.SpellCategory))
        {
            app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().ChangeLight(EnemyRoomView.RoomLightScheme.Default, .5f);
            return new AttackSpellEvent();
        }
        return new NextComboEvent();
    }



}
