/*
 * Tracks a mission to get a set number of perfect slides, counted from activation. activateMission
 * adds the objective to the current GameStats count to form a target. Progress is the current
 * count minus the baseline that was stored at activation. For example, 4 slides at activation with
 * an objective of 6 gives a target of 10. At 6 slides, progress reads 2/6, about 0.33.
 */
using UnityEngine;

public class slidePerfectMission : GameMission {
	
	int totalPerfectsNeeded_;
	int objectivePerfects_;
	
	public slidePerfectMission(int perfectsNeeded)
	{
		objectivePerfects_ = perfectsNeeded;
	}
	
	public override void activateMission ()
	{
		int perfects = GameStats.numberOfSlidesPerfect();
		totalPerfectsNeeded_ = perfects + objectivePerfects_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfSlidesPerfect() >= totalPerfectsNeeded_;
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-10");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_slide");
	}
	
	public override string missionText ()
	{
		return "GET "+objectivePerfects_+" PERFECT SLIDES!";
	}
	
	public override string missionProgressText ()
	{
		int perfectsOnMission = GameStats.numberOfSlidesPerfect() - (totalPerfectsNeeded_ - objectivePerfects_);
		return perfectsOnMission+"/"+objectivePerfects_ +" PERFECT SLIDES";
		
	}
	
	public override float percentageCompleted ()
	{
		if(completed())
			return 1.0f;
		int perfectsOnMission = GameStats.numberOfSlidesPerfect() - (totalPerfectsNeeded_ - objectivePerfects_);
		// Both operands are cast to float; integer division would turn 2/6 into 0.
		float current = (float)perfectsOnMission/(float)objectivePerfects_;
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
