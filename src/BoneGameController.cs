using UnityEngine;

public class BoneGameController : BumboElement
{
	/// <summary>
	/// Receives "bonegame.select" from a clicked bone.
	/// </summary>
	public override void OnNotification(string _event_path, object _target, params object[] _data)
	{
		// One pick per game: only while the bone game waits and its room is not yet played.
		if (_event_path == "bonegame.select" && app.model.bumboEvent is BoneGameEvent && !app.model.mapModel.currentRoom.cleared)
		{
			if (((GameObject)_target).GetComponent<BoneGameBoneView>().boneIndex == app.model.boneGameModel.winningBoneIndex)
			{
				Win();
			}
			else
			{
				Lose();
			}
		}
	}

	/// <summary>
	/// Picks the floor's winning bone; the clues in the rooms show it.
	/// </summary>
	public void InitializeBoneGame()
	{
		app.model.boneGameModel.winningBoneIndex = Random.Range(0, app.model.boneGameModel.boneCount);
	}

	/// <summary>
	/// Drops the bones and readies the hidden spell prize of this game.
	/// </summary>
	public void ShowBoneGame()
	{
		SpellPickup prize = PathologicalGames.PoolManager.Pools["Spells"].Spawn("Spell Pickup").GetComponent<SpellPickup>();
		prize.SetSpell();
		prize.SetPrice(0);
		app.model.boneGameModel.reward = new RewardPickup(prize);
		app.model.boneGameModel.reward.SetActive(false);
		app.view.boneGames[0].gameObject.SetActive(true);
		app.view.boneGames[0].TurnOnBoneGame();
	}

	private void Lose()
	{
		EndGame();
	}

	private void Win()
	{
		app.model.boneGameModel.reward.found = true;
		SpellReward();
		EndGame();
	}

	/// <summary>
	/// The room is played out; the exit hides the bones and shows the doors.
	/// </summary>
	private void EndGame()
	{
		app.model.mapModel.currentRoom.cleared = true;
		app.controller.eventsController.EndEvent();
	}

	/// <summary>
	/// The prize shows over the winning bone and is taken at once while a spell slot is free.
	/// </summary>
	private void SpellReward()
	{
		if (app.model.characterSheet.spells.Count < 6)
		{
			SpellPickup prize = app.model.boneGameModel.reward.spell;
			prize.transform.position = app.view.boneGames[0].bones[app.model.boneGameModel.winningBoneIndex].transform.position;
			app.model.boneGameModel.reward.SetActive(true);
			prize.removePickup = true;
			prize.Acquire();
		}
	}
}
