using UnityEngine;

// extends GameMission.cs, to catch powers.
public class powerUpCatchMission : GameMission {

    private int totalPowerUpsNeeded_; //sum of the time in activation + objective time, in powerUps.

    private int objectivePowerUps_; //how many powerUps we need to catch in order to complete.

    public powerUpCatchMission(int powerUpsNeeded)
    {
        this.objectivePowerUps_ = powerUpsNeeded;
    }

    //called when the mission is activated.
    public override void activateMission()
    {
        int powerUps = GameStats.numberOfPowerUpsCatched();			//power at start


        // Target is the count at activation plus the objective: 4 caught before and an objective
        // of 3 gives 7.
        this.totalPowerUpsNeeded_ = powerUps + objectivePowerUps_;
    }


    //called when checking missions.
    public override bool isMissionFinished()
    {
        int atualPowerUps = GameStats.numberOfPowerUpsCatched();	//power at end

        // activateMission must run first; until then the target is 0 and any count finishes.
        return (atualPowerUps >= this.totalPowerUpsNeeded_);
    }

    //sprite the this mission.
    public override Sprite missionSprite()
    {
        return Resources.Load<Sprite>("missionIcons/roy_hud-10");
    }

    public override Sprite endMissionSprite()
    {
        return Resources.Load<Sprite>("missionIcons/mission_element_powerUp");
    }

    //text of this mission.
    public override string missionText()
    {


        return ("GET " + this.objectivePowerUps_ + " POWER UPS!");
    }

    public override string missionProgressText()
    {
        // Target minus objective recovers the count at activation, so this counts catches since
        // then: 9 now, target 7, objective 3 gives 5 of 3.
        int progress = (GameStats.numberOfPowerUpsCatched() - (this.totalPowerUpsNeeded_ - this.objectivePowerUps_));

        return (progress + "/" + objectivePowerUps_ + " POWER UPS");
    }

    //percentege of completion of this mission. [0,1]

    public override float percentageCompleted()
    {
        if (this.completed())
        {
            return 1;
        }

        int progress = (GameStats.numberOfPowerUpsCatched() - (this.totalPowerUpsNeeded_ - this.objectivePowerUps_));

        float percentage = (float)progress / objectivePowerUps_;

        // Clamped, so a progress above the objective still shows 100%.
        return Mathf.Clamp(percentage, 0f, 1f);
    }
}
