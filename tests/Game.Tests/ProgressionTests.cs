/*
 * Saves a progression and loads it back through ProgressionController, and builds a progression
 * from data marked with an older version to check that it comes back reset.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgressionTests
{
	public ProgressionTests()
	{
		// xUnit makes a new instance for each test, so each test saves into its own new folder and
		// its first load finds no earlier save.
		Environment.SetEnvironmentVariable("BUMBO_PERSISTENT_PATH", Play.NewSaveFolder());
	}

	[Fact]
	public void SavedProgressComesBackAfterALoad()
	{
		Progression p = ProgressionController.LoadProgression();
		Assert.False(p.completedTutorial);
		p.unlocks[3] = true;
		p.braveWins = 2;
		p.completedTutorial = true;
		ProgressionController.SaveProgression(p);

		Progression loaded = ProgressionController.LoadProgression();
		Assert.True(loaded.unlocks[3]);
		Assert.Equal(2, loaded.braveWins);
		Assert.True(loaded.completedTutorial);
	}

	[Fact]
	public void AnOlderSaveVersionIsReset()
	{
		Progression p = new Progression();
		p.unlocks[0] = true;
		p.completedTutorial = true;
		ProgressionData data = new ProgressionData(p);
		// Sets the data one version behind a new Progression, so the loading constructor is given
		// an older save.
		data.version = p.version - 1;

		Progression loaded = new Progression(data);
		Assert.False(loaded.unlocks[0]);
		Assert.False(loaded.completedTutorial);
	}
}
