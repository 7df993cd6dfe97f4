using System;

/// <summary>
/// The save and load format for Progression.
/// </summary>
[System.Serializable]
public class ProgressionData
{
	/// <summary>
	/// Indexed from zero, and the array is stored by reference rather than copied.
	/// </summary>
	public bool[] unlocks; //starting at 0.
	public bool[] cutscenes; //starting at 0.
	public int[] counter;
	public int version;
	public bool completedTutorial;			//optional

	public ProgressionData(Progression _p)
	{
		// The order of the counter slots is the save format: wins first and chapter4Wins eighth,
		// and loading must read them back in the same order.
		counter = new int[]{_p.wins, _p.braveWins, _p.stoutWins, _p.nimbleWins, _p.weirdWins, _p.deadWins, _p.emptyWins, _p.chapter4Wins};
		unlocks = _p.unlocks;
		cutscenes = _p.cutscenes;
		version = _p.version;
		completedTutorial = _p.completedTutorial;
	}
}
