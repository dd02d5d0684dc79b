/*
 * Sets a bridge-crossing goal that counts only from the moment the mission starts. activateMission
 * stores a target equal to the global bridge count plus the objective. The finish check, progress
 * text and completion fraction then compare the live GameStats count against that target.
 * activateMission must run first, because until then the target is zero.
 */
using UnityEngine;

public class CrossBridgeMission : GameMission {
	
	int totalBridgesNeeded_;
	int objectiveBridges_;
	
	public CrossBridgeMission(int needed)
	{
		objectiveBridges_ = needed;
	}
	
	public override void activateMission ()
	{
		int bridgesCrossed = GameStats.numberOfBridgesCrossed();
		// Example: 12 bridges already crossed and an objective of 3 give a target of 15.
		totalBridgesNeeded_ = bridgesCrossed + objectiveBridges_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfBridgesCrossed() >= totalBridgesNeeded_;
	}
	
	public override string missionText ()
	{
		string bridgeWord = " BRIDGE";
		// Only counts above one are plural, so 1 reads "CROSS 1 BRIDGE!" and 3 reads "CROSS 3
		// BRIDGES!".
		if(objectiveBridges_>1)
		{
			bridgeWord += "S";
		}
		return "CROSS "+ objectiveBridges_+bridgeWord+"!";
	}
	
	public override string missionProgressText ()
	{
		// Target minus objective gives back the count at activation, so this is the number crossed
		// since then; a live count of 14, with target 15 and objective 3, shows "2/3".
		int bridgesOnMission = GameStats.numberOfBridgesCrossed() - (totalBridgesNeeded_-objectiveBridges_);
		return bridgesOnMission+"/"+objectiveBridges_+" BRIDGES CROSSED";
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-5");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_bridge");
	}
	
	public override float percentageCompleted ()
	{
		if(completed())
			return 1.0f;
		int bridgesOnMission = GameStats.numberOfBridgesCrossed() - (totalBridgesNeeded_-objectiveBridges_);
		float current = (float)bridgesOnMission/objectiveBridges_;
		// Clamping keeps the fraction between 0 and 1 even if the count passes the objective.
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
