/*
 * Tests for mission progress and rewards, pause, settings, the shop, high scores, the missions
 * menu and save data. Each fact drives the game through the Game and Host helpers: it starts a
 * fresh or running game, presses named buttons, places level pieces and advances simulated time,
 * then checks GameData, GameMissionsKeeper and the visible menus. Several facts set state, call
 * Relaunch and check again, which is how they test that state lasts across launches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// missions and rewards, pause, settings, the shop, high scores, the missions menu, save data
public class ProgressTests
{
	/// <summary>
	/// Searches the named parent's children, including inactive ones, for a Text whose object has
	/// this name; First throws if there is none.
	/// </summary>
	static string Text(string parent, string name) => Host.Find(parent).GetComponentsInChildren<Text>(true).First(t => t.gameObject.name == name).text;
	/// <summary>
	/// A missing object counts as inactive, the same as one disabled in the hierarchy.
	/// </summary>
	static bool Active(string name) => Host.Find(name) != null && Host.Find(name).activeInHierarchy;

	// a run on a save whose current missions are these, on the start ground with no platforms
	static void RunWithMissions(params int[] ids)
	{
		Game.Fresh();
		GameData.setCurrentMissions(ids);
		GameData.setMissionsNotSelectable(new List<int>(ids));
		// Save comes before Relaunch so the relaunched game loads these missions from the save.
		GameData.Save();
		Game.Relaunch();
		Game.Play();
		// Clear runs after Play, once the run has begun, so the run has no platforms ahead until
		// the fact places its own.
		Level.Clear();
	}

	[Fact]
	public void ThreeMissionsDoneInARunLevelUpAtTheEndMenuWithNewMissionsAndAPrize()
	{
		RunWithMissions(4, 10, 25);
		Level.Place("Platforms/vulcano/lane1", 2, -2.5f);
		Host.Seconds(2.2f);
		Level.Place("Platforms/vulcano/lane1", 2, -2.5f);
		Host.Seconds(2.2f);
		// After two lane platforms the HUD animator shows one mission done.
		Assert.True(Game.Find<Animator>("MissionsHUD").GetBool("one"));
		Level.Place("Platforms/vulcano/hazard1", -8);
		Level.Place("Platforms/powerUp/DOUBLEJUMP", 0);
		Host.Seconds(1.5f);
		Level.Place("Platforms/powerUp/MAGNET", -9);
		Host.Seconds(0.5f);
		// By this point all three current missions report completed, so the HUD's three flag is
		// set.
		Assert.All(GameMissionsKeeper.currentMissions(), m => Assert.True(m.completed()));
		Assert.True(Game.Find<Animator>("MissionsHUD").GetBool("three"));

		Game.Find<roySystemsInterface>("Roy").killRoy(KillRoy.DeathType.SPIKES);
		// Eight seconds after the death is long enough to reach the end menu, where the level goes
		// up and a new set of missions is drawn.
		Host.Seconds(8);
		Assert.Equal(2, GameMissionsKeeper.currentLevel());
		Assert.All(GameMissionsKeeper.currentMissions(), m => Assert.False(m.completed()));
		Assert.True(Game.Find<Animator>("Treasure").GetBool("on"));
		Assert.Contains(new[] { "hat-jamaican", "hat-miranda", "mask-luchador" }, GameData.hasUnlocked);
		// The new mission texts are kept so the next check can show that the relaunch loads the
		// saved set rather than drawing another.
		string[] missions = GameMissionsKeeper.textForCurrentMissions();

		Game.Relaunch();
		Host.Frames(1);
		Assert.Equal(2, GameMissionsKeeper.currentLevel());
		Assert.Equal(missions, GameMissionsKeeper.textForCurrentMissions());
	}

	[Fact]
	public void NewMissionsAreNoRepeatsUntilAllAreUsed()
	{
		Game.Fresh();
		Host.Frames(1);
		HashSet<string> seen = new HashSet<string>(GameMissionsKeeper.textForCurrentMissions());
		for (int i = 0; i < 9; i++)
		{
			// Each completion replaces all three missions, and seen.Add returns false on any
			// repeat.
			GameMissionsKeeper.completedCurrentMissions();
			foreach (string mission in GameMissionsKeeper.textForCurrentMissions())
				Assert.True(seen.Add(mission), mission + " came twice");
		}
		// The first set plus nine more sets of three gives 3 + 9 × 3 = 30 different missions.
		Assert.Equal(30, seen.Count);
	}

	[Fact]
	public void ASavedMissionStateLoadsWithItsCompletedMissions()
	{
		RunWithMissions(10, 1, 4);
		Level.Place("Platforms/vulcano/hazard1", -8);
		Host.Seconds(1.5f);
		// The hazard completes only the first mission, so the saved state should be one done and
		// two open.
		Assert.True(GameMissionsKeeper.currentMissions()[0].completed());
		Game.Find<roySystemsInterface>("Roy").killRoy(KillRoy.DeathType.DROWN);
		// Relaunching right after the death, with no end menu, must still keep the partial
		// progress.
		Game.Relaunch();
		Host.Seconds(5);
		Assert.Equal(new[] { true, false, false }, GameMissionsKeeper.currentMissions().Select(m => m.completed()));
		Game.Do("press MissionMenu toggleMissions true");
		Assert.True(Game.MenuOn("MissionMenu"));
		Assert.Equal("CROSS 1 BRIDGE!", Text("MissionMenu", "mission0"));
		Assert.True(Active("check0"));
		Assert.False(Active("check1"));
		// An x scale of 1 is a full progress bar for the completed mission.
		Assert.Equal(1, Host.Find("bar0").transform.localScale.x);
		// The same button closes the menu.
		Game.Do("press MissionMenu toggleMissions true");
		Assert.False(Game.MenuOn("MissionMenu"));
	}

	[Fact]
	public void PauseStopsTimeShowsTheProgressAndResumeGivesItBack()
	{
		Game.Run();
		Game.Do("press PauseButton pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameRules.paused());
		Assert.True(Game.MenuOn("PauseMenu"));
		Assert.EndsWith(" Mts.", Text("MissionProgress", "distance"));
		float x = Game.Roy.transform.position.x;
		Host.Seconds(1);
		// With a time scale of 0, Roy does not move during the simulated second.
		Assert.Equal(x, Game.Roy.transform.position.x);
		Game.Do("press PauseButton toggleSound");
		Assert.False(SoundManager.isSoundEnabled());
		Game.Do("press PauseButton pause");
		Assert.Equal(1, Time.timeScale);
		Host.Seconds(1);
		// After resuming, Roy covers more than 5 units in one second.
		Assert.True(Game.Roy.transform.position.x > x + 5);
		Game.Do("press PauseButton resetIt false");
		Host.Seconds(5);
		// resetIt goes back to the main menu without starting a run.
		Assert.False(GameRules.gameStarted());
		Assert.True(Game.MenuOn("MainMenu"));
	}

	[Fact]
	public void SettingsOpenAndCloseMuteShowCreditsOpenTheAddressAndRestartTheTutorial()
	{
		Game.Fresh();
		Host.Seconds(5);
		Game.Do("press SettingsMenu toggleSettings");
		Assert.True(Game.MenuOn("SettingsMenu"));
		Assert.False(Game.MenuOn("MainMenu"));
		Game.Do("swipe right");
		// A right swipe while settings are open does not start a run, while the same swipe after
		// closing does.
		Assert.False(GameRules.gameStarted());
		Game.Do("press SettingsMenu toggleSound");
		// Muting sets the listener volume to 0 and switches the button sprite; the second press
		// sets the volume back to 1.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("soundOff", Game.Find<Image>("soundButton").sprite.name);
		Game.Do("press SettingsMenu toggleSound");
		Assert.Equal(1, AudioListener.volume);
		Game.Do("press SettingsMenu openCredits");
		Assert.True(Active("credits"));
		Game.Do("press SettingsMenu closeCredits");
		Assert.False(Active("credits"));
		// Game.Output captures what the press writes, which must contain the address passed to
		// OpenURL.
		Assert.Contains("http://example.org/roy", Game.Output(() => Game.Do("press SettingsMenu OpenURL http://example.org/roy")));
		Game.Do("press SettingsMenu toggleSettings");
		Assert.True(Game.MenuOn("MainMenu"));
		Game.Do("swipe right");
		Assert.True(GameRules.gameStarted());

		Game.Do("press PauseButton pause");
		Game.Relaunch();
		Host.Seconds(5);
		Game.Do("press SettingsMenu restartTutorial");
		Host.Seconds(5);
		Assert.True(GameRules.activeTutorial());
		Assert.True(GameRules.gameStarted());
		// The pause before the relaunch set the time scale to 0, so this checks that restarting
		// the tutorial runs at normal speed.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheShopSellsAnItemForBananasAndTheLookComesBackOnTheNextLaunch()
	{
		Game.Fresh();
		GameData.setBananas(220);
		Host.Seconds(5);
		Game.Do("press EquipmentMenu openMenu");
		Assert.True(Game.MenuOn("EquipmentMenu"));
		Game.Do("press EquipmentMenu changeTab mask");
		Assert.True(Active("mask-ninja"));
		// Each tab shows only the items of its own part.
		Assert.False(Active("hat-classy"));
		Game.Do("press EquipmentMenu changeTab hat");
		Game.Do("press hat-classy touchButton");
		Assert.True(Active("buyable"));
		Assert.Equal("x 50", Text("buyable", "price"));
		Game.Do("press EquipmentMenu selectOpenItem");
		Game.Do("press hat-rapper touchButton");
		Game.Do("press EquipmentMenu selectOpenItem");
		Assert.True(GameData.hasBought("hat-classy") && GameData.hasBought("hat-rapper"));
		// 220 bananas less 50 for the classy hat leaves 170, and 20 left means the rapper hat cost
		// 150.
		Assert.Equal(20, GameData.getBananas());
		Assert.True(Host.Find("hat").activeSelf);
		Assert.Equal("hat-rapper", Game.InRoy<royEquipment>().actualHat());

		Game.Relaunch();
		Host.Seconds(5);
		Assert.Equal(20, GameData.getBananas());
		Assert.Equal("hat-rapper", Game.InRoy<royEquipment>().actualHat());
		// An owned item shows "yours!" instead of a price.
		Assert.Equal("yours!", Text("hat-classy", "price"));
		Game.Do("press EquipmentMenu openMenu");
		Game.Do("press hat-classy touchButton");
		Assert.True(Active("usable"));
		Game.Do("press EquipmentMenu selectOpenItem");
		// Selecting an owned item wears it and costs nothing.
		Assert.Equal(20, GameData.getBananas());
		Game.Relaunch();
		Host.Seconds(1);
		Assert.True(Host.Find("hat").activeSelf);
		// The last hat worn is what Roy has on at the next launch.
		Assert.Equal("hat-classy", Game.InRoy<royEquipment>().actualHat());
	}

	[Fact]
	public void TooFewBananasBuyNothingAndOpenTheFruitBankAndLockedItemsCantBeBought()
	{
		Game.Fresh();
		Host.Seconds(5);
		Game.Do("press EquipmentMenu openMenu");
		Game.Do("press hat-rapper touchButton");
		Game.Do("press EquipmentMenu selectOpenItem");
		Assert.False(GameData.hasBought("hat-rapper"));
		// A fresh save has no bananas, so trying to buy opens the fruit bank instead.
		Assert.True(Game.MenuOn("FruitBank"));
		Assert.Equal("0", Text("FruitBank", "bananas"));

		GameData.setBananas(1000);
		Game.Do("press hat-mvk touchButton");
		// hat-mvk shows no buy panel even with 1000 bananas, and selecting it takes nothing.
		Assert.False(Active("buyable"));
		Game.Do("press EquipmentMenu selectOpenItem");
		Assert.False(GameData.hasBought("hat-mvk"));
		Assert.Equal(1000, GameData.getBananas());
	}

	[Fact]
	public void TheScoreMenuShowsTheTopFiveInOrderWithANewBestRun()
	{
		Game.Fresh();
		foreach (int points in new[] { 3, 12, 7, 20 })
			GameData.setPoints("ROY", points);
		Host.Seconds(5);
		Game.Do("press ScoreMenu open");
		Assert.True(Game.MenuOn("ScoreMenu"));
		string[] rows = Enumerable.Range(0, 5).Select(i => Text("position" + i, "name") + " " + Text("position" + i, "points")).ToArray();
		// The saved scores 3, 12, 7 and 20 merge with the default entries 10, 9 and 8, so 20 and
		// 12 rank first and 7 and 3 fall out of the top five.
		Assert.Equal(new[] { "ROY 20", "ROY 12", "Fleet 10", "Springsteen 9", "Bowie 8" }, rows);
		Game.Do("press ScoreMenu close");
		Assert.True(Game.MenuOn("MainMenu"));
	}

	[Fact]
	public void SavedDataComesBackOnTheNextLaunchAndEraseClearsIt()
	{
		Game.Fresh();
		GameData.setBananas(40);
		GameData.setBoughtItem("mask-ninja", true);
		GameData.setLastLook("mask-ninja", royEquipment.EquipmentPart.MASK);
		GameData.setMaxFruitCombo(7);
		GameData.setLevel(3);
		GameData.Save();
		Game.Relaunch();
		Host.Seconds(5);
		Assert.Equal(40, GameData.getBananas());
		Assert.Equal(3, GameMissionsKeeper.currentLevel());
		Assert.Equal(7, GameStats.getMaxFruitCombo());
		// The saved mask look is worn again on launch.
		Assert.True(Host.Find("mask").activeSelf);
		Assert.Equal("Version 1.0", Game.Find<Text>("Debug").text);

		Game.Do("press Erase erase");
		Game.Relaunch();
		Host.Seconds(1);
		Assert.Equal(0, GameData.getBananas());
		Assert.Equal(0, GameStats.getMaxFruitCombo());
		Assert.False(GameData.hasBought("mask-ninja"));
		Assert.False(Host.Find("mask").activeSelf);
		// After erase, the relaunch loads nothing back, and the debug line reports the save
		// version mismatch.
		Assert.Equal("Save version(UNKNOWN) differs from actual version(1.0)", Game.Find<Text>("Debug").text);
	}
}
