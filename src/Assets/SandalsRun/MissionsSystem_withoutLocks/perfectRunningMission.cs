using UnityEngine;
using System;

// extends GameMission.cs, to run perfect.
public class perfectRunningMission : GameMission {

    private float totalRunTimeNeeded_; //sum of the time in activation + objective time, in time.

    private float objectiveRunTime_; //how many time we need to run in order to complete.

    public perfectRunningMission(float needed)
    {
        this.objectiveRunTime_ = needed;
    }

    //called when the mission is activated.
    public override void activateMission()
    {
        float theTime = GameStats.timePerfectRunning();			//time at start


        // The target is an absolute total. If perfect-run time is 12 at activation and the
        // objective is 5, the mission finishes when the total reaches 17.
        this.totalRunTimeNeeded_ = theTime + objectiveRunTime_;
    }


    //called when checking missions.
    public override bool isMissionFinished()
    {
        float atualPerfectTime = GameStats.timePerfectRunning();	//time at end

        return (atualPerfectTime >= this.totalRunTimeNeeded_);
    }

    //sprite the this mission.
    public override Sprite missionSprite()
    {
        return Resources.Load<Sprite>("missionIcons/roy_hud-6");
    }


    public override Sprite endMissionSprite()
    {
        return Resources.Load<Sprite>("missionIcons/mission_element_run");
    }

    //text of this mission.
    public override string missionText()
    {


        return ("RUN " + System.Math.Round(objectiveRunTime_, 2) + " SECONDS WITHOUT TRIPPING!");
    }

    public override string missionProgressText()
    {
        // Subtracting the objective from the target gives back the time at activation, e.g. 14 -
        // (17 - 5) = 2, shown as "2/5 SECONDS RAN".
        float progress = (GameStats.timePerfectRunning() - (this.totalRunTimeNeeded_ - this.objectiveRunTime_));

        return (System.Math.Round(progress, 2) + "/" + System.Math.Round(objectiveRunTime_, 2) + " SECONDS RAN");
    }

    //percentege of completion of this mission. [0,1]

    public override float percentageCompleted()
    {
        // A completed mission reports 1 without reading the stat again.
        if (this.completed())
        {
            return 1;
        }

        float progress = (GameStats.timePerfectRunning() - (this.totalRunTimeNeeded_ - this.objectiveRunTime_));

        float percentage = (progress) / (objectiveRunTime_);

        // The clamp keeps the result in [0,1], even for a reading past the target.
        return Mathf.Clamp(percentage, 0f, 1f);
    }
}
