/*
 * Tracks a mission to spend a set number of seconds flying, counted from the moment the mission is
 * activated. activateMission turns the running total from GameStats.timeFlying into a target. The
 * finish check and the progress methods compare the live total against that target. For example,
 * with 12 s already flown and an objective of 5, the target is 17. At 14.5 s the progress reads
 * 2.5/5 and the fraction is 0.5.
 */
using UnityEngine;

public class FlyTimeMission : GameMission {
	
	/// <summary>
	/// Absolute fly-time total at which the mission finishes; it is only meaningful after
	/// activateMission.
	/// </summary>
	float totalFlyTimeNeeded_;
	float objectiveFlyTime_;
	
	public FlyTimeMission(float needed)
	{
		objectiveFlyTime_ = needed;
	}
	
	public override void activateMission ()
	{
		float flyTime = GameStats.timeFlying();
		totalFlyTimeNeeded_ = flyTime + objectiveFlyTime_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.timeFlying() >= totalFlyTimeNeeded_;
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-3");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_jetpack2");
	}
	
	public override string missionText ()
	{
		return "SPEND "+System.Math.Round(objectiveFlyTime_,2)+" SECONDS FLYING!";
	}
	
	public override string missionProgressText ()
	{
		// The target minus the objective gives the baseline taken at activation, so this is the
		// time flown since then.
		float secondsFly = GameStats.timeFlying() - (totalFlyTimeNeeded_ - objectiveFlyTime_);
		return System.Math.Round(secondsFly,2)+"/"+System.Math.Round(objectiveFlyTime_,2)+" SECONDS FLOWN";
	}
	
	public override float percentageCompleted ()
	{
		// A mission restored as completed reports full progress even when the fly-time counters
		// have been reset.
		if(completed())
			return 1.0f;
		float secondsFly = GameStats.timeFlying() - (totalFlyTimeNeeded_ - objectiveFlyTime_);
		float current = (secondsFly/objectiveFlyTime_);
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
