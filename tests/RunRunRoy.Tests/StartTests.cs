/*
 * Checks the first launch: the tutorial plays at once, skipping it returns to the main menu, and a
 * right swipe there starts a run.
 */
using UnityEngine;
using Xunit;

// start the app
public class StartTests
{
	[Fact]
	public void FirstLaunchPlaysTheTutorialAndAfterASkipTheMenuStartsARun()
	{
		Game.Fresh(tutorialDone: false);
		Host.Seconds(5);
		Assert.True(GameRules.activeTutorial());
		Assert.True(GameRules.gameStarted());
		Assert.Equal(RoyState.State.RUN, Game.State);

		Game.Do("press TutorialPauseButton skipTutorial");
		Host.Seconds(5);
		Assert.False(GameRules.activeTutorial());
		Assert.False(GameRules.gameStarted());
		Assert.True(Game.MenuOn("MainMenu"));

		Game.Do("swipe right");
		Host.Seconds(1);
		Assert.True(GameRules.gameStarted());
		// Forward velocity above 5 shows the run is under way.
		Assert.True(Game.Body.velocity.x > 5);
	}
}
