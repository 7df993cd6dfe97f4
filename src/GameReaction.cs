/*
 * Holds a list of queued reaction steps, filled either from a caller's list or from one of three
 * fixed step sequences keyed by ActionSet. Every fixed sequence shows the sign, shows the columns,
 * runs its own action and ends with ResetToPlayable.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameReaction : BumboElement
{
    public enum Action
    {
        None = 0,
        Poop,
        ShowSign,
        ShowColumns,
        BumboThrow,
        BumboThrowDelayedHit,
        ShowGUI,
        HideGUI,
        ResetToPlayable
    }

    public enum ActionSet
    {
        PoopCombo,
        ThrowCombo,
        ThrowSpell
    }

    public List<Action> actions;

    /// <summary>
    /// Each declared ActionSet value has an entry here, so the lookup in SetGameReaction finds it.
    /// </summary>
    Dictionary<ActionSet, List<Action>> actionSet = new Dictionary<ActionSet, List<Action>>() {
        {
            ActionSet.PoopCombo,
            new List<Action>(){
                Action.ShowSign,
                Action.ShowColumns,
                Action.Poop,
                Action.ResetToPlayable
            }
        },
        {
            ActionSet.ThrowCombo,
            new List<Action>(){
                Action.ShowSign,
                Action.ShowColumns,
                Action.BumboThrow,
                Action.ResetToPlayable
            }
        },
        {
            ActionSet.ThrowSpell,
            new List<Action>(){
                Action.ShowSign,
                Action.ShowColumns,
                Action.BumboThrowDelayedHit,
                Action.ResetToPlayable
            }
        }
    };

    public GameReaction()
    {
        actions = new List<Action>();
    }

    public void SetGameReaction(List<Action> _actions)
    {
        // Stores the caller's list itself and replaces any steps already queued.
        actions = _actions;
        NextAction();
    }

    public void SetGameReaction(ActionSet _actions)
    {
        // AddRange copies the template's steps onto the end of the queue, so the shared templates
        // stay unchanged and calling twice queues the set twice.
        actions.AddRange(actionSet[_actions]);
        NextAction();
    }

    public void NextAction(int _column = 0)
    {
     

    }
}
