/*
 * Base mission that subclasses specialise by overriding the finish test, texts, sprites and
 * progress. checkMission reports completion to GameMissionsKeeper once only, and the finished flag
 * then blocks any repeat reports.
 */
using UnityEngine;

public class GameMission {
	
	int id_;
	bool finished;
	
	public GameMission()
	{
		
	}
	
	public int id()
	{
		return id_;
	}
	
	public void checkMission()
	{
		// The flag makes the report fire only on the first poll that sees the mission finished.
		if(isMissionFinished()&&!finished)
		{
			finished = true;
			GameMissionsKeeper.missionAccomplished(this);
		}
	}
	
	public virtual void activateMission()
	{}
	
	public virtual bool isMissionFinished()
	{
		return false;
	}
	
	public virtual string missionText()
	{
		return "* NO MISSION *";
	}
	
	public virtual string missionProgressText()
	{
		return "* NO MISSION PROGRESS*";
	}
	
	public virtual Sprite missionSprite()
	{
		return null;
	}

	public virtual Sprite endMissionSprite()
	{
		return null;
	}

	public virtual float percentageCompleted()
	{
		return 0;
	}
	
	public bool completed()
	{
		return finished;
	}
	
	/// <summary>
	/// Marks the mission finished without notifying the keeper; used when restoring saved state.
	/// </summary>
	public void previouslyCompleted()
	{
		finished = true;
	}
}
