/*
 * Drives the game from text input. Main starts the sandbox once, then passes each console line to
 * Sandbox.Run and prints any non-empty answer until input ends. Start seeds the random generator
 * from RUNROY_SEED and loads the registered scene. Run maps each command word to a simulated
 * gesture, a reflective method call, a time advance or a status report. Gesture commands, and
 * presses that find a method, then run one Host frame so the scripts react before the next line is
 * read. Status reads live objects through Host and GameRules and builds a multi-line report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the game on the Unity stand-in, as Unity would play the scene, and reads typed commands.
public static class Program
{
	public static void Main()
	{
		Sandbox.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Sandbox.Run(line);
			if (output.Length > 0)
				Console.WriteLine(output);
		}
	}
}

public static class Sandbox
{
	/// <summary>
	/// Menus count as shown in Status only while they are active and their Animator's "on" bool is
	/// true.
	/// </summary>
	static readonly string[] Menus = { "MainMenu", "MissionMenu", "SettingsMenu", "EquipmentMenu", "FruitBank", "ScoreMenu", "EndMenu", "PauseMenu" };
	/// <summary>
	/// Panels count as shown just by being active in the hierarchy, with no Animator check.
	/// </summary>
	static readonly string[] Panels = { "PauseButton", "TutorialPauseButton", "TutorialPauseMenu", "ElementInfo", "credits", "Treasure", "records" };
	/// <summary>
	/// Objects whose child Text values Status prints, each one filtered through Shown.
	/// </summary>
	static readonly string[] Texts = { "TutorialMessenger", "Bonus", "PowerUpMessage", "records", "ScoreMenu", "ElementInfo", "FruitBank", "EndMenu", "MissionMenu", "PauseMenu" };

	public static void Start()
	{
		string seed = Environment.GetEnvironmentVariable("RUNROY_SEED");
		// A missing or empty RUNROY_SEED falls back to seed 1, so a run with no seed starts from
		// the same random state each time.
		RoyScene.Register(string.IsNullOrEmpty(seed) ? 1 : int.Parse(seed));
		Application.LoadLevel(RoyScene.Name);
	}

	// runs one command line; answers what it prints
	public static string Run(string line)
	{
		// Repeated spaces are dropped, so "press  A  b" gives three words, and a blank line
		// answers nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		switch (words[0])
		{
			// Parsed with the invariant culture, so "0.5" reads the same whatever the machine's
			// locale.
			case "wait": Host.Seconds(float.Parse(words[1], CultureInfo.InvariantCulture)); return "";
			case "status": return Status();
			// "up" moves 100 units up and "down" moves 100 units down; any other word moves 100
			// units to the right.
			case "swipe": Swipe(words[1] == "up" ? new Vector3(0, 100, 0) : words[1] == "down" ? new Vector3(0, -100, 0) : new Vector3(100, 0, 0)); return "";
			// The gesture is fired directly on RoyTouch, and one frame runs so its handlers see
			// it.
			case "hold": Touch().GetComponent<LongPressGesture>().LongPress(); Host.Frames(1); return "";
			case "release": Touch().GetComponent<ReleaseGesture>().Release(); Host.Frames(1); return "";
			// The second and third words name the object and the method; a fourth word, if
			// present, becomes the single argument.
			case "press": return Press(words[1], words[2], words.Length > 3 ? words[3] : null);
			default: return "unknown command: " + words[0];
		}
	}

	static GameObject Touch()
	{
		return Host.Find("RoyTouch");
	}

	public static void Swipe(Vector3 delta)
	{
		// A swipe is a Began state, one Move by the delta, and an Ended state, in that order,
		// followed by one frame.
		TransformGesture gesture = Touch().GetComponent<TransformGesture>();
		gesture.SetState(Gesture.GestureState.Began);
		gesture.Move(delta);
		gesture.SetState(Gesture.GestureState.Ended);
		Host.Frames(1);
	}

	// a button's On Click: the public method of the named object's component that has it; what it throws is printed, as the loop prints it
	public static string Press(string objectName, string methodName, string argument)
	{
		GameObject target = Host.Find(objectName);
		if (target == null)
			return "no object " + objectName;
		foreach (Component component in target.GetComponents<Component>())
		{
			// Components are tried in GetComponents order, and the first public method with that
			// name and the right parameter count (0 or 1) is used.
			MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
			if (method == null)
				continue;
			// The text argument is converted to the parameter's type, so "3" becomes an int and
			// "0.5" a float read with a point decimal.
			object[] arguments = argument == null ? new object[0] : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			// A static method is invoked with a null instance. One frame follows so any changes
			// the call makes show up before the answer.
			Host.Run(() => method.Invoke(method.IsStatic ? null : component, arguments));
			Host.Frames(1);
			return "";
		}
		return "no method " + methodName + " on " + objectName;
	}

	public static RoyState.State? RoyState()
	{
		// Yields null when Roy or his RoyState is absent, and Status prints that as WAITING.
		RoyState state = GameRules.roy() == null ? null : GameRules.roy().GetComponentInChildren<RoyState>();
		return state == null ? (RoyState.State?)null : state.getCurrentState();
	}

	public static string Status()
	{
		List<string> lines = new List<string>();
		lines.Add(F("time {0:0.00}", Time.time));
		GameObject roy = GameRules.roy();
		if (roy != null)
		{
			Rigidbody2D body = roy.GetComponent<Rigidbody2D>();
			lines.Add(F("roy {0} x={1:0.00} y={2:0.00} velocity=({3:0.00}, {4:0.00}) grounded={5}", RoyState()?.ToString() ?? "WAITING",
				roy.transform.position.x, roy.transform.position.y, body.velocity.x, body.velocity.y, roy.GetComponent<roySystemsInterface>().isGrounded()));
		}
		lines.Add(F("bananas {0} score {1} distance {2:0.0} best {3:0.0}", GameData.getBananas(), GameStats.lastScore(), GameStats.lastDistanceRan(), GameStats.getMaxDistanceRun()));
		foreach (GameMission mission in GameMissionsKeeper.currentMissions())
			lines.Add(F("mission {0} | {1} | {2:0}%{3}", mission.missionText(), mission.missionProgressText(), mission.percentageCompleted() * 100, mission.completed() ? " done" : ""));
		// Includes inactive loaders, and any enabled one replaces "tutorial" or "none". If several
		// are enabled, the last one found wins.
		string scenario = GameRules.activeTutorial() ? "tutorial" : "none";
		foreach (PlatformSpawnLoader loader in Host.Find("Spawners").GetComponentsInChildren<PlatformSpawnLoader>(true))
			if (loader.enabled)
				scenario = loader.gameObject.name;
		// Lists the object names of every AudioSource under Music that is playing, inactive ones
		// included in the search.
		lines.Add("scenario " + scenario + (SoundManager.isSoundEnabled() ? " sound on" : " sound off") + " music " + Join(Host.Find("Music").GetComponentsInChildren<AudioSource>(true).Where(s => s.isPlaying).Select(s => s.gameObject.name)));
		lines.Add("menus " + Join(Menus.Where(m => On(m)).Concat(Panels.Where(p => Host.Find(p) != null && Host.Find(p).activeInHierarchy))));
		// Each shown object contributes its non-empty child texts joined by " | ", and the objects
		// themselves are separated by "; ".
		lines.Add("texts " + Join(Texts.Where(Shown).Select(n => n + ": " + Join(Host.Find(n).GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t != ""), " | ")), "; "));
		return string.Join("\n", lines);
	}

	// a text is on screen while its menu is on, or its panel is active; a power-up's message while the power-up lasts
	static bool Shown(string name)
	{
		GameObject shown = Host.Find(name);
		// The power-up text is judged by the PowerUpTransition Animator's "on" bool, not by its
		// own object.
		if (name == "PowerUpMessage")
			return Host.Find("PowerUpTransition").GetComponent<Animator>().GetBool("on");
		// Objects with an Animator must pass On; objects without one only need to be active.
		return shown != null && (shown.GetComponent<Animator>() == null ? shown.activeInHierarchy : On(name));
	}

	static bool On(string name)
	{
		GameObject menu = Host.Find(name);
		// Expects an Animator on the object; the object must be active and the "on" bool must be
		// true.
		return menu != null && menu.activeInHierarchy && menu.GetComponent<Animator>().GetBool("on");
	}

	static string Join(IEnumerable<string> items, string separator = ", ")
	{
		string joined = string.Join(separator, items);
		// An empty join prints "-", so every status line still ends in a value.
		return joined.Length == 0 ? "-" : joined;
	}

	static string F(string format, params object[] values)
	{
		// The invariant culture keeps a point as the decimal sign in every number printed.
		return string.Format(CultureInfo.InvariantCulture, format, values);
	}
}
