/*
 * Sets a goal of catching a number of fruits perfectly, counted from activation. activateMission
 * stores the current perfect-catch total plus the objective. The finish check, progress text and
 * completion fraction all compare the live GameStats total against that stored target.
 */
using UnityEngine;

public class FruitPerfectMission : GameMission {
	
	int totalPerfectsNeeded_;
	int objectivePerfects_;
	
	public FruitPerfectMission(int perfectsNeeded)
	{
		objectivePerfects_ = perfectsNeeded;
	}
	
	public override void activateMission ()
	{
		int perfects = GameStats.numberOfFruitsPerfect();
		// With 4 perfects already and an objective of 5, the target is 9.
		totalPerfectsNeeded_ = perfects+objectivePerfects_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfFruitsPerfect() >= totalPerfectsNeeded_;
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-9");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_fruit");
	}
	
	public override string missionText ()
	{
		return "GET "+objectivePerfects_+" PERFECTS CATCHING FRUITS!";
	}
	
	public override string missionProgressText ()
	{
		// Target minus objective is the 4 counted at activation, so a live total of 7 shows "3/5
		// PERFECTS GOT".
		int perfectsOnMission = GameStats.numberOfFruitsPerfect() - (totalPerfectsNeeded_ - objectivePerfects_);
		return perfectsOnMission+"/"+objectivePerfects_ +" PERFECTS GOT";
		
	}
	
	public override float percentageCompleted ()
	{
		// A completed mission reports 1 outright; otherwise 3 of 5 gives 0.6.
		if(completed())
			return 1.0f;
		int perfectsOnMission = GameStats.numberOfFruitsPerfect() - (totalPerfectsNeeded_ - objectivePerfects_);
		float current = (float)perfectsOnMission/objectivePerfects_;
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
