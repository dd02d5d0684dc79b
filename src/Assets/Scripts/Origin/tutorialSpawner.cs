/*
 * Runs a scripted tutorial level: it spawns platform prefabs ahead of the camera and shows
 * instruction text with a matching gesture animation. While the spawner is active and the player
 * is alive, Update keeps choosing and spawning platforms until the chain reaches 40 units past the
 * right edge of the view. ChooseNextPlatform reads nextPlatform as a STAGE, and each lesson
 * returns one prefab and sends nextPlatform back to RUN. Only advanceStage raises tutorialStage,
 * and repeatStage sends nextPlatform back to it. Both static methods use the instance kept by
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialSpawner : MonoBehaviour
{
    public spawnerHandler handler;
    public GameObject tutorialMessenger;
    public Animator gestureAnimator;

    /// <summary>
    /// tutorialStage, nextPlatform and lastMessageShown store these values as ints, so advancing by
    /// one moves to the next member in this order.
    /// </summary>
    public enum STAGE { START, RUN, JUMP_ONE, JUMP_TWO, FLY, SLIDE, KONG, SPRING, GEYSER, SKULL, FIREBEING, CAVE }

    Text tutorialText;
    Animator tutorialAnimator;
    public Color newColor;
    public backgroundLoader background;
    public GameObject staticBackground;
    public Move firebeingMove;
    /// <summary>
    /// The highest stage whose one-time message was shown; it starts at 0, which is START.
    /// </summary>
    private int lastMessageShown;
    /// <summary>
    /// Holds at most one pending message; a newer one overwrites it.
    /// </summary>
    private string storedMessage;
    /// <summary>
    /// Set before showText so the gesture animator gets the lesson's value when the text appears.
    /// </summary>
    private int animationStageStored;
    private static tutorialSpawner instance;

    public GameObject startPlatform;
    public GameObject[] runPlatforms;
    public GameObject jumpFruit;
    public GameObject jumpObstacle;
    public GameObject flyObstacle;
    public GameObject slideObject;
    public GameObject kongObject;
    public GameObject springObject;
    public GameObject geyserObject;
    public GameObject skullsObject;
    public GameObject[] caves;
    public GameObject endCave;
    private int tutorialStage;
    private int nextPlatform;
    private bool ended;
    private bool loneRunned;
    private bool activeSpawner;

    /// <summary>
    /// Both times are seconds of timer, which only grows while spawning is active.
    /// </summary>
    private float timeWithCave = 7;
    private float timeRunningAlone = 7;
    private float timer;

    // Use this for initialization
    void Start()
    {
        // Only the first instance is kept; repeatStage and advanceStage act on it.
        if (instance == null)
            instance = this;
        tutorialMessenger.SetActive(true);
        tutorialText = tutorialMessenger.GetComponentInChildren<Text>();
        storedMessage = string.Empty;
        tutorialAnimator = tutorialMessenger.GetComponent<Animator>();
        tutorialStage = 0;
        // The platform chain begins at this object's position.
        PlatformSpawnLoader.lastPoint = transform.position;
        PlatformSpawnLoader.classStarted = true;
    }

    // Update is called once per frame
    public virtual void Update () {
        if (GameRules.royIsDead() || !activeSpawner)
            return;
        timer = timer + Time.deltaTime;
        float cameraExtra = 40;
        // Viewport x = 1 is the right edge of the main camera.
        float spawnUntilX = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, -10)).x + cameraExtra;
        // Each SpawnPlatform moves lastPoint to the new platform's right end, which lets this loop
        // finish.
        while (PlatformSpawnLoader.lastPoint.x < spawnUntilX)
        {
            GameObject newPlatform = ChooseNextPlatform();
            SpawnPlatform(newPlatform);
        }
    }

    public virtual void SpawnPlatform(GameObject newPlatform)
    {
        PlatformData data = newPlatform.GetComponent<PlatformData>();
        // Subtracting the left joint offset puts that joint on lastPoint. For example, lastPoint
        // (10,0) with xLeft -2 and yLeft 1 gives a spawn point of (12,-1).
        Vector3 relativeToData = new Vector3(-data.xLeft, -data.yLeft);
        Vector3 spawnPoint = PlatformSpawnLoader.lastPoint + relativeToData;
        GameObject platform = Instantiate(newPlatform, spawnPoint, Quaternion.identity);
        changeColorOfChildren coc = platform.GetComponent<changeColorOfChildren>();
        if (coc)
            coc.colorize(newColor);
        // TransformPoint applies the instance's scale, so the right joint is measured in world
        // space.
        PlatformSpawnLoader.lastPoint = platform.transform.TransformPoint(new Vector3(data.xRight, data.yRight));
        // ended is handled after the end cave is placed, so the cave appears before spawning
        // stops.
        if (ended)
        {
            handler.endTutorial();
            activeSpawner = false;
            ended = false;
        }
    }

    public virtual GameObject ChooseNextPlatform()
    {
        switch ((STAGE)nextPlatform)
        {
            case STAGE.START:
                advanceStage();
                return startPlatform;
            case STAGE.RUN:
                // After seven seconds this advances once; later RUN picks only return random run
                // platforms.
                if (!loneRunned && timer > timeRunningAlone)
                {
                    advanceStage();
                    loneRunned = true;
                }
                else if (!loneRunned && lastMessageShown < (int)STAGE.RUN && GameRules.gameStarted())
                {
                    lastMessageShown = (int)STAGE.RUN;
                    showText("welcome to run run roy! roy will run automatically", 5f);
                }
                // The int overload of Random.Range excludes the upper bound.
                int indexPlatform = Random.Range(0, runPlatforms.Length);
                return runPlatforms[indexPlatform];
            case STAGE.JUMP_ONE:
                // Lessons return to RUN without advancing, so tutorialStage still names this
                // lesson for repeatStage.
                nextPlatform = (int)STAGE.RUN;
                animationStageStored = 1;
                showText("swipe up to jump and catch those fruits!", 3f);
                return jumpFruit;
            case STAGE.JUMP_TWO:
                nextPlatform = (int)STAGE.RUN;
                animationStageStored = 1;
                showText("swipe up to jump and avoid that vine!", 3f);
                return jumpObstacle;
            case STAGE.FLY:
                nextPlatform = (int)STAGE.RUN;
                animationStageStored = 2;
                showText("swipe up and hold to fly over obstacles!", 3f);
                return flyObstacle;
            case STAGE.SLIDE:
                animationStageStored = 3;
                showText("swipe down to slide under things!", 3f);
                nextPlatform = (int)STAGE.RUN;
                return slideObject;
            case STAGE.KONG:
                animationStageStored = 4;
                showText("swipe right to kong through that totem!", 3f);
                nextPlatform = (int)STAGE.RUN;
                return kongObject;
            case STAGE.SPRING:
                animationStageStored = 5;
                showText("jump on that spring to catch all the fruits!", 3f);
                nextPlatform = (int)STAGE.RUN;
                return springObject;
            case STAGE.GEYSER:
                animationStageStored = 6;
                showText("a geyser on the floor will send you flying, walk on it to catch all the fruits!", 3f);
                nextPlatform = (int)STAGE.RUN;
                return geyserObject;
            case STAGE.SKULL:
                animationStageStored = 7;
                showText("skulls show you when a deadly obstacle is coming, survive!", 3f);
                nextPlatform = (int)STAGE.RUN;
                return skullsObject;
            case STAGE.FIREBEING:
                animationStageStored = 7;
                showText("Beware, someone may be after you...", 4f);
                firebeingMove.advanceOverrideForTutorial();
                nextPlatform = (int)STAGE.RUN;
                // This call comes after nextPlatform is set to RUN and overrides it with CAVE.
                // Reaching CAVE also resets timer.
                advanceStage();
                return runPlatforms[0];
            case STAGE.CAVE:
                if (lastMessageShown < (int)STAGE.CAVE)
                {
                    lastMessageShown = (int)STAGE.CAVE;
                    animationStageStored = 8;
                    showText("Congratulations! you are ready to play!", 6f);
                }
                // Random caves spawn until seven seconds after reaching CAVE, then the end cave
                // follows.
                if (timer > timeWithCave)
                {
                    // This moves tutorialStage past CAVE, so any later pick falls to the default
                    // branch.
                    advanceStage();
                    ended = true;
                    return endCave;
                }
                int indexCave = Random.Range(0, caves.Length);
                return caves[indexCave];
            default:
                nextPlatform = (int)STAGE.RUN;
                return runPlatforms[0];
        }
    }

    /// <summary>
    /// Replays the current lesson: the next pick spawns its prefab again and shows its text.
    /// </summary>
    public static void repeatStage()
    {
        instance.gestureAnimator.SetTrigger("failed");
        instance.showText("Oh no! try again!", 1.5f);
        instance.nextPlatform = instance.tutorialStage;
    }

    public static void advanceStage()
    {
        instance.tutorialStage++;
        instance.nextPlatform = instance.tutorialStage;
        if (instance.tutorialStage == (int)STAGE.CAVE)
            instance.timer = 0;
    }

    public void setAsActiveSpawner()
    {
        activeSpawner = true;
        background.load();
        staticBackground.SetActive(true);
    }

    public void setAsInactiveSpawner()
    {
        tutorialMessenger.SetActive(false);
        activeSpawner = false;
        background.unload();
        staticBackground.SetActive(false);
    }

    /// <summary>
    /// While the panel is on, the message is stored and its duration is dropped. It is shown later
    /// for 3 seconds.
    /// </summary>
    private void showText(string text, float time) 
    {
        if (!tutorialAnimator.GetBool("on"))
        {
            tutorialText.text = text;
            tutorialAnimator.SetBool("on", true);
            gestureAnimator.SetInteger("animationStage", animationStageStored);
            // Invoke calls hideText by name after the given seconds.
            Invoke("hideText", time);
        }

        else
        {
            storedMessage = text;
        }

    }
    
    private void hideText()
    {
        tutorialAnimator.SetBool("on", false);
        // Turning the panel off first lets showText display the stored message right away.
        checkStoredMessage();
    }

    private void checkStoredMessage()
    {
        if (storedMessage != string.Empty)
        {
            showText(storedMessage, 3f);
            storedMessage = string.Empty;
        }
    }
}
