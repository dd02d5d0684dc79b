using UnityEngine;

//placed behind a tutorial obstacle: roy passed it, or has to try again if he tripped.
public class tutorialObstaclePassed : MonoBehaviour
{
    bool passed;

    void OnTriggerEnter2D(Collider2D other)
    {
        bool isRoy = (other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player"));

        if (isRoy && !passed)
        {
            passed = true;
            if (GameRules.roy().GetComponentInChildren<RoyState>().getCurrentState() == RoyState.State.TRIP)
                tutorialSpawner.repeatStage();
            else
                tutorialSpawner.advanceStage();
        }
    }
}
