/*
 * PlayTests starts a run and checks each of the four moves, plus running speed and the camera.
 * MoveRuleTests checks which moves Roy's state blocks, how a ledge lets Roy through from below but
 * not from above, and how a swipe vector is read as a move. Moves are sent as text commands
 * through Game.Do, and state changes are checked right after the call, before any frame passes.
 */
using UnityEngine;
using Xunit;

// start a run, the four moves, running
public class PlayTests
{
	[Fact]
	public void SwipeRightOnTheMenuStartsARun()
	{
		Game.Run();
		Assert.False(Game.MenuOn("MainMenu"));
		Assert.True(Host.Find("Logic").activeSelf);
		Assert.True(Host.Find("PauseButton").activeSelf);
		Assert.True(Game.Find<Animator>("MissionsHUD").GetBool("showAll"));
		Assert.True(Host.Find("vulcano-loop-1").GetComponent<AudioSource>().isPlaying || Host.Find("vulcano-loop-2").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(RoyState.State.RUN, Game.State);
		// The third argument makes xUnit compare both values rounded to one decimal place.
		Assert.Equal(12, Game.Body.velocity.x, 1);
	}

	[Fact]
	public void SwipeUpJumpsAndLandsAndTheSecondJumpNeedsThePowerUp()
	{
		Game.Run();
		Level.Clear();
		Game.Do("swipe up");
		Assert.Equal(RoyState.State.JUMP, Game.State);
		Host.Seconds(0.3f);
		Assert.True(Game.Roy.transform.position.y > 2);
		// A second swipe in the air without the power-up gives no boost, and the final count shows
		// it is not counted as a jump.
		Game.Do("swipe up");
		Assert.True(Game.Body.velocity.y < 10);
		Host.Seconds(1.5f);
		Assert.Equal(RoyState.State.RUN, Game.State);
		Assert.Equal(1, GameStats.jumps());

		Game.InRoy<Jump>().enableSuperJump();
		Game.Do("swipe up");
		Host.Seconds(0.5f);
		Game.Do("swipe up");
		Assert.True(Game.Body.velocity.y > 15);
	}

	[Fact]
	public void HoldInTheAirFliesAndReleaseStops()
	{
		Game.Run();
		Level.Clear();
		Game.Do("swipe up");
		Host.Seconds(1.5f);
		Assert.Equal(0, GameStats.timeFlying());
		// The single jump above, made without holding, added no flight time. Holding 0.3 seconds
		// into this jump puts Roy in flight with gravityScale 0.1, and release switches him to
		// STOPFLY at once.
		Game.Do("swipe up");
		Host.Seconds(0.3f);
		Game.Do("hold");
		Host.Seconds(0.4f);
		Assert.Equal(RoyState.State.FLY, Game.State);
		Assert.Equal(0.1f, Game.Body.gravityScale);
		Game.Do("release");
		Assert.Equal(RoyState.State.STOPFLY, Game.State);
		Host.Seconds(1.5f);
		Assert.Equal(RoyState.State.RUN, Game.State);
		Assert.True(GameStats.timeFlying() > 0.2f);
	}

	[Fact]
	public void SwipeDownSlidesForItsTimeLongerUnderAnActivatorAndDropsRoyInTheAir()
	{
		Game.Run();
		Level.Clear();
		Game.Do("swipe down");
		Assert.Equal(RoyState.State.SLIDE, Game.State);
		Host.Seconds(0.6f);
		Assert.Equal(RoyState.State.RUN, Game.State);

		Level.Place("Platforms/vulcano/hazard2", 4);
		Host.Seconds(0.3f);
		Game.Do("swipe down");
		Host.Seconds(0.6f);
		// Under hazard2's activator, the slide is still on at 0.6 seconds, although a plain slide
		// has ended by then. It counts as a perfect slide with no trip.
		Assert.Equal(RoyState.State.SLIDE, Game.State);
		Host.Seconds(0.6f);
		Assert.Equal(RoyState.State.RUN, Game.State);
		Assert.Equal(0, GameStats.trips());
		Assert.Equal(1, GameStats.numberOfSlidesPerfect());

		Game.Do("swipe up");
		Host.Seconds(0.2f);
		Game.Do("swipe down");
		// Swiping down 0.2 seconds into a jump raises gravityScale to 7.5, which brings Roy down
		// within half a second.
		Assert.Equal(7.5f, Game.Body.gravityScale);
		Host.Seconds(0.5f);
		Assert.True(Game.Find<roySystemsInterface>("Roy").isGrounded());
	}

	[Fact]
	public void SwipeRightWhileRunningKongs()
	{
		Game.Run();
		Level.Clear();
		Level.Place("Platforms/vulcano/fruit0", -22);
		Game.Do("swipe right");
		Assert.Equal(RoyState.State.FORWARDJUMP, Game.State);
		Assert.True(Game.Roy.GetComponent<Animator>().GetBool("forwardJump"));
		Host.Seconds(0.1f);
		Assert.True(Game.Roy.GetComponent<Animator>().GetBool("kongIt"));
		Host.Seconds(0.5f);
		Assert.Equal(RoyState.State.RUN, Game.State);
		Assert.Equal(0, GameStats.trips());
		Assert.Equal(1, GameStats.numberOfKongsPerfect());
	}

	[Fact]
	public void RunningSpeedsUpPerLevelTimeWhileTheCameraFollowsAndZooms()
	{
		Game.Run();
		GameSpeedSystem speed = Game.Find<GameSpeedSystem>("GameSpeedSystem");
		// The shorter level-up time applies after resetSpeed. After 5 seconds the speed factor is
		// 1.1, so the run speed is 12 × 1.1 = 13.2, and the camera holds 6 ahead of Roy.
		speed.timeToLevelUp = 2;
		speed.resetSpeed();
		Camera camera = Camera.main;
		float size = camera.orthographicSize;
		Host.Seconds(5);
		Assert.Equal(1.1f, speed.getActualSpeed(), 3);
		Assert.Equal(12 * 1.1f, Game.Body.velocity.x, 1);
		Assert.Equal(Game.Roy.transform.position.x + 6, camera.transform.position.x, 1);
		Assert.True(camera.orthographicSize > size);
		Assert.True(GameStats.lastDistanceRan() > 70);
		Assert.Equal(GameStats.lastDistanceRan(), GameStats.getMaxDistanceRun(), 0);

		// With a 0.05-second level-up time, the factor is 1.5 three seconds later.
		speed.timeToLevelUp = 0.05f;
		Host.Seconds(3);
		Assert.Equal(1.5f, speed.getActualSpeed(), 3);
	}
}

// the rules the moves rest on: which moves Roy's state allows, and how a touch becomes a move
public class MoveRuleTests
{
	[Fact]
	public void NoMoveWhileTrippingNoKongInTheAirAndFlightOnlyInTheAir()
	{
		Game.Run();
		Level.Clear();
		Level.Place("Platforms/vulcano/normal1", -14);
		Host.Seconds(0.2f);
		// While tripping, each swipe leaves Roy in TRIP.
		foreach (string swipe in new[] { "swipe down", "swipe up", "swipe right" })
		{
			Game.Do(swipe);
			Assert.Equal(RoyState.State.TRIP, Game.State);
		}
		Host.Seconds(1.5f);
		Assert.Equal(RoyState.State.RUN, Game.State);

		// A hold on the ground does not start a flight: Roy stays grounded and gravityScale stays
		// off the flight value 0.1.
		Game.Do("hold");
		Host.Seconds(0.5f);
		Assert.True(Game.Find<roySystemsInterface>("Roy").isGrounded());
		Assert.NotEqual(0.1f, Game.Body.gravityScale);
		Game.Do("release");
		Host.Seconds(0.2f);
		Game.Do("swipe up");
		Game.Do("swipe right");
		Assert.Equal(RoyState.State.JUMP, Game.State);
	}

