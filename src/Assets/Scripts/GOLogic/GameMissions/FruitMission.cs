/*
 * Sets a goal of eating a number of fruits after activation. activateMission snapshots the
 * GameStats fruit total and adds the objective to get a target. Every later query measures the
 * live total against that target, so fruits eaten before activation never count.
 */
using UnityEngine;

public class FruitMission : GameMission{
	
	int totalFruitsNeeded_;
	int objectiveFruits_;
	
	public FruitMission(int fruitsNeeded)
	{
		objectiveFruits_ = fruitsNeeded;
	}
	
	public override void activateMission ()
	{
		int currentFruitsEaten = GameStats.numberOfFruitsEated();
		// With 20 fruits already eaten and an objective of 10, the target is 30.
		totalFruitsNeeded_ = currentFruitsEaten+objectiveFruits_;
	}
	
	public override bool isMissionFinished ()
	{
        return GameStats.numberOfFruitsEated() >= totalFruitsNeeded_;
	}
	
	public override Sprite missionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/roy_hud-1");
	}
	
	public override Sprite endMissionSprite ()
	{
		return Resources.Load<Sprite>("missionIcons/mission_element_fruit2");
	}
	
	public override string missionText ()
	{
		return "GET "+objectiveFruits_+" FRUITS!";
	}
	
	public override string missionProgressText ()
	{
		// Subtracting the objective from the target recovers the 20 from activation, so a live
		// total of 26 shows "6/10 FRUITS EATEN".
		int fruitsOnMission = GameStats.numberOfFruitsEated() - (totalFruitsNeeded_-objectiveFruits_);
		return fruitsOnMission+"/"+objectiveFruits_ +" FRUITS EATEN";
		
	}
	
	public override float percentageCompleted ()
	{
		// A completed mission reports 1 outright; otherwise 6 of 10 gives 0.6, clamped to the 0–1
		// range.
		if(completed())
			return 1.0f;
		int fruitsOnMission = GameStats.numberOfFruitsEated() - (totalFruitsNeeded_-objectiveFruits_);
		float current = (float)fruitsOnMission/objectiveFruits_;
		current = Mathf.Clamp(current,0.0f,1.0f);
		return current;
	}
}
