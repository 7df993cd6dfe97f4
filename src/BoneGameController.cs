using UnityEngine;

public class BoneGameController : BumboElement
{
	/// <summary>
	/// Receives "bonegame.select" from a clicked bone.
	/// </summary>
	public override void OnNotification(string _event_path, object _target, params object[] _data)
	{
	}

	public void InitializeBoneGame()
	{
	}

	public void ShowBoneGame()
	{
	}

	private void Lose()
	{
	}

	private void Win()
	{
	}

	private void EndGame()
	{
	}

	private void SpellReward()
	{
	}
}
