using UnityEngine;

/// <summary>
/// Runs the chain of events: the current event lives in app.model.bumboEvent, and ending it runs
/// the one its NextEvent returns. Also receives the player's notifications that start, leave or
/// end an event.
/// </summary>
public class EventsController : BumboElement
{
	// The mana and the clicked spell's charge before the last cast, so that cancelling it gives
	// back just what it took.
	short[] manaBeforeCast = new short[6];
	int chargeBeforeCast;

	/// <summary>
	/// Makes the event current before it runs, so an event that sets or ends another one inside
	/// Execute hands over in order.
	/// </summary>
	public void SetEvent(BumboEvent _event)
	{
		app.model.bumboEvent = _event;
		_event.Execute();
	}

	/// <summary>
	/// NextEvent is asked only now, so it sees the state at the end of the event. A plain
	/// BumboEvent does nothing and leaves the chain waiting for the player.
	/// </summary>
	public void EndEvent()
	{
		SetEvent(app.model.bumboEvent.NextEvent());
	}

	public override void OnNotification(string _event_path, object _target, params object[] _data)
	{
		switch (_event_path)
		{
		case "spell.cast":
			// Casting is open only while the player is free to act. The spell is made current
			// first: attack spells and spell-modifying spells read it after the cast.
			if (app.model.bumboEvent is IdleEvent || app.model.bumboEvent is ChanceToCastSpellEvent)
			{
				app.model.spellModel.currentSpellIndex = ((SpellView)_target).spellIndex;
				app.model.spellModel.currentSpell = app.model.characterSheet.spells[((SpellView)_target).spellIndex];
				app.model.mana.CopyTo(manaBeforeCast, 0);
				chargeBeforeCast = app.model.spellModel.currentSpell.charge;
				app.model.spellModel.currentSpell.CastSpell();
			}
			break;
		case "cancel.spell":
			// A shop prick is given back (its coins and its pickup) and the shop comes back at once.
			if (app.model.bumboEvent is SpellModifyEvent)
			{
				app.controller.gamblingController.RestoreShopState();
				SetEvent(new SpellModifyDelayEvent(false));
				break;
			}
			// The cast was paid already and is given back to the clicked card (a spell it cast may
			// have taken its place as current): a use spell its charge, and the mana as it was.
			SpellElement spell = app.model.characterSheet.spells[app.model.spellModel.currentSpellIndex];
			if (spell.Category == SpellElement.SpellCategory.Use)
			{
				spell.charge = chargeBeforeCast;
				spell.usedInRound = false;
			}
			manaBeforeCast.CopyTo(app.model.mana, 0);
			app.controller.UpdateMana(true);
			app.model.spellModel.spellQueued = false;
			app.controller.HideNotifications(false);
			if (app.model.bumboEvent is SelectSpellColumn)
			{
				app.controller.RemoveTint();
				app.view.bowlingArrowView.Hide();
				for (short i = 0; i < app.view.clickableColumnViews.Length; i++)
				{
					app.view.clickableColumnViews[i].gameObject.SetActive(false);
				}
			}
			SetEvent(new ResetCameraEvent());
			break;
		case "acquire.spell":
			// Taking a treasure room's pick ends the wait for it.
			if (app.model.bumboEvent is TreasureStartEvent)
			{
				app.view.boxes.treasureRoom.GetComponent<TreasureRoom>().SetClickable(false);
				EndEvent();
			}
			break;
		case "acquire.needle":
			NeedleView needle = ((GameObject)_target).GetComponent<NeedleView>();
			if (app.model.characterSheet.coins >= needle.price)
			{
				app.controller.ModifyCoins(-needle.price);
				app.controller.needleController.UseNeedle(needle.needleAppearance);
				needle.Disappear();
			}
			break;
		case "navigation.move":
			// The arrows lead on only while the room waits for the player to choose a door.
			if (app.model.bumboEvent is NavigationEvent)
			{
				SetEvent(new MoveToRoomEvent((NavigationArrowView.Direction)_data[0]));
			}
			break;
		case "debug.done.shopping":
			// An uncleared shop waits in its start event until the player leaves it; the gambling
			// shop's exit sign leaves the stop as the arrow past that end does.
			if (app.model.bumboEvent is ShopStartEvent)
			{
				EndEvent();
			}
			else if (app.model.bumboEvent is GamblingEvent)
			{
				app.view.gamblingView.gamblingCameraView.rightArrow.SendMessage("OnMouseDown");
			}
			break;
		}
	}
}
