/*
 * Sets a goal of scoring a number of perfect kongs, counted from activation. activateMission
 * stores the GameStats perfect-kong total plus the objective as a target. The finish check,
 * progress text and completion fraction compare the live total against that stored target.
 */
using UnityEngine;

public class kongPerfectMission : GameMission {
	
	int totalPerfectsNeeded_;
	int objectivePerfects_;
	
	public kongPerfectMission(int perfectsNeeded)
	{
		objectivePerfects_ = perfectsNeeded;
	}
	
	public override void activateMission ()
	{
		int perfects = GameStats.numberOfKongsPerfect();
		// Example: 1 perfect kong so far and an objective of 3 give a target of 4.
		totalPerfectsNeeded_ = perfects + objectivePerfects_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfKongsPerfect() >= totalPerfectsNeeded_;
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-8");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_kong");
	}

	public override string missionText ()
	{
		return "GET "+objectivePerfects_+" PERFECT KONGS!";
	}
	
	public override string missionProgressText ()
	{
		// Target minus objective is the total at activation, so a live total of 3 shows "2/3
		// PERFECT KONGS".
		int perfectsOnMission = GameStats.numberOfKongsPerfect() - (totalPerfectsNeeded_ - objectivePerfects_);
		return perfectsOnMission+"/"+objectivePerfects_ +" PERFECT KONGS";
		
	}
	
	public override float percentageCompleted ()
	{
		// A completed mission reports 1 outright; otherwise 2 of 3 gives about 0.67, kept within
		// 0–1 by the clamp.
		if(completed())
			return 1.0f;
		int perfectsOnMission = GameStats.numberOfKongsPerfect() - (totalPerfectsNeeded_ - objectivePerfects_);
		float current = (float)perfectsOnMission/objectivePerfects_;
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
