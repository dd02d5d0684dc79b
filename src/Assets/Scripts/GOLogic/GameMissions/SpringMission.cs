/*
 * Sets a goal of jumping on a number of springs after the mission starts. activateMission stores
 * the current GameStats spring total plus the objective as the target. The other queries measure
 * springs used since activation against that target, so the target stays zero until activation.
 */
using UnityEngine;

public class SpringMission : GameMission {
	int totalSpringsNeeded_;
	int objectiveSprings_;
	
	public SpringMission(int needed)
	{
		objectiveSprings_ = needed;
	}
	
	public override void activateMission ()
	{
		int currentSpringsUsed = GameStats.numberOfSpringsUsed();
		// With 2 springs used and an objective of 4, the target is 6.
		totalSpringsNeeded_ = currentSpringsUsed+objectiveSprings_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfSpringsUsed() >= totalSpringsNeeded_;
	}
	
	public override string missionText ()
	{
		return "JUMP ON "+objectiveSprings_+" SPRINGS!";
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-4");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_spring");
	}
	
	public override string missionProgressText ()
	{
		// Target minus objective restores the activation total of 2, so a live total of 5 shows
		// "3/4 SPRINGS USED".
		int numberSpringsUsed = GameStats.numberOfSpringsUsed() - (totalSpringsNeeded_-objectiveSprings_);
		return numberSpringsUsed+"/"+objectiveSprings_+" SPRINGS USED";	
	}
	
	public override float percentageCompleted ()
	{
		if(completed())
			return 1.0f;
		int numberSpringsUsed = GameStats.numberOfSpringsUsed() - (totalSpringsNeeded_-objectiveSprings_);
		// The cast to float keeps the fraction: 3 of 4 gives 0.75, clamped to 0–1.
		float current = (float)numberSpringsUsed/objectiveSprings_;
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
