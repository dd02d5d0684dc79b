/*
 * Raises a speed multiplier by speedModifierPerLevel every timeToLevelUp seconds of active play,
 * capped at maxSpeed. In time mode the multiplier is applied as the time scale instead.
 */
using UnityEngine;

public class GameSpeedSystem : MonoBehaviour {
    
    public bool useTimeInsteadOfSpeed;
    public float generalSpeedModifier;         //No actuar sobre este; es la multiplicacion al total
    public float timeToLevelUp;
    public float maxSpeed;
    [Range(0.005f, 0.2f)]
    public float speedModifierPerLevel;
    private float actualSpeed;
    private float clock;

	// Use this for initialization
    void Awake()
    {
        actualSpeed = 1;
        clock = 0;
    }

	// Update is called once per frame
	void FixedUpdate () {
	    if(useTimeInsteadOfSpeed){
			TimeManager.changeTimeScale(actualSpeed);
		}
        // The clock only advances while the player is alive, the game has started and no tutorial
        // is active.
        if (GameRules.royIsDead() || !GameRules.gameStarted() || GameRules.activeTutorial())
        {
            return;
        }
        clock += Time.deltaTime;
        if (clock > timeToLevelUp)
        {
            // Overshoot past timeToLevelUp is dropped. Example: starting at 1 with 0.05 per level
            // and maxSpeed 1.5, the cap is reached after 10 levels.
            clock = 0;
            actualSpeed += speedModifierPerLevel;
            if (actualSpeed > maxSpeed)
            {
                actualSpeed = maxSpeed;
            }
        }
	}

    public float getActualSpeed()
    {
		// In time mode the time scale already carries the speed, so callers get only the base
		// modifier.
		if(useTimeInsteadOfSpeed){
			return generalSpeedModifier;
		}
        return actualSpeed * generalSpeedModifier;
    }
    
    public float getRawActualSpeed()
    {
		if(useTimeInsteadOfSpeed){
			return 1;
		}
        return actualSpeed;
    }

    public void resetSpeed()
    {
        clock = 0;
    }
}
