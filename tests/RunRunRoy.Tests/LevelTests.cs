/*
 * LevelTests plays whole runs through the Game helpers, advances the Host clock and then checks
 * objects looked up by name: spawned platforms, which scenario's PlatformSpawnLoader is enabled,
 * the platform pool, and which music AudioSource is playing. TutorialTests starts on a save whose
 * tutorial is not done. A scripted player reacts to obstacles by their distance from Roy and
 * collects every message the tutorial shows. Each test begins with Game.Run or Game.Fresh, so it
 * starts from an erased save and a reset Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the endless level, the tutorial, music and sound
public class LevelTests
{
	static PlatformSpawnLoader Scenario(string name) => Game.Find<PlatformSpawnLoader>(name);
	static bool Playing(string sound) => Game.Find<AudioSource>(sound).isPlaying;
	/// <summary>
	/// Counts only active objects with exactly this name. Spawned copies are therefore matched by
	/// their "(Clone)" suffix, and pooled copies that were switched off are left out.
	/// </summary>
	static int Count(string platform) => Host.Objects.Count(g => g.name == platform && g.activeSelf);

	[Fact]
	public void PlatformsKeepComingAndACaveLeadsIntoTheNextScenario()
	{
		Game.Run();
		Assert.True(Scenario("vulcano").enabled);
		Assert.NotNull(Host.Find("vulcano").GetComponentInChildren<SpriteRenderer>());
		// After 20 simulated seconds, more than three platforms must be active, which only the
		// spawner can have produced, and the rain must be playing.
		Host.Seconds(20);
		Assert.True(Host.Objects.Count(g => g.GetComponent<PlatformData>() != null && g.activeSelf) > 3);
		Assert.True(Game.Find<makeItRain>("Rain").isPlaying());
		// At 47 seconds in, vulcano has handed over to rainforest and exactly one cave stands.
		// Four seconds later, the records display is up and the scenery sprites have switched.
		Host.Seconds(27);
		Assert.True(Scenario("rainforest").enabled);
		Assert.False(Scenario("vulcano").enabled);
		Assert.Equal(1, Count("cave0(Clone)"));
		Assert.True(Playing("rainforest-loop-1") || Playing("rainforest-loop-2"));
		Host.Seconds(4);
		Assert.True(Host.Find("records").activeInHierarchy);
		Assert.StartsWith("BEST DISTANCE: ", Game.Find<UnityEngine.UI.Text>("maxDistance").text);
		Assert.Null(Host.Find("vulcano").GetComponentInChildren<SpriteRenderer>());
		Assert.NotNull(Host.Find("rainforest").GetComponentInChildren<SpriteRenderer>());
		Assert.True(Game.Roy.transform.position.x > 600);
	}

	[Fact]
	public void ACaveComesAfterNewScenarioAndAPowerUpPlatformAfterUsePowerUp()
	{
		Game.Run();
		Scenario("vulcano").newScenario();
		Host.Seconds(3);
		Assert.Equal(1, Count("cave0(Clone)"));
		Assert.True(Scenario("rainforest").enabled);
		// Within 10 seconds, exactly one platform holding an enablePowerUp is expected.
		Scenario("rainforest").usePowerUp();
		Host.Seconds(10);
		Assert.Equal(1, Host.Objects.Count(g => g.GetComponent<PlatformData>() != null && g.GetComponentInChildren<enablePowerUp>() != null));
	}

	[Fact]
	public void LanePlatformsComeWhileUseLanesRuns()
	{
		Game.Run();
		spawnerHandler.instance.useLanes(5);
		Host.Seconds(5);
		Assert.True(Count("lane0(Clone)") + Count("lane1(Clone)") >= 1);
		// This count matches names by prefix, whether the objects are active or not. It must stay
		// the same over the next 6 seconds, so no new lane object may be made after this point.
		int lanes = Host.Objects.Count(g => g.name.StartsWith("lane"));
		Host.Seconds(6);
		Assert.Equal(lanes, Host.Objects.Count(g => g.name.StartsWith("lane")));
	}

	[Fact]
	public void ThePoolReusesAFallenBehindPlatformAndCopiesOneStillInUse()
	{
		Game.Run();
		platformPooler pooler = Game.Find<platformPooler>("vulcano");
		string path = Scenario("vulcano").normalPlatforms[0];
		pooler.resetPool();
		GameObject first = pooler.checkAndGet(path, 0, PlatformType.NORMAL);
		Host.Frames(1);
		givePoints fruit = first.GetComponentInChildren<givePoints>();
		// Moving the first platform's fruit lets the asserts below show that the copy has its own
		// separate, unmoved fruit.
		fruit.transform.localPosition += new Vector3(0, 5, 0);
		GameObject copy = pooler.checkAndGet(path, 0, PlatformType.NORMAL);
		Assert.NotSame(first, copy);
		Assert.False(copy.GetComponent<destroyWhenOutOfCamera>().deactivate);
		Assert.Equal(5, fruit.transform.localPosition.y);
		Assert.Equal(0, copy.GetComponentInChildren<givePoints>().transform.localPosition.y);

		// Placing the platform 100 units behind Roy lets destroyWhenOutOfCamera switch it off
		// within two frames. The next request must then return that same object, with its fruit
		// put back at local (0, 0).
		first.transform.position = new Vector3(Game.Roy.transform.position.x - 100, 0, 0);
		Host.Frames(2);
		Assert.False(first.activeSelf);
		Assert.True(copy == null || copy.activeSelf);
		Assert.Same(first, pooler.checkAndGet(path, 0, PlatformType.NORMAL));
		Assert.True(first.activeSelf);
		Assert.Equal(0, fruit.transform.localPosition.x);
		Assert.Equal(0, fruit.transform.localPosition.y);
	}

	[Fact]
	public void TheHatSongPlaysOnlyOnceThenTheScenarioLoops()
	{
		Game.Fresh();
		// The hat is saved and the game relaunched, so the look is loaded at startup from the
		// stored save.
		GameData.setLastLook("hat-classy", royEquipment.EquipmentPart.HAT);
		GameData.Save();
		Game.Relaunch();
		Host.Seconds(5);
		Game.Do("swipe right");
		Host.Frames(1);
		Assert.True(Playing("hat-classy-song"));
		Scenario("vulcano").newScenario();
		Host.Seconds(12);
		Assert.False(Playing("hat-classy-song"));
		Assert.True(Playing("rainforest-loop-1") || Playing("rainforest-loop-2"));
	}

	/// <summary>
	/// Returns whichever of a scenario's two loop sources is playing, or null when neither is.
	/// </summary>
	static AudioSource Loop(string scenario) => new[] { 1, 2 }.Select(i => Game.Find<AudioSource>(scenario + "-loop-" + i)).FirstOrDefault(s => s.isPlaying);

	[Fact]
	public void TheNextLoopKeepsTheBeatAndADeathDuringTheCrossFadeLeavesOnlyTheDeathSong()
	{
		Game.Run();
		Host.Seconds(3);
		Scenario("vulcano").newScenario();
		// Steps one frame at a time, at most 600 frames, until a rainforest loop starts. This
		// places the checks below inside the cross-fade, while the vulcano loop is still playing.
		for (int frame = 0; frame < 600 && Loop("rainforest") == null; frame++)
			Host.Frames(1);
		Assert.True(Loop("vulcano").timeSamples > 0);
		// The incoming loop must start at the same sample position as the outgoing one, which
		// keeps the beat across the change.
		Assert.Equal(Loop("vulcano").timeSamples, Loop("rainforest").timeSamples);

		// Killing Roy mid cross-fade must silence both scenario loops, not only the one that was
		// fading out.
		Game.Find<roySystemsInterface>("Roy").killRoy(KillRoy.DeathType.SPIKES);
		Host.Seconds(10);
		Assert.Null(Loop("rainforest"));
		Assert.Null(Loop("vulcano"));
		Assert.NotNull(Loop("death"));
	}

	[Fact]
	public void DeathPlaysTheDeathSongAndMuteSilences()
	{
		Game.Run();
		Game.Find<roySystemsInterface>("Roy").killRoy(KillRoy.DeathType.SPIKES);
		Host.Seconds(10);
		Assert.True(Playing("death-loop-1") || Playing("death-loop-2"));
		Assert.False(Playing("vulcano-loop-1") || Playing("vulcano-loop-2"));
		// toggleSound flips the listener volume between 0 and 1.
		Game.Do("press PauseButton toggleSound");
		Assert.Equal(0, AudioListener.volume);
		Game.Do("press PauseButton toggleSound");
		Assert.Equal(1, AudioListener.volume);
	}
}

// the tutorial, played by following its messages
public class TutorialTests
{
	static readonly string[] Obstacles = { "vine", "branch", "totem", "spikes" };

	// plays like a player who does each move at the right time, except on the obstacles named in fail
	static System.Collections.Generic.List<string> Play(float seconds, params string[] fail)
	{
		System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
		System.Collections.Generic.HashSet<GameObject> done = new System.Collections.Generic.HashSet<GameObject>();
		UnityEngine.UI.Text message = Host.Find("TutorialMessenger").GetComponentInChildren<UnityEngine.UI.Text>(true);
		int failed = 0;
		// The loop budget counts frames, seconds * 60 of them. Time spent in the Host.Seconds
		// calls for flights does not count against it. The loop also ends early once the tutorial
		// stops being active.
		for (int frame = 0; frame < seconds * 60 && GameRules.activeTutorial(); frame++)
		{
			float x = Game.Roy.transform.position.x;
			foreach (GameObject obstacle in Host.Objects.Where(g => Obstacles.Contains(g.name) && g.activeInHierarchy && !done.Contains(g)))
			{
				float width = obstacle.GetComponent<BoxCollider2D>().size.x;
				// ahead is the gap from Roy to the obstacle's left edge, which is its centre minus
				// half its collider width. Example: centre 20, width 4 and Roy at 16.5 give 1.5,
				// which is inside the 0 to 2.5 window, so the move is made this frame.
				float ahead = obstacle.transform.position.x - width / 2 - x;
				if (ahead > 2.5f || ahead < 0)
					continue;
				done.Add(obstacle);
				// fail is consumed in order, and only its next name is compared. So Play(150,
				// "vine") misses the first vine it meets and plays every later one correctly; the
				// obstacle is still marked done, so it is not retried.
				if (failed < fail.Length && fail[failed] == obstacle.name)
				{
					failed++;
					continue;
				}
				Game.Do(obstacle.name == "branch" ? "swipe down" : obstacle.name == "totem" ? "swipe right" : "swipe up");
				// An obstacle wider than 5 is flown over. Half a second after the jump, the player
				// holds for width / 12 seconds; for example, width 12 gives a 1-second hold.
				if (width > 5)
				{
					Host.Seconds(0.5f);
					Game.Do("hold");
					Host.Seconds(width / 12);
					Game.Do("release");
				}
			}
			Host.Frames(1);
			// A message is recorded only when it is not empty and differs from the last one
			// recorded. A message shown over many frames counts once, but a stage message repeated
			// after "Oh no! try again!" is kept.
			if (message.text != "" && (messages.Count == 0 || messages[messages.Count - 1] != message.text))
				messages.Add(message.text);
		}
		return messages;
	}

	[Fact]
	public void EachStageTeachesAMoveAFailedObstacleRepeatsAndTheCaveLeadsIntoTheGame()
	{
		Game.Fresh(tutorialDone: false);
		Host.Seconds(5);
		Assert.True(Host.Find("TutorialPauseButton").activeSelf);
		System.Collections.Generic.List<string> messages = Play(150, "vine");
		string[] expected = {
			"welcome to run run roy! roy will run automatically", "swipe up to jump and catch those fruits!",
			"swipe up to jump and avoid that vine!", "Oh no! try again!", "swipe up to jump and avoid that vine!",
			"swipe up and hold to fly over obstacles!", "swipe down to slide under things!", "swipe right to kong through that totem!",
			"jump on that spring to catch all the fruits!", "a geyser on the floor will send you flying, walk on it to catch all the fruits!",
			"skulls show you when a deadly obstacle is coming, survive!", "Beware, someone may be after you...", "Congratulations! you are ready to play!",
		};
		Assert.Equal(string.Join("\n", expected), string.Join("\n", messages));
		Assert.False(GameRules.activeTutorial());
		Assert.True(Game.Find<PlatformSpawnLoader>("vulcano").enabled);
		Assert.True(Host.Find("PauseButton").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("onTutorial"));
		Assert.False(GameRules.royIsDead());
	}

	[Fact]
	public void TheTutorialPausesWithItsOwnMenu()
	{
		Game.Fresh(tutorialDone: false);
		Host.Seconds(6);
		// The tutorial's own pause menu stops time with timeScale 0, and its sound toggle swaps
		// its image to the "soundOff" sprite.
		Game.Do("press TutorialPauseButton toggleMenu");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Host.Find("TutorialPauseMenu").activeSelf);
		Game.Do("press TutorialPauseButton toggleSound");
		Assert.Equal("soundOff", Host.Find("TutorialPauseMenu").GetComponentInChildren<UnityEngine.UI.Image>().sprite.name);
		Game.Do("press TutorialPauseButton toggleMenu");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Host.Find("TutorialPauseMenu").activeSelf);
	}
}