	// normal2's ledge stands from 5 to 15 ahead of where it is placed, at y = 3
	[Fact]
	public void RoyRisesThroughALedgeAndLandsOnItFromAbove()
	{
		Game.Run();
		Level.Clear();
		roySystemsInterface roy = Game.Find<roySystemsInterface>("Roy");
		// Placed at 0 and jumped from half a second later, Roy rises through the ledge from below.
		// The loop checks every rising frame that he stays in JUMP and is not grounded.
		Level.Place("Platforms/vulcano/normal2", 0);
		Host.Seconds(0.5f);
		Game.Do("swipe up");
		Host.Seconds(0.1f);
		while (Game.Body.velocity.y > 0)
		{
			Assert.Equal(RoyState.State.JUMP, Game.State);
			Assert.False(roy.isGrounded());
			Host.Frames(1);
		}
		Assert.True(Game.Roy.transform.position.y > 4);
		Host.Seconds(1.5f);
		Level.Place("Platforms/vulcano/normal2", 1);
		Game.Do("swipe up");
		Host.Seconds(0.5f);
		while (!roy.isGrounded())
			Host.Frames(1);
		// One more frame after grounding lets the state turn to RUN. A landing height of 3.5 means
		// Roy stands on the ledge.
		Host.Frames(1);
		Assert.Equal(RoyState.State.RUN, Game.State);
		Assert.Equal(3.5f, Game.Roy.transform.position.y, 1);
	}

	[Fact]
	public void ASwipeGoesByItsLongerSideOnlyPastItsLengthAndOnlyOnceTouchesAreOpen()
	{
		Game.Fresh();
		// Two seconds after launch, touches are not open yet, so the swipe is ignored. At 5
		// seconds, a (15, 0) swipe is still too short to start the run.
		Host.Seconds(2);
		Game.Do("swipe right");
		Assert.False(GameRules.gameStarted());
		Host.Seconds(3);
		Sandbox.Swipe(new Vector3(15, 0, 0));
		Assert.False(GameRules.gameStarted());
		Game.Do("swipe right");
		Assert.True(GameRules.gameStarted());
		// A swipe up right after the run starts leaves Roy in RUN.
		Game.Do("swipe up");
		Assert.Equal(RoyState.State.RUN, Game.State);
		Host.Seconds(1);
		Level.Clear();
		// The longer side decides the direction: (40, 60) reads as up. For (60, -40), |60| >
		// |-40|, so it reads as right, a kong.
		Sandbox.Swipe(new Vector3(40, 60, 0));
		Assert.Equal(RoyState.State.JUMP, Game.State);
		Host.Seconds(1.5f);
		Sandbox.Swipe(new Vector3(60, -40, 0));
		Assert.Equal(RoyState.State.FORWARDJUMP, Game.State);
	}
}
