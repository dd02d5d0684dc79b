/*
 * Shows a hidden popup child and records a perfect move when Roy passes while in one of the listed
 * states; the popup then stays shown, so a pass counts only once while it is active.
 */
using UnityEngine;

public class obstaclePassedPopup : MonoBehaviour
{

    private GameObject gObject;

    public RoyState.State[] stateToCheck;

    // Use this for initialization
    void Awake()
    {
        // Expects at least one child; GetChild(0) throws if there is none.
        this.gObject = this.gameObject.transform.GetChild(0).gameObject;
        if (this.gObject)
        {
            this.gObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        bool isRoy = (other.CompareTag("FeetCollider")
                        || other.CompareTag("TopCollider")
                        || other.CompareTag("Player"));

        if (isRoy && gObject != null && !(this.gObject.activeSelf))
        {
            RoyState.State state = GameRules.roy().GetComponentInChildren<RoyState>().getCurrentState();
            bool containsState = false;
            // If stateToCheck lists the same state twice, the matching GameStats call runs twice
            // for one pass.
            foreach (RoyState.State diffState in this.stateToCheck)
            {
                if (diffState == state)
                { //this state is in the state list
                    containsState = true;
                    // Only FORWARDJUMP and SLIDE record a stat; any other listed state just shows
                    // the popup.
                    if (diffState == RoyState.State.FORWARDJUMP)
                    { //this is a jump
                        GameStats.kongPerfectDone();
                    }
                    else if (diffState == RoyState.State.SLIDE)
                    {
                        GameStats.slidePerfectDone();
                    }
                }
            }

            if (containsState && this.gObject != null)
            {
                this.gObject.SetActive(true);
            }
        }
    }
}
