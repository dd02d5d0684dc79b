/*
 * Holds the static mission catalogue and the three active mission slots. It draws new missions at
 * random without repeats, counts completions toward levels and persists all of it through
 * GameData. missionsKeeper calls startClass, which builds the catalogue once and then loads and
 * saves state on every call. Gameplay code polls checkCurrentMissions. Each finished mission calls
 * back into missionAccomplished, which bumps the sub-level and saves. After three completions,
 * checkLeveledUp raises the level. Catalogue index 0 is a plain GameMission that serves as an
 * empty slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMissionsKeeper {

	/// <summary>
	/// Catalogue ids of the active missions, one per slot; sized to 3 in loadState.
	/// </summary>
	static int[] currentMissionsId;
	/// <summary>
	/// Ids already drawn and excluded from random selection until the pool is exhausted at a
	/// level-up.
	/// </summary>
	static List<int> alreadyUsedMissions;
	static GameMission[] allMissions;
	
	static int level_;
	static int subLevel_;
	static missionsKeeper instanceOfGOKeeper;
	
	static bool startedOneTime;
	/// <summary>
	/// Stays false until loadState finds GameData loaded; gates checkCurrentMissions.
	/// </summary>
	static bool loaded;
	
	public static void startClass(missionsKeeper keeperGO)
	{
		instanceOfGOKeeper = keeperGO;
		if(!startedOneTime)
		{
			startedOneTime = true;
			level_ = 1;
			alreadyUsedMissions = new List<int>();
			allMissions = new GameMission[31];
			createMissions();
		}
		
		subLevel_ = 0;
		// Stats are reset before loading because activateMission, called inside loadState,
		// snapshots its baseline from the current counters.
		GameStats.resetStats();
		loadState();
		// Saving right after loading writes any freshly drawn missions back to GameData.
		saveState();
	}

	
	static void createMissions()
	{
		//id0 reserved for no previously completed missions
		allMissions[0] = new GameMission();
		
		allMissions[1] = new FruitMission(70);
		allMissions[2] = new FruitMission(120);
		allMissions[3] = new FruitMission(180);
		allMissions[4] = new RingMission(6);
		allMissions[5] = new RingMission(9);
		allMissions[6] = new RingMission(12);
		allMissions[7] = new SpringMission(3);
		allMissions[8] = new SpringMission(6);
		allMissions[9] = new SpringMission(9);
		allMissions[10]= new CrossBridgeMission(1);
		allMissions[11]= new FruitMission(250);
		allMissions[12] = new RingMission(20);
		allMissions[13] = new FlyTimeMission(5.0f);
		allMissions[14] = new FlyTimeMission(10.0f);
		allMissions[15] = new FlyTimeMission(15.0f);
		allMissions[16] = new FruitPerfectMission(5);
		allMissions[17] = new FruitPerfectMission(10);
		allMissions[18] = new FruitPerfectMission(15);
		allMissions[19] = new slidePerfectMission(3);
		allMissions[20] = new slidePerfectMission(6);
		allMissions[21] = new slidePerfectMission(10);
		allMissions[22] = new kongPerfectMission(3);
		allMissions[23] = new kongPerfectMission(6);
		allMissions[24] = new kongPerfectMission(10);
		allMissions[25] = new powerUpCatchMission(2);
		allMissions[26] = new powerUpCatchMission(3);
		allMissions[27] = new powerUpCatchMission(4);
		allMissions[28] = new perfectRunningMission(5.0f);
		allMissions[29] = new perfectRunningMission(10.0f);
		allMissions[30] = new perfectRunningMission(15.0f);
	}
	
	static void allNewMissions()
	{
		for(int i= 0;i<currentMissionsId.Length;i++)
		{
			int newMissionId = getNewMission();
			GameMission gm = allMissions[newMissionId];
			gm.activateMission();
			currentMissionsId[i] = newMissionId;
			alreadyUsedMissions.Add(newMissionId);
		}
	}
	
	public static void completedCurrentMissions()
	{
		for(int i= 0;i<currentMissionsId.Length;i++)
		{
			changeMissionById(i);
		}
	}
	
	/// <summary>
	/// Here id is a slot index, not a catalogue id.
	/// </summary>
	static void changeMissionById(int id)
	{
		int newMissionId = getNewMission();
		GameMission gm = allMissions[newMissionId];
		gm.activateMission();
		currentMissionsId[id] = newMissionId;
		alreadyUsedMissions.Add(newMissionId);
		saveState();
	}
	
	public static void changeMission(GameMission missionToChange)
	{
		int missionId= 0;
		for(int i= 0;i<currentMissionsId.Length;i++)
		{
			int id = currentMissionsId[i];
			GameMission gm = allMissions[id];
			// Slots are matched by mission text; if nothing matches, missionId stays 0 and slot 0
			// is replaced.
			if(gm.missionText() == missionToChange.missionText())
			{
				missionId = i;
			}
		}
		changeMissionById(missionId);
	}
	
	static int getNewMission()
	{
		bool wasUsed = false;
		// The pool holds 30 drawable ids, 1 through 30. Once 30 or more are marked used, the
		// method returns 0, the empty mission.
		bool noMissionsLeft = alreadyUsedMissions.Count >= allMissions.Length-1;
		int missionId=0;
		if(!noMissionsLeft)
		{
			while(!wasUsed)
			{
				// The integer Random.Range excludes its upper bound, giving 1..30. The loop ends
				// as soon as a drawn id is not in the used list.
				missionId = Random.Range(1,allMissions.Length);
				wasUsed = !alreadyUsedMissions.Contains(missionId);
			}
		}
		return missionId;
	}
	
	public static bool checkLeveledUp()
	{
		// Every three accomplished missions raise the level by one. If the pool is used up at that
		// point, the used list is cleared so missions can be drawn again.
		if(subLevel_>=3)
		{
			subLevel_ = 0;
			level_++;
			bool noMissionsLeft = alreadyUsedMissions.Count >= allMissions.Length-1;
			if(noMissionsLeft)
				alreadyUsedMissions = new List<int>();
			saveState();
			return true;
		}
		return false;
	}
	
	public static void checkCurrentMissions()
	{
		// Before a successful loadState, currentMissionsId may be null, so polling is skipped.
		if(!loaded)
			return;
		for(int i= 0;i<currentMissionsId.Length;i++)
		{
			int id = currentMissionsId[i];
			GameMission gm = allMissions[id];
			gm.checkMission();
		}
	}
	
	public static void missionAccomplished(GameMission aMission)
	{
		subLevel_++;
		// Unity's object bool check also treats a destroyed keeper object as absent.
		if(instanceOfGOKeeper)
		{
			string missionText = aMission.missionText();
			instanceOfGOKeeper.missionAccomplished(missionText);
		}
		saveState();
	}
	
	public static string[] textForCurrentMissions()
	{
		string[] missions = new string[3];
		for(int i= 0;i<missions.Length;i++)
		{
			GameMission gm = allMissions[currentMissionsId[i]];
			missions[i] = gm.missionText();
		}
		return missions;
	}

	public static Sprite[] spriteForCurrentMissions()
	{
		Sprite[] sprites = new Sprite[3];
		for(int i= 0;i<sprites.Length;i++)
		{
			GameMission gm = allMissions[currentMissionsId[i]];
			sprites[i] = gm.missionSprite();
		}
		return sprites;
	}
	
	public static GameMission[] currentMissions()
	{
		GameMission[] missions = new GameMission[3];
		for(int i= 0;i<missions.Length;i++)
		{
			GameMission gm = allMissions[currentMissionsId[i]];
			missions[i] = gm;
		}
		return missions;
	}
	
	public static void saveState()
	{
		GameData.setCurrentMissions(currentMissionsId);
		//missionsCompletedOnCurrentMissions
		int[] currentComplete = new int[currentMissionsId.Length];
		for(int i = 0;i<currentMissionsId.Length;i++)
		{
			int currentMissionId = currentMissionsId[i];
			// Each slot stores its id when complete and -1 otherwise, so loadState can restore the
			// finished flags.
			if(isComplete(currentMissionId))
			{
				currentComplete[i] = currentMissionId;
			}else{
				currentComplete[i] = -1;
			}
		}
		GameData.setCompletedCurrentMissions(currentComplete);
		
		//missions that are not selectable
		GameData.setMissionsNotSelectable(alreadyUsedMissions);
		
		//level
		GameData.setLevel(level_);
		
		//sublevel
		GameData.setSubLevel(subLevel_);
	}
	
	public static void loadState()
	{
		
		// Returning here leaves loaded false, which keeps checkCurrentMissions inactive.
		if(!GameData.isLoaded())
		{
			Debug.Log("not loaded");
			return;
		}
		
		currentMissionsId = new int[3];
		if(GameData.serial.currentMissions == null || GameData.serial.currentMissions.Length == 0)
		{
			Debug.Log("load is null");
			// No saved missions exist, so three fresh ones are drawn; level and sub-level keep
			// their current values.
			allNewMissions();
		}else{
			//currentMissions
			for(int i= 0;i<currentMissionsId.Length;i++)
			{
				int id = GameData.serial.currentMissions[i];
				GameMission gm = allMissions[id];
				// Reactivating sets each restored mission's baseline from the current stats, so
				// progress restarts from here.
				gm.activateMission();
				currentMissionsId[i] = id;
				
				if(GameData.serial.currentCompletedMissions != null)
				{
					for(int c = 0;c<GameData.serial.currentCompletedMissions.Length;c++)
					{
						if(id == GameData.serial.currentCompletedMissions[i])
						{
							gm.previouslyCompleted();
						}
					}
				}
			}
			
			//alreadyUsedMissions
			alreadyUsedMissions = new List<int>(GameData.serial.missionsNotSelectable);
			
			//level
			level_ = GameData.serial.level;
			
			//subLevel
			subLevel_ = GameData.serial.sublevel;
		}
		loaded = true;
	}
	
	public static int currentLevel()
	{
		return level_;
	}
	private static bool isComplete(int id)
	{
		return allMissions[id].completed();
	}
}
