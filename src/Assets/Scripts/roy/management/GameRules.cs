/*
 * Static flags for the state of a run (dead, paused, started, tutorial, play again) plus the
 * player object, read by systems such as GameStats and GameSpeedSystem.
 */
using UnityEngine;

public class GameRules
{
    static bool isRoyDead_ = false;
    static bool paused_ = false;
    static bool started_ = false;
    static bool onTutorial_ = false;
    static bool repeatTutorial_ = false;
    static bool playAgain_ = false;
    static GameObject royObject = null;

    public static bool royIsDead()
    {
        return isRoyDead_;
    }

    public static void killRoy()
    {
        // Saves all persisted data each time the player dies.
        GameData.Save();
        isRoyDead_ = true;
    }

    public static void reviveRoy()
    {
        isRoyDead_ = false;
    }

    public static bool paused()
    {
        return paused_;
    }

    public static bool wantsToPlayAgain()
    {
        return playAgain_;
    }

    public static void setPlayAgain(bool again)
    {
        playAgain_ = again;
    }

    public static bool activeTutorial()
    {
        // Either a first tutorial or a repeat counts; stats and speed-up are suspended while this
        // is true.
        return onTutorial_ || repeatTutorial_;
    }

    public static bool repeatingTutorial()
    {
        return repeatTutorial_;
    }

    public static void setRepeatTutorial(bool set)
    {
        repeatTutorial_ = set;
    }

    public static void setOnTutorial(bool set)
    {
        onTutorial_ = set;
    }

    public static void setPauseGame(bool pause)
    {
        // Pausing hands timing to TimeManager; unpausing returns to its base time scale.
        paused_ = pause;
		
		if(pause){
			TimeManager.goToPause();
		}else{
			TimeManager.backToBaseTimeScale();
		}
    }

    public static void startGame()
    {
        repeatTutorial_ = false;
        playAgain_ = false;
        started_ = true;
    }

    public static bool gameStarted()
    {
        return started_;
    }

    public static GameObject roy()
    {
        return royObject;
    }

    public static void setRoy(GameObject roy)
    {
        royObject = roy;
    }

    public static void resetGame()
    {
        // Clears the run flags, unpauses, marks the platform spawner as not started and reloads
        // the roySandbox scene. The tutorial flags and the play-again choice are left as they are.
        isRoyDead_ = false;
        started_ = false;
        setPauseGame(false);
        PlatformSpawnLoader.classStarted = false;
        Application.LoadLevel("roySandbox");
    }
}
