using Xunit;

public class StartTests
{
	[Fact]
	public void TheIntroClickedPastLeadsANewPlayerToTheTutorial()
	{
		string screen = Play.Run("click Intro Paper; wait 3; look Tutorial");
		Assert.Contains("Tutorial(Clone)", screen);
		Assert.DoesNotContain("exception", Play.Errors);
	}
}
