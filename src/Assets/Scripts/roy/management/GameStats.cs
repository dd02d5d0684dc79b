/*
 * Keeps per-run counters and timers, plus copies of the saved bests, in static fields. The static
 * constructor calls resetStats, which zeroes the counters and pulls the bests from GameData
 * through updateData. Gameplay code reports events through the small void methods. While a
 * tutorial is active those reports are ignored, so tutorial play never counts.
 */
using UnityEngine;

public class GameStats
{
    //Max distance without dying
    static float maxDistanceRun;
    /// <summary>
    /// Saved bests copied from GameData; they change only when updateData or resetStats runs, not
    /// when new records are set.
    /// </summary>
    static float maxFruitCombo;
    static float maxPerfectRun;
    static float maxPoints;

    //Last
    static int lastScore_;
    static float lastDistanceRan_;


    //Current
    static int numberOfJumps;
    static int numberOfForwardJumps;
    static int numberOfSlides;
    static int fruitsEated;
    static int timesTriped;
    static int ringsGrabbed;
    static int springsUsed;
    static int bridgesCrossed;

    //Achievements
    static float timeFlying_;
    static float timeRunning_;
    static int fruitPerfects_;
    static int slidePerfects_;
    static int kongPerfects_;
    static int powerUpsCatched_;

    //Temp
    static float lastFlyStartTime;
    static float lastTimeRunning;

    static GameStats()
    {
        resetStats();
    }

    public static void updateData()
    {
        if (GameData.serial != null)
        {
            maxDistanceRun = GameData.serial.maxDistance;
            maxFruitCombo = GameData.serial.maxFruitCombo;
            maxPerfectRun = GameData.serial.maxPerfectRunDistance;
            // The top score is the value on top of GameData's sorted score stack.
            maxPoints = GameData.getTopScore();
        }
    }

    public static void resetStats()
    {
        //Reset counters
        numberOfJumps = 0;
        numberOfForwardJumps = 0;
        numberOfSlides = 0;
        fruitsEated = 0;
        timesTriped = 0;
        ringsGrabbed = 0;
        springsUsed = 0;
        bridgesCrossed = 0;
        timeFlying_ = 0;
        // Stamps start at the reset time, so a stop or check reported without a matching start
        // measures from here.
        lastFlyStartTime = Time.time;
        lastTimeRunning = Time.time;
        timeRunning_ = 0;
        fruitPerfects_ = 0;
        slidePerfects_ = 0;
        kongPerfects_ = 0;
        powerUpsCatched_ = 0;

        updateData();
    }

    public static void jumped()
    {
        if (!GameRules.activeTutorial())
        {
            numberOfJumps++;
        }
    }

    public static void forwardJumped()
    {
        if (!GameRules.activeTutorial())
        {
            numberOfForwardJumps++;
        }
    }

    public static void slided()
    {
        if (!GameRules.activeTutorial())
        {
            numberOfSlides++;
        }
    }

    public static void fruitEated()
    {
        if (!GameRules.activeTutorial())
        {
            fruitsEated++;
        }
    }

    public static void fruitPerfectDone()
    {
        if (!GameRules.activeTutorial())
        {
            fruitPerfects_++;
        }
    }

    public static void slidePerfectDone()
    {
        if (!GameRules.activeTutorial())
        {
            slidePerfects_++;
        }
    }

    public static void kongPerfectDone()
    {
        if (!GameRules.activeTutorial())
        {
            kongPerfects_++;
        }
    }

    public static void powerUpCatched()
    {
        if (!GameRules.activeTutorial())
        {
            powerUpsCatched_++;
        }
    }

    public static void ringGrabbed()
    {
        if (!GameRules.activeTutorial())
        {
            ringsGrabbed++;
        }
    }

    public static void springUsed()
    {
        if (!GameRules.activeTutorial())
        {
            springsUsed++;
        }
    }

    public static void tripped()
    {
        if (!GameRules.activeTutorial())
        {
            timesTriped++;
        }
    }

    public static void crossedBridge()
    {
        if (!GameRules.activeTutorial())
        {
            bridgesCrossed++;
        }
    }

    public static void startedFlying()
    {
        if (!GameRules.activeTutorial())
        {
            lastFlyStartTime = Time.time;
        }
    }

    public static void stoppedFlying()
    {
        if (!GameRules.activeTutorial())
        {
            // Adds the time since the last startedFlying; for example, a start at 12.0 s and a
            // stop at 15.5 s adds 3.5 s.
            float ammount = Time.time - lastFlyStartTime;
            timeFlying_ += ammount;
        }
    }

    public static void startPerfectRunTimer()
    {
        // Unlike the other reporters, this stamps the start even during a tutorial.
        lastTimeRunning = Time.time;
    }

    public static void checkPerfectRun()
    {
        if (!GameRules.activeTutorial())
        {
            // Adds the time since the previous check and restamps, so repeated checks add up
            // without counting any span twice. For example, checks at 3 s and 5 s after a start at
            // 1 s add 2 + 2 = 4 s.
            float ammount = Time.time - lastTimeRunning;
            timeRunning_ += ammount;
            lastTimeRunning = Time.time;
        }
    }

    public static void restartPerfectRun()
    {
        if (!GameRules.activeTutorial())
        {
            // Breaking a perfect run discards the accumulated time and starts measuring again.
            timeRunning_ = 0;
            lastTimeRunning = Time.time;
        }
    }

    public static void setCurrentScore(int score)
    {
        if(! GameRules.activeTutorial())
        {
            // The last score and distance are not cleared by resetStats, so they stay readable
            // after a run ends.
            lastScore_ = score;
        }
    }

    public static void setLastDistanceRan(float dist)
    {
        if (!GameRules.activeTutorial())
        {
            lastDistanceRan_ = dist;
        }
    }

    public static int lastScore()
    {
        return lastScore_;
    }

    public static float lastDistanceRan()
    {
        return lastDistanceRan_;
    }


    public static int jumps()
    {
        return numberOfJumps;
    }

    public static int forwardJumps()
    {
        return numberOfForwardJumps;
    }

    public static int slides()
    {
        return numberOfSlides;
    }

    public static int numberOfFruitsEated()
    {
        return fruitsEated;
    }

    public static int numberOfFruitsPerfect()
    {
        return fruitPerfects_;
    }

    public static int numberOfSlidesPerfect()
    {
        return slidePerfects_;
    }

    public static int numberOfKongsPerfect()
    {
        return kongPerfects_;
    }

    public static int numberOfPowerUpsCatched()
    {
        return powerUpsCatched_;
    }

    public static int numberOfRingsGrabbed()
    {
        return ringsGrabbed;
    }

    public static int numberOfSpringsUsed()
    {
        return springsUsed;
    }

    public static int numberOfBridgesCrossed()
    {
        return bridgesCrossed;
    }

    public static int trips()
    {
        return timesTriped;
    }

    public static float timeFlying()
    {
        return timeFlying_;
    }

    public static float timePerfectRunning()
    {
        return timeRunning_;
    }


    public static float getMaxDistanceRun()
    {
        return maxDistanceRun;
    }

    public static float getMaxFruitCombo()
    {
        return maxFruitCombo;
    }

    public static float getMaxPerfectRunDistance()
    {
        return maxPerfectRun;
    }

    public static float getMaxPoints()
    {
        return maxPoints;
    }
}
