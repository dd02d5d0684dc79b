/*
 * Sets a goal of a perfect run lasting a given number of seconds, measured with
 * GameStats.perfectHighestTime. Activation resets the perfect stats and then records the highest
 * time plus the objective as a target. The finish check, progress text and completion fraction
 * compare against that target.
 */
using UnityEngine;

public class perfectRunningMission: GameMission {
	
	float totalFlyTimeNeeded_;
	float objectiveFlyTime_;
	
	public perfectRunningMission(float needed)
	{
		objectiveFlyTime_ = needed;
	}
	
	public override void activateMission ()
	{
		// The reset runs before the read so the baseline is taken afterwards; swapping the two
		// lines would use the pre-reset value.
		GameStats.resetPerfect();
		totalFlyTimeNeeded_ = GameStats.perfectHighestTime + objectiveFlyTime_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.perfectHighestTime >= totalFlyTimeNeeded_;
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-7");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_perfect_run");
	}
	
	public override string missionText ()
	{
		// Rounded to two decimals for display, so 7.456 reads as 7.46.
		return "PERFECT RUN FOR "+System.Math.Round(objectiveFlyTime_,2)+" SECONDS!";
	}
	
	public override string missionProgressText ()
	{
		// Target minus objective is the baseline read at activation, so this is the number of
		// seconds gained since then.
		float secondsFly = GameStats.perfectHighestTime - (totalFlyTimeNeeded_ - objectiveFlyTime_);
		return System.Math.Round(secondsFly,2)+"/"+System.Math.Round(objectiveFlyTime_,2)+" PERFECT SUCCESSFULLY RUN";
		
	}
	
	public override float percentageCompleted ()
	{
		if(completed())
			return 1.0f;
		float secondsFly = GameStats.perfectHighestTime - (totalFlyTimeNeeded_ - objectiveFlyTime_);
		// Both values are float, so 3 of 6 seconds gives 0.5 before clamping.
		float current = (secondsFly/objectiveFlyTime_);
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
