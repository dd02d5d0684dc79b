/*
 * Sets a goal of passing through a number of rings, counted from activation. The target is the
 * GameStats ring total at activation plus the objective. The finish check, progress text and
 * completion fraction read the live total against it, so activateMission has to be called before
 * them.
 */
using UnityEngine;

public class RingMission : GameMission {
	int totalRingsNeeded_;
	int objectiveRings_;
	
	public RingMission(int ringsNeeded)
	{
		objectiveRings_ = ringsNeeded;
	}
	
	public override void activateMission ()
	{
		int currentringsPassed = GameStats.numberOfRingsGrabbed();
		// Example: 8 rings already grabbed and an objective of 5 give a target of 13.
		totalRingsNeeded_ = currentringsPassed+objectiveRings_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfRingsGrabbed() >= totalRingsNeeded_;
	}
	
	public override string missionText ()
	{
		return "PASS THROUGH "+objectiveRings_+" RINGS!";
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-2");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_ring2");
	}
	
	public override string missionProgressText ()
	{
		// Target minus objective is the total at activation, so 11 grabbed now shows "3/5".
		int ringsOnMission = GameStats.numberOfRingsGrabbed() - (totalRingsNeeded_-objectiveRings_);
		return ringsOnMission+"/"+objectiveRings_ +" RINGS GRABED";
		
	}
	
	public override float percentageCompleted ()
	{
		if(completed())
			return 1.0f;
		int ringsOnMission = GameStats.numberOfRingsGrabbed() - (totalRingsNeeded_-objectiveRings_);
		float current = (float)ringsOnMission/objectiveRings_;
		// The division is done in float, so 3 of 5 gives 0.6 rather than integer 0; the clamp then
		// bounds it to 0–1.
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
