/*
 * Switches between the tutorial spawner and a ring of scenario spawners, enabling and marking
 * active the current one while disabling the previous one; lane, cave and music requests go to the
 * current scenario spawner, reached through the static instance.
 */
using UnityEngine;

public class spawnerHandler : MonoBehaviour
{

    public startMenuScript start;

    public tutorialSpawner tutorial;

    public PlatformSpawnLoader[] spawners;

    private int actualSpawner;

    public static spawnerHandler instance;

    void Start()
    {
        instance = this;

        this.actualSpawner = 0;

        //start tutorial or start game
        if (PlayerPrefs.GetInt("onTutorial", 0) > 0 && !GameRules.repeatingTutorial())
        {
            Destroy(this.tutorial);
            this.enableFirstScenario();
        }
        else
        {
            this.enableTutorial();
        }
    }

    public void useLanes(float time)
    {
        this.spawners[this.actualSpawner].useLanes(time);
    }

    public void useCave()
    {

        this.spawners[this.actualSpawner].newScenario();

    }

    public void endTutorial()
    {
        PlayerPrefs.SetInt("onTutorial", 1);

        //clear the mess
        this.tutorial.setAsInactiveSpawner();
        this.tutorial.enabled = false;

        GameRules.setOnTutorial(false);
        start.tutorialEnded();

        Destroy(this.tutorial); //death to the tutorial

        this.enableFirstScenario();

    }

    public void changeScenario()
    {
        PlatformSpawnLoader actualSpawnerScript = this.spawners[this.actualSpawner];

        this.actualSpawner++;

        // Wraps around: with three spawners, leaving index 2 moves to 3, which resets to 0.
        if (this.actualSpawner >= this.spawners.Length)
        {
            this.actualSpawner = 0;
        }

        // The previous spawner is marked inactive and disabled before the next one is enabled.
        actualSpawnerScript.setAsInactiveSpawner();

        actualSpawnerScript.enabled = false;

        this.enableActualScenario();
    }

    public void activateMusic()
    {
        this.spawners[this.actualSpawner].activateMusic();
    }

    //use actual scenario
    private void enableActualScenario()
    {
        this.spawners[this.actualSpawner].enabled = true;
        this.spawners[this.actualSpawner].setAsActiveSpawner();
    }

    //enable the first scenario
    private void enableFirstScenario()
    {
        this.spawners[this.actualSpawner].enabled = true;
        // Only the first scenario passes true to setAsActiveSpawner; later switches use the call
        // without it.
        this.spawners[this.actualSpawner].setAsActiveSpawner(true);
    }

    private void enableTutorial()
    {
        GameRules.setOnTutorial(true);

        this.tutorial.enabled = true;
        this.tutorial.setAsActiveSpawner();

    }

}
