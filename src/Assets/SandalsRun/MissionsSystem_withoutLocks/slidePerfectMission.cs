using UnityEngine;


// extends GameMission.cs, to slide perfect.
public class slidePerfectMission : GameMission {

    private int totalPerfectsNeeded_; //sum of the time in activation + objective time, in perfects.

    private int objectivePerfects_; //how many perfects we need to catch on order to complete.

    public slidePerfectMission(int perfectsNeeded)
    {
        this.objectivePerfects_ = perfectsNeeded;
    }

	//called when the mission is activated.
    public override void activateMission()
    {
        int perfects = GameStats.numberOfSlidesPerfect();			//perfects at start


        // Target is the perfect slides at activation plus the objective: 2 before and 5 needed
        // gives 7.
        this.totalPerfectsNeeded_ = perfects + objectivePerfects_;
    }


	//called when checking missions.
    public override bool isMissionFinished()
    {
        int atualPerfects = GameStats.numberOfSlidesPerfect();	//perfects at end

        // Until activateMission runs, the target is 0 and any count finishes.
        return (atualPerfects >=this.totalPerfectsNeeded_);
    }

	//sprite the this mission.
	public override Sprite missionSprite()
	{
        return Resources.Load<Sprite>("missionIcons/roy_hud-7");
	}

    public override Sprite endMissionSprite()
    {
        return Resources.Load<Sprite>("missionIcons/mission_element_slide");
    }

	//text of this mission.
	public override string missionText()
	{
		
		
		return ("GET " + this.objectivePerfects_ + " PERFECT SLIDES!" );
	}

    public override string missionProgressText()
    {
        // Target minus objective is the count at activation, so this counts perfects since then.
        int progress = (GameStats.numberOfSlidesPerfect() - (this.totalPerfectsNeeded_ - this.objectivePerfects_));

        return ( progress + "/" + objectivePerfects_ + " PERFECT SLIDES");
    }

	//percentege of completion of this mission. [0,1]

    public override float percentageCompleted()
    {
        if (this.completed())
        {
            return 1;
        }

        int progress = (GameStats.numberOfSlidesPerfect() - (this.totalPerfectsNeeded_ - this.objectivePerfects_));

        float percentage = (float)progress / objectivePerfects_;

        // Clamped, so an overshoot shows at most 100%.
        return Mathf.Clamp(percentage, 0f, 1f);
    }
}
