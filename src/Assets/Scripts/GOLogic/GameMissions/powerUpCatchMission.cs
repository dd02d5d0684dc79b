/*
 * Sets a goal of grabbing a number of power-ups after activation. totalFlyTimeNeeded_ holds the
 * target count: the GameStats total at activation plus the objective. The other methods measure
 * the live total against it.
 */
using UnityEngine;

public class powerUpCatchMission : GameMission {
	
	int totalFlyTimeNeeded_;
	int objectivePowerUp_;
	
	public powerUpCatchMission(int needed)
	{
		objectivePowerUp_ = needed;
	}
	
	public override void activateMission ()
	{
		// With 2 grabbed and an objective of 4, the target is 6.
		totalFlyTimeNeeded_ = GameStats.numberOfPowerUpsGrabbed() + objectivePowerUp_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfPowerUpsGrabbed() >= totalFlyTimeNeeded_;
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-6");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_powerup");
	}
	
	public override string missionText ()
	{
		// The values are whole numbers, so rounding to two decimals leaves them unchanged; 3 still
		// prints as 3.
		return "CATCH "+System.Math.Round((double)objectivePowerUp_,2)+" POWER UPS!";
	}
	
	public override string missionProgressText ()
	{
		// Target minus objective is the total at activation, so a live total of 3 shows "1/4".
		int powersGrabbed = GameStats.numberOfPowerUpsGrabbed() - (totalFlyTimeNeeded_ - objectivePowerUp_);
		return System.Math.Round((double)powersGrabbed,2)+"/"+System.Math.Round((double)objectivePowerUp_,2)+" POWER UPS COLLECTED";
		
	}
	
	public override float percentageCompleted ()
	{
		if(completed())
			return 1.0f;
		// The integer difference is stored as a float so the division below is fractional: 1 of 4
		// gives 0.25.
		float secondsFly = GameStats.numberOfPowerUpsGrabbed() - (totalFlyTimeNeeded_ - objectivePowerUp_);
		float current = (secondsFly/objectivePowerUp_);
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
