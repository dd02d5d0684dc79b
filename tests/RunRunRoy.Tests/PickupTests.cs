/*
 * Most tests start a run and call Level.Clear, so only prefabs placed with Level.Place affect the
 * result. Each then advances the clock and checks GameData, GameStats, Roy's state, the end menu
 * or the status text. dx is measured from the prefab's origin, so a negative dx still brings its
 * content into Roy's path in the times these tests use. Power-ups are started directly on the
 * PowerUpController or taken from a placed box.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// fruits and rings, obstacles and pieces, death and the end menu, power-ups
public class PickupTests
{
	[Fact]
	public void FruitsAndRingsGiveBananasWithAComboAndAFruitPerfect()
	{
		Game.Run();
		Level.Clear();
		int bananas = GameData.getBananas();
		GameObject platform = Level.Place("Platforms/vulcano/fruit0", 2);
		Host.Seconds(1.2f);
		// fruit0 placed 2 ahead yields six bananas, a combo bonus and one fruit perfect.
		Assert.Equal(bananas + 6, GameData.getBananas());
		Assert.Equal(6, GameStats.numberOfFruitsEated());
		Assert.True(platform.GetComponentInChildren<fruitPerfect>().perfect.activeSelf);
		Assert.Equal(1, GameStats.numberOfFruitsPerfect());
		Assert.Contains("Bonus: FRUIT COMBO x5!", Sandbox.Status());

		// lane1 at y -2.5 adds six more bananas, and lastScore then equals the banana count.
		Level.Place("Platforms/vulcano/lane1", 2, -2.5f);
		Host.Seconds(2);
		Assert.Equal(bananas + 12, GameData.getBananas());
		Assert.Equal(bananas + 12, GameStats.lastScore());
	}

	[Fact]
	public void GoldenFruitsAreWorthTheMultiplier()
	{
		Game.Run();
		Level.Clear();
		Game.Find<PowerUpController>("powerUpController").StartPowerUp(PowerUpType.GOLDENFRUIT, false);
		int bananas = GameData.getBananas();
		// The console output is captured during placement, so any exception the game prints fails
		// the test.
		string output = Game.Output(() => Level.Place("Platforms/vulcano/fruit0", 2));
		Host.Seconds(1.2f);
		// Six fruits giving 18 bananas means each golden fruit counts 3.
		Assert.Equal(bananas + 18, GameData.getBananas());
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void AVineTripsRoyTheFireBeingAdvancesAndThePerfectRunRestarts()
	{
		Game.Run();
		Level.Clear();
		Host.Seconds(3);
		Assert.True(GameStats.timePerfectRunning() > 3);
		Transform fire = Host.Find("FireBeing").transform;
		// The gap to the FireBeing before the trip; one second after it, the gap must have shrunk
		// by more than 3.
		float behind = Game.Roy.transform.position.x - fire.position.x;
		Level.Place("Platforms/vulcano/normal1", -14);
		Host.Seconds(0.2f);
		Assert.Equal(RoyState.State.TRIP, Game.State);
		Assert.NotEqual(0, Host.Find("CameraRig").transform.rotation.z);
		Assert.Equal(1, GameStats.trips());
		// A trip restarts the perfect-running timer.
		Assert.True(GameStats.timePerfectRunning() < 0.5f);
		Host.Seconds(1);
		Assert.True(Game.Roy.transform.position.x - fire.position.x < behind - 3);
		Host.Seconds(1);
		Assert.Equal(RoyState.State.RUN, Game.State);
	}

	[Fact]
	public void NoTripInTheAirOrWhileTripping()
	{
		Game.Run();
		Level.Clear();
		// Placed at -12.5 with an immediate jump, the obstacle passes under a Roy who is in the
		// air, so no trip is counted.
		Level.Place("Platforms/vulcano/normal1", -12.5f);
		Game.Do("swipe up");
		Host.Seconds(0.5f);
		Assert.Equal(0, GameStats.trips());
		Host.Seconds(1);
		// Two overlapping obstacles hit in a row count one trip, because the second arrives while
		// Roy is already tripping.
		Level.Place("Platforms/vulcano/normal1", -14);
		Level.Place("Platforms/vulcano/normal1", -13);
		Host.Seconds(0.3f);
		Assert.Equal(1, GameStats.trips());
	}

	[Fact]
	public void ArmorExplodesTheObstacleInsteadOfTripping()
	{
		Game.Run();
		Level.Clear();
		Game.Find<PowerUpController>("powerUpController").StartPowerUp(PowerUpType.ARMOR, false);
		GameObject platform = Level.Place("Platforms/vulcano/normal1", -14);
		Host.Seconds(0.2f);
		Assert.Equal(0, GameStats.trips());
		Assert.Equal(RoyState.State.RUN, Game.State);
		// With armor, the obstacle's sprite is switched off and an explosion is spawned.
		Assert.False(platform.GetComponentInChildren<makeRoyTrip>().obstacleSprites[0].enabled);
		Assert.Contains(Host.Objects, g => g.name == "Explosion(Clone)");
	}

	[Fact]
	public void SpringsAndGeysersLaunchRoyAndBridgesCount()
	{
		Game.Run();
		Level.Clear();
		Level.Place("Platforms/vulcano/fruit1", -1);
		Host.Seconds(0.25f);
		Assert.True(Game.Body.velocity.y > 20);
		Assert.Equal(1, GameStats.numberOfSpringsUsed());
		Host.Seconds(3);
		Level.Place("Platforms/vulcano/hazard1", -1);
		Host.Seconds(0.25f);
		Assert.True(Game.Body.velocity.y > 20);
		// The geyser on hazard1 is counted in the same spring statistic as the spring on fruit1.
		Assert.Equal(2, GameStats.numberOfSpringsUsed());
		Host.Seconds(3);
		int bridges = GameStats.numberOfBridgesCrossed();
		Level.Place("Platforms/vulcano/hazard1", -8);
		Host.Seconds(1.5f);
		Assert.Equal(bridges + 1, GameStats.numberOfBridgesCrossed());

		// Placed again at -8, hazard1 is set never to break its rope. The joint must stay enabled,
		// and the crossing is counted a second time.
		breakRopeWithProbability rope = Level.Place("Platforms/vulcano/hazard1", -8).GetComponentInChildren<breakRopeWithProbability>();
		rope.breakProbability = 0;
		Host.Seconds(1.5f);
		Assert.True(rope.breakJoint.enabled);
		Assert.Equal(bridges + 2, GameStats.numberOfBridgesCrossed());
	}

	/// <summary>
	/// Reads the first Text under EndMenu whose object has this name; First throws if there is
	/// none.
	/// </summary>
	static string EndText(string name) => Host.Find("EndMenu").GetComponentsInChildren<UnityEngine.UI.Text>().First(t => t.gameObject.name == name).text;

	[Fact]
	public void SpikesKillRoyTheScoreIsSavedAndTheEndMenuComesUp()
	{
		Game.Run();
		Level.Clear();
		Level.Place("Platforms/vulcano/fruit0", 2);
		Host.Seconds(1.2f);
		int score = GameStats.lastScore();
		Level.Place("Platforms/vulcano/hazard0", -14, -3.5f);
		Host.Seconds(0.3f);
		Assert.True(GameRules.royIsDead());
		Assert.True(Game.Roy.GetComponent<Animator>().GetBool("spiked"));
		// The score is stored under "ROY" as soon as Roy dies, before the end menu shows.
		Assert.Contains(GameData.serial.maxPoints, p => p.Key == "ROY" && p.Value == score);
		Host.Seconds(8);
		Assert.True(Game.MenuOn("EndMenu"));
		Assert.Equal("" + GameStats.numberOfFruitsEated(), EndText("fruit"));
		Assert.Equal("" + score, EndText("score"));
		Assert.EndsWith(" MTS.", EndText("distance"));
		// The expected message depends on whether this score reaches the saved top score.
		Assert.Equal(score >= GameData.getTopScore() ? "NEW HIGH SCORE!" : "Well done!", EndText("message"));
		Assert.False(Host.Find("PauseButton").activeSelf);

		// resetIt true restarts a run at once; two seconds later Roy is alive and running.
		Game.Do("press EndMenu resetIt true");
		Host.Seconds(2);
		Assert.True(GameRules.gameStarted());
		Assert.False(GameRules.royIsDead());
		Assert.True(Game.Body.velocity.x > 5);
	}

	[Fact]
	public void TheHighScoreMessageComesOnlyForANewBestAndBackShowsTheMenu()
	{
		Game.Run();
		Level.Clear();
		Game.Find<PowerUpController>("powerUpController").StartPowerUp(PowerUpType.GOLDENFRUIT, false);
		Level.Place("Platforms/vulcano/fruit0", 2);
		Host.Seconds(1.2f);
		// Golden fruits make this run's score a new best. The second run below collects nothing
		// placed, and the test expects "Well done!" for it.
		Game.Find<roySystemsInterface>("Roy").killRoy(KillRoy.DeathType.DROWN);
		Host.Seconds(8);
		Assert.Equal("NEW HIGH SCORE!", EndText("message"));

		// resetIt false returns to the main menu instead of starting a new run.
		Game.Do("press EndMenu resetIt false");
		Host.Seconds(5);
		Assert.False(GameRules.gameStarted());
		Assert.True(Game.MenuOn("MainMenu"));
		Game.Do("swipe right");
		Host.Seconds(1);
		Game.Find<roySystemsInterface>("Roy").killRoy(KillRoy.DeathType.FIRE);
		Host.Seconds(8);
		Assert.Equal("Well done!", EndText("message"));
	}

	[Fact]
	public void APowerUpBoxStartsItsPowerUpWhichEndsAfterItsTime()
	{
		Game.Run();
		Level.Clear();
		Level.Place("Platforms/powerUp/DOUBLEJUMP", -9);
		Host.Seconds(0.3f);
		Assert.Contains("PowerUpMessage: DOUBLE JUMP!", Sandbox.Status());
		Assert.Equal(1, GameStats.numberOfPowerUpsCatched());
		Game.Do("swipe up");
		Host.Seconds(0.5f);
		Game.Do("swipe up");
		// The double-jump box makes the second swipe in the air give a vertical speed above 15.
		// Once the power-up is gone, the same two swipes stay below 15.
		Assert.True(Game.Body.velocity.y > 15);
		Host.Seconds(16);
		Assert.DoesNotContain("PowerUpMessage:", Sandbox.Status());
		Game.Do("swipe up");
		Host.Seconds(0.5f);
		Game.Do("swipe up");
		Assert.True(Game.Body.velocity.y < 15);
	}

	[Fact]
	public void ArmorSlowsTimeAndGivesItBackWhenItEnds()
	{
		Game.Run();
		Level.Clear();
		Game.Find<PowerUpController>("powerUpController").StartPowerUp(PowerUpType.ARMOR, false);
		// Armor slows the game to 0.8 and makes Roy invincible; both are undone within 14 seconds.
		Assert.Equal(0.8f, Time.timeScale);
		Assert.True(Game.Find<roySystemsInterface>("Roy").isInvincible());
		Host.Seconds(14);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.Find<roySystemsInterface>("Roy").isInvincible());
	}

	[Fact]
	public void APowerUpEndsInTimeThoughItsTimeIsNotWholeOrAnotherOneCameBefore()
	{
		Game.Run();
		Level.Clear();
		PowerUpController powerUps = Game.Find<PowerUpController>("powerUpController");
		// A 2.5-second armor must still end within 5 seconds. Starting magnet after another
		// power-up must still end magnet, so its effect is off 16 seconds after magnet began.
		powerUps.armorDuration = 2.5f;
		powerUps.StartPowerUp(PowerUpType.ARMOR, false);
		Host.Seconds(5);
		Assert.Equal(1, Time.timeScale);

		powerUps.StartPowerUp(PowerUpType.DOUBLEJUMP, false);
		Host.Seconds(5);
		powerUps.StartPowerUp(PowerUpType.MAGNET, false);
		Host.Seconds(5);
		Assert.True(Host.Find("MagnetEffect").activeSelf);
		Host.Seconds(11);
		Assert.False(Host.Find("MagnetEffect").activeSelf);
	}

	[Fact]
	public void TheMagnetPullsFruitsOutOfRoysWayToHim()
	{
		Game.Run();
		Level.Clear();
		int bananas = GameData.getBananas();
		// normal0 at y 4 leaves its fruits above Roy's path, so none is collected. With the magnet
		// on, a second copy gives all three fruits.
		GameObject missed = Level.Place("Platforms/vulcano/normal0", 2, 4);
		Host.Seconds(1.5f);
		Assert.Equal(bananas, GameData.getBananas());
		missed.SetActive(false);
		Game.Find<PowerUpController>("powerUpController").StartPowerUp(PowerUpType.MAGNET, false);
		Assert.True(Host.Find("MagnetEffect").activeSelf);
		Level.Place("Platforms/vulcano/normal0", 2, 4);
		Host.Seconds(1.5f);
		Assert.Equal(bananas + 3, GameData.getBananas());
	}
}
