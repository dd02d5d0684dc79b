using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game on the stand-in, as the start plays it: the tests build the same scene.
public static class Game
{
	/// <summary>
	/// Runs once when the test assembly loads, before any test. The process id in the folder name
	/// keeps two test runs at once apart.
	/// </summary>
	[ModuleInitializer]
	internal static void UseTemporaryDataFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "runroy-tests-" + Environment.ProcessId);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
	}

	// a first launch on an empty save; tutorialDone: the tutorial was played before
	public static void Fresh(bool tutorialDone = true)
	{
		GameData.EraseSavedData();
		PlayerPrefs.SetInt("onTutorial", tutorialDone ? 1 : 0);
		Relaunch();
	}

	// the app starts again on what is saved, its missions made anew as in a new process
	public static void Relaunch()
	{
		Host.Reset();
		// This static outlives a test within one process, so it is set back here or missions would
		// not start again as on a new launch.
		typeof(GameMissionsKeeper).GetField("startedOneTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		GameData.Load();
		GameRules.setOnTutorial(false);
		GameRules.setRepeatTutorial(false);
		GameRules.setPlayAgain(false);
		RoyScene.Register(1);
		GameRules.resetGame();
	}

	// past the intro, swipe right on the main menu: Roy runs
	public static void Run()
	{
		Fresh();
		Play();
	}

	public static void Play()
	{
		// Swipes during the intro are ignored: a swipe right at 2 s does not start a run
		// (MoveRuleTests), so wait past it.
		Host.Seconds(5);
		Game.Do("swipe right");
		Host.Seconds(1.5f);
	}

	public static void Do(string command)
	{
		Sandbox.Run(command);
	}

	// what the game prints while it does the action
	public static string Output(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		// Console.Out is put back even when the action throws, or later tests would write into
		// this writer.
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static RoyState.State State => Sandbox.RoyState().Value;
	public static GameObject Roy => GameRules.roy();
	public static Rigidbody2D Body => Roy.GetComponent<Rigidbody2D>();
	public static T Find<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();
	public static T InRoy<T>() where T : Component => Roy.GetComponentInChildren<T>(true);
	/// <summary>
	/// A menu not in the scene counts as off instead of throwing on the null.
	/// </summary>
	public static bool MenuOn(string name) => Host.Find(name) != null && Find<Animator>(name).GetBool("on");
}

public static class Level
{
	// stops the spawning and takes the spawned platforms away: Roy runs on the start ground
	public static void Clear()
	{
		Game.Find<PlatformSpawnLoader>("vulcano").enabled = false;
		foreach (GameObject platform in Host.Objects)
			if (platform.GetComponent<PlatformData>() != null)
				platform.SetActive(false);
	}

	// a platform prefab put in Roy's way, dx ahead of him
	public static GameObject Place(string path, float dx, float y = 0)
	{
		return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path), new Vector3(Game.Roy.transform.position.x + dx, y, 0), Quaternion.identity);
	}
}
